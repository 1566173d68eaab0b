// Stand-in for Syncfusion.Pdf appearance generation and flattening (Syncfusion.Pdf): appearance streams of annotations written with PDFsharp objects, and flattening into page content.
using System.Globalization;
using System.IO.Compression;
using System.Text;
using PdfSharp.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Primitives;
using SharpArray = PdfSharp.Pdf.PdfArray;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;
using SharpReference = PdfSharp.Pdf.Advanced.PdfReference;

namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// Builds appearance streams and flattens annotations when a document is saved.
    /// </summary>
    internal static class AppearanceBuilder
    {
        private const double Kappa = 0.5523;

        /// <summary>
        /// Rebuilds the appearance of changed annotations of a page and flattens those marked to be flattened.
        /// </summary>
        internal static void ApplyPending(PdfLoadedPage page)
        {
            var flattened = new StringBuilder();
            foreach (var annotation in page.Annotations.ToList())
            {
                bool hasAppearance = annotation.Dict.Elements.GetDictionary("/AP") != null;
                if (annotation.NeedsAppearance || (annotation.Flatten && !hasAppearance))
                {
                    bool keep = hasAppearance && annotation is PdfLoadedRubberStampAnnotation;
                    try
                    {
                        if (!keep)
                            Build(annotation, page);
                    }
                    catch (Exception e) when (e is InvalidCastException or FormatException or ArgumentException or InvalidOperationException)
                    {
                        // An annotation whose entries cannot be drawn keeps the appearance it had.
                        System.Diagnostics.Debug.WriteLine(e);
                    }

                    annotation.NeedsAppearance = false;
                }

                if (annotation.Flatten)
                {
                    if ((annotation.AnnotationFlags & PdfAnnotationFlags.Hidden) == 0)
                        flattened.Append(FlattenOperators(annotation, page));
                    page.Annotations.Remove(annotation);
                    annotation.FlattenedInto = page;
                }
            }

            if (flattened.Length > 0)
                AppendContent(page, flattened.ToString());
        }

        private static void Build(PdfAnnotation a, PdfLoadedPage page)
        {
            var document = page.Document.SharpDocument;
            var rect = a.Dict.Elements["/Rect"].Numbers();
            var geometry = Geometry(a);
            if (geometry.Count > 0)
            {
                double margin = Math.Max(a.BorderWidthCore * 2, 2) + (a is PdfLoadedLineAnnotation or PdfLineAnnotation ? 8 : 0);
                if (a.BorderEffectCore.Style == PdfBorderEffectStyle.Cloudy)
                    margin += 6 * Math.Max(0.5, a.BorderEffectCore.Intensity);
                double minX = geometry.Min(p => p.X) - margin, minY = geometry.Min(p => p.Y) - margin, maxX = geometry.Max(p => p.X) + margin, maxY = geometry.Max(p => p.Y) + margin;
                if (rect.Count == 4)
                {
                    minX = Math.Min(minX, Math.Min(rect[0], rect[2]));
                    minY = Math.Min(minY, Math.Min(rect[1], rect[3]));
                    maxX = Math.Max(maxX, Math.Max(rect[0], rect[2]));
                    maxY = Math.Max(maxY, Math.Max(rect[1], rect[3]));
                }

                rect = new List<double> { minX, minY, maxX, maxY };
                a.Dict.Elements["/Rect"] = SharpExtensions.ToArray(rect);
            }

            if (rect.Count != 4)
                return;
            var r = new Box(Math.Min(rect[0], rect[2]), Math.Min(rect[1], rect[3]), Math.Max(rect[0], rect[2]), Math.Max(rect[1], rect[3]));
            var resources = new SharpDictionary();
            var ops = new StringBuilder();
            float opacity = a.Opacity;
            bool multiply = a.Dict.Elements.GetName("/Subtype") == "/Highlight";
            if (opacity < 1 || multiply)
            {
                var gs = new SharpDictionary();
                gs.Elements.SetReal("/CA", opacity);
                gs.Elements.SetReal("/ca", opacity);
                if (multiply)
                    gs.Elements.SetName("/BM", "/Multiply");
                var gsDict = new SharpDictionary();
                gsDict.Elements["/GS0"] = gs;
                resources.Elements["/ExtGState"] = gsDict;
                ops.Append("/GS0 gs\n");
            }

            // A rotated stamp or free text is drawn upright in its own box; the form matrix turns it onto the page.
            int rotate = a.Dict.Elements.GetName("/Subtype") is "/Stamp" or "/FreeText" ? (int)a.RotateCore * 90 : 0;
            var box = rotate == 0 ? r : rotate == 180 ? new Box(0, 0, r.Width, r.Height) : new Box(0, 0, r.Height, r.Width);
            if (!Draw(a, box, ops, resources, document))
                return;
            var form = new SharpDictionary(document);
            form.Elements.SetName("/Type", "/XObject");
            form.Elements.SetName("/Subtype", "/Form");
            form.Elements["/BBox"] = SharpExtensions.ToArray(new[] { box.X1, box.Y1, box.X2, box.Y2 });
            if (rotate != 0)
            {
                double cos = Math.Round(Math.Cos(rotate * Math.PI / 180)), sin = Math.Round(Math.Sin(rotate * Math.PI / 180));
                form.Elements["/Matrix"] = SharpExtensions.ToArray(new[] { cos, sin, -sin, cos, 0, 0 });
            }

            form.Elements["/Resources"] = resources;
            form.CreateStream(Encoding.Latin1.GetBytes(ops.ToString()));
            document.Internals.AddObject(form);
            var ap = new SharpDictionary();
            ap.Elements["/N"] = form.ReferenceOf();
            a.Dict.Elements["/AP"] = ap;
        }

        private static List<(double X, double Y)> Geometry(PdfAnnotation a)
        {
            var subtype = a.Dict.Elements.GetName("/Subtype");
            var points = new List<(double X, double Y)>();
            switch (subtype)
            {
                case "/Line":
                    points.AddRange(a.PointsOf("/L"));
                    break;
                case "/Polygon":
                case "/PolyLine":
                    points.AddRange(a.PointsOf("/Vertices"));
                    break;
                case "/Ink":
                    if (a.Dict.Elements["/InkList"].Resolve() is SharpArray ink)
                    {
                        foreach (var stroke in ink.Elements)
                        {
                            var n = stroke.Numbers();
                            for (int i = 0; i + 1 < n.Count; i += 2)
                                points.Add((n[i], n[i + 1]));
                        }
                    }

                    break;
            }

            return points;
        }

        private static bool Draw(PdfAnnotation a, Box r, StringBuilder ops, SharpDictionary resources, PdfSharp.Pdf.PdfDocument document)
        {
            var stroke = a.Color;
            var fill = a.InnerColor;
            double w = a.BorderWidthCore;
            string subtype = a.Dict.Elements.GetName("/Subtype");
            if (!stroke.IsEmpty)
                ops.Append($"{AnnotationData.Rgb(stroke)} RG ");
            if (!fill.IsEmpty)
                ops.Append($"{AnnotationData.Rgb(fill)} rg ");
            ops.Append($"{F(w)} w 1 J 1 j\n");
            string paint = !fill.IsEmpty && !stroke.IsEmpty && w > 0 ? "B" : !fill.IsEmpty ? "f" : w > 0 && !stroke.IsEmpty ? "S" : "n";
            switch (subtype)
            {
                case "/Square":
                    var effect = a.BorderEffectCore;
                    if (effect.Style == PdfBorderEffectStyle.Cloudy)
                    {
                        double inset = (w / 2) + (4 * Math.Max(1, effect.Intensity));
                        Cloud(ops, new List<(double X, double Y)> { (r.X1 + inset, r.Y1 + inset), (r.X2 - inset, r.Y1 + inset), (r.X2 - inset, r.Y2 - inset), (r.X1 + inset, r.Y2 - inset) }, effect.Intensity);
                        ops.Append(paint).Append('\n');
                    }
                    else
                    {
                        ops.Append($"{F(r.X1 + (w / 2))} {F(r.Y1 + (w / 2))} {F(Math.Max(0, r.Width - w))} {F(Math.Max(0, r.Height - w))} re {paint}\n");
                    }

                    return true;
                case "/Circle":
                    Ellipse(ops, r.X1 + (w / 2), r.Y1 + (w / 2), r.X2 - (w / 2), r.Y2 - (w / 2));
                    ops.Append(paint).Append('\n');
                    return true;
                case "/Line":
                    var l = a.PointsOf("/L");
                    if (l.Count < 2)
                        return false;
                    ops.Append($"{F(l[0].X)} {F(l[0].Y)} m {F(l[1].X)} {F(l[1].Y)} l S\n");
                    var le = a.Dict.Elements["/LE"].Resolve() as SharpArray;
                    if (le != null && le.Elements.Count > 1)
                    {
                        LineEnding(ops, le.Elements[0].Text(), l[0], l[1], w, fill);
                        LineEnding(ops, le.Elements[1].Text(), l[1], l[0], w, fill);
                    }

                    return true;
                case "/Polygon":
                case "/PolyLine":
                    var v = a.PointsOf("/Vertices");
                    if (v.Count < 2)
                        return false;
                    if (subtype == "/Polygon" && a.BorderEffectCore.Style == PdfBorderEffectStyle.Cloudy)
                    {
                        Cloud(ops, v, a.BorderEffectCore.Intensity);
                        ops.Append(paint).Append('\n');
                        return true;
                    }

                    Path(ops, v);
                    ops.Append(subtype == "/Polygon" ? $"h {paint}\n" : "S\n");
                    return true;
                case "/Ink":
                    if (a.Dict.Elements["/InkList"].Resolve() is not SharpArray ink)
                        return false;
                    foreach (var s in ink.Elements)
                    {
                        var n = s.Numbers();
                        var pts = new List<(double, double)>();
                        for (int i = 0; i + 1 < n.Count; i += 2)
                            pts.Add((n[i], n[i + 1]));
                        if (pts.Count == 1)
                            pts.Add(pts[0]);
                        if (pts.Count > 0)
                        {
                            Path(ops, pts);
                            ops.Append("S\n");
                        }
                    }

                    return true;
                case "/Highlight":
                case "/Underline":
                case "/StrikeOut":
                case "/Squiggly":
                    return Markup(a, subtype, ops);
                case "/FreeText":
                    return FreeText(a, r, ops, resources);
                case "/Text":
                    var note = stroke.IsEmpty ? new PdfColor(1, 0.85f, 0.2f) : stroke;
                    double size = Math.Min(r.Width, r.Height);
                    ops.Append($"{AnnotationData.Rgb(note)} rg 0 0 0 RG 0.8 w {F(r.X1 + 0.5)} {F(r.Y2 - size + 0.5)} {F(size - 1)} {F(size - 1)} re B\n");
                    for (int i = 1; i <= 3; i++)
                    {
                        double y = r.Y2 - (size * i / 4.5);
                        ops.Append($"{F(r.X1 + (size * 0.2))} {F(y)} m {F(r.X1 + (size * 0.8))} {F(y)} l S\n");
                    }

                    return true;
                case "/Stamp":
                    return Stamp(a, r, ops, resources, document);
            }

            return false;
        }

        private static bool Markup(PdfAnnotation a, string subtype, StringBuilder ops)
        {
            var q = a.Dict.Elements["/QuadPoints"].Numbers();
            var color = a.Color.IsEmpty ? new PdfColor(1, 1, 0) : a.Color;
            ops.Append($"{AnnotationData.Rgb(color)} rg {AnnotationData.Rgb(color)} RG\n");
            for (int i = 0; i + 7 < q.Count; i += 8)
            {
                double x1 = Math.Min(q[i], q[i + 4]), x2 = Math.Max(q[i + 2], q[i + 6]);
                double top = Math.Max(q[i + 1], q[i + 3]), bottom = Math.Min(q[i + 5], q[i + 7]);
                double h = top - bottom, t = Math.Max(0.5, h / 16);
                switch (subtype)
                {
                    case "/Highlight":
                        ops.Append($"{F(q[i])} {F(q[i + 1])} m {F(q[i + 2])} {F(q[i + 3])} l {F(q[i + 6])} {F(q[i + 7])} l {F(q[i + 4])} {F(q[i + 5])} l h f\n");
                        break;
                    case "/Underline":
                        ops.Append($"{F(t)} w {F(x1)} {F(bottom + t)} m {F(x2)} {F(bottom + t)} l S\n");
                        break;
                    case "/StrikeOut":
                        ops.Append($"{F(t)} w {F(x1)} {F(bottom + (h / 2))} m {F(x2)} {F(bottom + (h / 2))} l S\n");
                        break;
                    default:
                        double step = Math.Max(2, h / 6);
                        ops.Append($"{F(t)} w {F(x1)} {F(bottom + step)} m");
                        int k = 1;
                        for (double x = x1 + step; x <= x2; x += step, k++)
                            ops.Append($" {F(x)} {F(bottom + (k % 2 == 0 ? step : 0))} l");
                        ops.Append(" S\n");
                        break;
                }
            }

            return q.Count >= 8;
        }

        private static bool FreeText(PdfAnnotation a, Box r, StringBuilder ops, SharpDictionary resources)
        {
            var da = AnnotationData.GetDefaultAppearance(a);
            double w = a.BorderWidthCore;
            var background = a.Color;
            if (!background.IsEmpty)
                ops.Append($"{AnnotationData.Rgb(background)} rg {F(r.X1)} {F(r.Y1)} {F(r.Width)} {F(r.Height)} re f\n");
            if (!da.Border.IsEmpty && w > 0)
                ops.Append($"{AnnotationData.Rgb(da.Border)} RG {F(w)} w {F(r.X1 + (w / 2))} {F(r.Y1 + (w / 2))} {F(r.Width - w)} {F(r.Height - w)} re S\n");
            AddFont(resources, "/" + da.Font, AnnotationData.BaseFont(da.Font));
            double size = da.Size <= 0 ? 12 : da.Size, pad = w + 2;
            var lines = Wrap(a.Text, size, r.Width - (2 * pad), false);
            ops.Append($"q {F(r.X1)} {F(r.Y1)} {F(r.Width)} {F(r.Height)} re W n BT {AnnotationData.Rgb(da.Text)} rg /{da.Font} {F(size)} Tf\n");
            double y = r.Y2 - pad - size;
            foreach (var line in lines)
            {
                ops.Append($"1 0 0 1 {F(r.X1 + pad)} {F(y)} Tm {Literal(line)} Tj\n");
                y -= size * 1.15;
            }

            ops.Append("ET Q\n");
            return true;
        }

        private static bool Stamp(PdfAnnotation a, Box r, StringBuilder ops, SharpDictionary resources, PdfSharp.Pdf.PdfDocument document)
        {
            if (a is PdfRubberStampAnnotation custom && custom.Appearance.Normal.Graphics.Images.Count > 0)
            {
                var xobjects = new SharpDictionary();
                int index = 0;
                foreach (var (image, bounds) in custom.Appearance.Normal.Graphics.Images)
                {
                    var name = "/Im" + index++;
                    xobjects.Elements[name] = ImageXObject(image, document);
                    ops.Append($"q {F(bounds.Width)} 0 0 {F(bounds.Height)} {F(r.X1 + bounds.X)} {F(r.Y2 - bounds.Y - bounds.Height)} cm {name} Do Q\n");
                }

                resources.Elements["/XObject"] = xobjects;
                return true;
            }

            var icon = AnnotationData.GetStampIcon(a);
            var text = string.Concat(icon.ToString().Select((c, i) => i > 0 && char.IsUpper(c) ? " " + c : c.ToString())).ToUpperInvariant();
            var color = a.Color.IsEmpty ? new PdfColor(0.6f, 0.1f, 0.1f) : a.Color;
            double w = Math.Max(1.5, Math.Min(r.Width, r.Height) / 15);
            AddFont(resources, "/HeBo", "Helvetica-Bold");
            double size = Math.Min(r.Height * 0.6, (r.Width - (4 * w)) / Math.Max(1, Measure(text, 1, true)));
            double textWidth = Measure(text, size, true);
            ops.Append($"{AnnotationData.Rgb(color)} RG {AnnotationData.Rgb(color)} rg {F(w)} w\n");
            RoundedRect(ops, r.X1 + (w / 2), r.Y1 + (w / 2), r.X2 - (w / 2), r.Y2 - (w / 2), Math.Min(r.Width, r.Height) / 6);
            ops.Append("S\n");
            ops.Append($"BT /HeBo {F(size)} Tf {F(r.X1 + ((r.Width - textWidth) / 2))} {F(r.Y1 + ((r.Height - (size * 0.7)) / 2))} Td {Literal(text)} Tj ET\n");
            return true;
        }

        private static SharpReference ImageXObject(PdfBitmap bitmap, PdfSharp.Pdf.PdfDocument document)
        {
            SharpDictionary Image(byte[] data, string colorSpace)
            {
                var image = new SharpDictionary(document);
                image.Elements.SetName("/Type", "/XObject");
                image.Elements.SetName("/Subtype", "/Image");
                image.Elements.SetInteger("/Width", bitmap.Width);
                image.Elements.SetInteger("/Height", bitmap.Height);
                image.Elements.SetName("/ColorSpace", colorSpace);
                image.Elements.SetInteger("/BitsPerComponent", 8);
                image.Elements.SetName("/Filter", "/FlateDecode");
                using var compressed = new MemoryStream();
                using (var zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
                    zlib.Write(data);
                image.CreateStream(compressed.ToArray());
                document.Internals.AddObject(image);
                return image;
            }

            var rgb = Image(bitmap.Rgb, "/DeviceRGB");
            if (bitmap.Alpha != null)
                rgb.Elements["/SMask"] = Image(bitmap.Alpha, "/DeviceGray").ReferenceOf();
            return rgb.ReferenceOf();
        }

        private static string FlattenOperators(PdfAnnotation a, PdfLoadedPage page)
        {
            var ap = a.Dict.Elements.GetDictionary("/AP");
            var normal = ap?.Elements["/N"].Resolve() as SharpDictionary;
            if (normal != null && normal.Stream == null)
            {
                var state = a.Dict.Elements.GetName("/AS");
                normal = string.IsNullOrEmpty(state) ? null : normal.Elements[state].Resolve() as SharpDictionary;
            }

            var rect = a.Dict.Elements["/Rect"].Numbers();
            if (normal == null || rect.Count != 4 || !normal.IsIndirect)
                return string.Empty;
            var bbox = normal.Elements["/BBox"].Numbers();
            if (bbox.Count != 4)
                return string.Empty;
            var m = normal.Elements["/Matrix"].Numbers();
            if (m.Count != 6)
                m = new List<double> { 1, 0, 0, 1, 0, 0 };
            var corners = new[] { (bbox[0], bbox[1]), (bbox[2], bbox[1]), (bbox[0], bbox[3]), (bbox[2], bbox[3]) }
                .Select(c => ((m[0] * c.Item1) + (m[2] * c.Item2) + m[4], (m[1] * c.Item1) + (m[3] * c.Item2) + m[5])).ToList();
            double bx1 = corners.Min(c => c.Item1), by1 = corners.Min(c => c.Item2), bx2 = corners.Max(c => c.Item1), by2 = corners.Max(c => c.Item2);
            if (bx2 - bx1 <= 0 || by2 - by1 <= 0)
                return string.Empty;
            double rx1 = Math.Min(rect[0], rect[2]), ry1 = Math.Min(rect[1], rect[3]);
            double sx = (Math.Max(rect[0], rect[2]) - rx1) / (bx2 - bx1), sy = (Math.Max(rect[1], rect[3]) - ry1) / (by2 - by1);
            var resources = page.SharpPage.Elements.GetDictionary("/Resources");
            if (resources == null)
            {
                resources = new SharpDictionary();
                page.SharpPage.Elements["/Resources"] = resources;
            }

            var xobjects = resources.Elements.GetDictionary("/XObject");
            if (xobjects == null)
            {
                xobjects = new SharpDictionary();
                resources.Elements["/XObject"] = xobjects;
            }

            int n = 0;
            while (xobjects.Elements.ContainsKey("/FlatAnnot" + n))
                n++;
            xobjects.Elements["/FlatAnnot" + n] = normal.ReferenceOf();
            return $"q {F(sx)} 0 0 {F(sy)} {F(rx1 - (sx * bx1))} {F(ry1 - (sy * by1))} cm /FlatAnnot{n} Do Q\n";
        }

        private static void AppendContent(PdfLoadedPage page, string operators)
        {
            var document = page.Document.SharpDocument;
            SharpReference NewStream(string text)
            {
                var stream = new SharpDictionary(document);
                stream.CreateStream(Encoding.Latin1.GetBytes(text));
                document.Internals.AddObject(stream);
                return stream.ReferenceOf();
            }

            var contents = new SharpArray(document);
            contents.Elements.Add(NewStream("q\n"));
            var existing = page.SharpPage.Elements["/Contents"];
            if (existing.Resolve() is SharpArray array)
            {
                foreach (var item in array.Elements)
                    contents.Elements.Add(item);
            }
            else if (existing != null)
            {
                contents.Elements.Add(existing);
            }

            contents.Elements.Add(NewStream("\nQ\n" + operators));
            page.SharpPage.Elements["/Contents"] = contents;
        }

        private static void AddFont(SharpDictionary resources, string name, string baseFont)
        {
            var fonts = resources.Elements.GetDictionary("/Font");
            if (fonts == null)
            {
                fonts = new SharpDictionary();
                resources.Elements["/Font"] = fonts;
            }

            var font = new SharpDictionary();
            font.Elements.SetName("/Type", "/Font");
            font.Elements.SetName("/Subtype", "/Type1");
            font.Elements.SetName("/BaseFont", "/" + baseFont);
            if (baseFont is not ("Symbol" or "ZapfDingbats"))
                font.Elements.SetName("/Encoding", "/WinAnsiEncoding");
            fonts.Elements[name] = font;
        }

        private static void LineEnding(StringBuilder ops, string? style, (double X, double Y) at, (double X, double Y) from, double w, PdfColor fill)
        {
            double len = Math.Max(6, w * 4), dx = at.X - from.X, dy = at.Y - from.Y, d = Math.Sqrt((dx * dx) + (dy * dy));
            if (d == 0)
                return;
            double ux = dx / d, uy = dy / d;
            (double, double) P(double back, double side) => (at.X - (ux * back) - (uy * side), at.Y - (uy * back) + (ux * side));
            switch (style)
            {
                case "OpenArrow":
                case "ClosedArrow":
                    var p1 = P(len, len / 2);
                    var p2 = P(len, -len / 2);
                    ops.Append($"{F(p1.Item1)} {F(p1.Item2)} m {F(at.X)} {F(at.Y)} l {F(p2.Item1)} {F(p2.Item2)} l ");
                    ops.Append(style == "ClosedArrow" ? (fill.IsEmpty ? "h S\n" : "h B\n") : "S\n");
                    break;
                case "Square":
                    ops.Append($"{F(at.X - (len / 2))} {F(at.Y - (len / 2))} {F(len)} {F(len)} re {(fill.IsEmpty ? "S" : "B")}\n");
                    break;
                case "Circle":
                    Ellipse(ops, at.X - (len / 2), at.Y - (len / 2), at.X + (len / 2), at.Y + (len / 2));
                    ops.Append(fill.IsEmpty ? "S\n" : "B\n");
                    break;
            }
        }

        /// <summary>
        /// Draws a closed cloudy outline: half-circle bumps along each edge, bulging outward.
        /// </summary>
        private static void Cloud(StringBuilder ops, IReadOnlyList<(double X, double Y)> points, float intensity)
        {
            double area = 0;
            for (int i = 0; i < points.Count; i++)
            {
                var (x1, y1) = points[i];
                var (x2, y2) = points[(i + 1) % points.Count];
                area += (x1 * y2) - (x2 * y1);
            }

            double sign = area >= 0 ? 1 : -1, bump = 8 * Math.Max(0.5, intensity);
            ops.Append($"{F(points[0].X)} {F(points[0].Y)} m ");
            for (int i = 0; i < points.Count; i++)
            {
                var a = points[i];
                var b = points[(i + 1) % points.Count];
                double dx = b.X - a.X, dy = b.Y - a.Y, length = Math.Sqrt((dx * dx) + (dy * dy));
                if (length == 0)
                    continue;
                int count = Math.Max(1, (int)Math.Round(length / bump));
                double nx = sign * dy / length, ny = -sign * dx / length, h = length / count / 2 * 4 / 3;
                for (int k = 0; k < count; k++)
                {
                    double sx = a.X + (dx * k / count), sy = a.Y + (dy * k / count), ex = a.X + (dx * (k + 1) / count), ey = a.Y + (dy * (k + 1) / count);
                    ops.Append($"{F(sx + (nx * h))} {F(sy + (ny * h))} {F(ex + (nx * h))} {F(ey + (ny * h))} {F(ex)} {F(ey)} c ");
                }
            }

            ops.Append("h ");
        }

        private static void Path(StringBuilder ops, IReadOnlyList<(double X, double Y)> points)
        {
            ops.Append($"{F(points[0].X)} {F(points[0].Y)} m");
            for (int i = 1; i < points.Count; i++)
                ops.Append($" {F(points[i].X)} {F(points[i].Y)} l");
            ops.Append(' ');
        }

        private static void Ellipse(StringBuilder ops, double x1, double y1, double x2, double y2)
        {
            double cx = (x1 + x2) / 2, cy = (y1 + y2) / 2, rx = (x2 - x1) / 2, ry = (y2 - y1) / 2, kx = rx * Kappa, ky = ry * Kappa;
            ops.Append($"{F(cx + rx)} {F(cy)} m ");
            ops.Append($"{F(cx + rx)} {F(cy + ky)} {F(cx + kx)} {F(cy + ry)} {F(cx)} {F(cy + ry)} c ");
            ops.Append($"{F(cx - kx)} {F(cy + ry)} {F(cx - rx)} {F(cy + ky)} {F(cx - rx)} {F(cy)} c ");
            ops.Append($"{F(cx - rx)} {F(cy - ky)} {F(cx - kx)} {F(cy - ry)} {F(cx)} {F(cy - ry)} c ");
            ops.Append($"{F(cx + kx)} {F(cy - ry)} {F(cx + rx)} {F(cy - ky)} {F(cx + rx)} {F(cy)} c h ");
        }

        private static void RoundedRect(StringBuilder ops, double x1, double y1, double x2, double y2, double radius)
        {
            double k = radius * Kappa;
            ops.Append($"{F(x1 + radius)} {F(y1)} m {F(x2 - radius)} {F(y1)} l {F(x2 - radius + k)} {F(y1)} {F(x2)} {F(y1 + radius - k)} {F(x2)} {F(y1 + radius)} c ");
            ops.Append($"{F(x2)} {F(y2 - radius)} l {F(x2)} {F(y2 - radius + k)} {F(x2 - radius + k)} {F(y2)} {F(x2 - radius)} {F(y2)} c ");
            ops.Append($"{F(x1 + radius)} {F(y2)} l {F(x1 + radius - k)} {F(y2)} {F(x1)} {F(y2 - radius + k)} {F(x1)} {F(y2 - radius)} c ");
            ops.Append($"{F(x1)} {F(y1 + radius)} l {F(x1)} {F(y1 + radius - k)} {F(x1 + radius - k)} {F(y1)} {F(x1 + radius)} {F(y1)} c h ");
        }

        private static List<string> Wrap(string text, double size, double width, bool bold)
        {
            var lines = new List<string>();
            foreach (var paragraph in text.Replace("\r\n", "\n").Split('\n', '\r'))
            {
                var line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && Measure(candidate, size, bold) > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = candidate;
                    }
                }

                lines.Add(line);
            }

            return lines;
        }

        /// <summary>
        /// Text width here is a sum of a few fixed widths, chosen only by whether each character is
        /// a space, a capital, a digit, a lowercase letter or something else, multiplied by the
        /// size. Wrap and Stamp therefore break and centre text by an estimate. Syncfusion instead
        /// measures a standard font with that font's own per-glyph width table.
        /// </summary>
        private static double Measure(string text, double size, bool bold)
        {
            double units = 0;
            foreach (var c in text)
                units += c == ' ' ? 0.278 : char.IsUpper(c) ? (bold ? 0.722 : 0.667) : char.IsDigit(c) ? 0.556 : char.IsLower(c) ? (bold ? 0.556 : 0.5) : 0.4;
            return units * size;
        }

        private static string Literal(string text)
        {
            var sb = new StringBuilder("(");
            foreach (var c in text)
            {
                if (c is '(' or ')' or '\\')
                    sb.Append('\\').Append(c);
                else
                    sb.Append(c > 255 || c < 32 ? '?' : c);
            }

            return sb.Append(')').ToString();
        }

        private static string F(double value) => Math.Round(value, 3).ToString(CultureInfo.InvariantCulture);

        private readonly record struct Box(double X1, double Y1, double X2, double Y2)
        {
            internal double Width => X2 - X1;

            internal double Height => Y2 - Y1;
        }
    }
}
