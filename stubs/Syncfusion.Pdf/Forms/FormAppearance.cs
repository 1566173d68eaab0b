// Stand-in for Syncfusion.Pdf (form field appearances and flattening): writes widget appearance streams and draws them into page content, over PDFsharp.
using System.Text;
using PdfSharp.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>
    /// Appearance streams of widgets and the flattening of fields.
    /// </summary>
    internal static class FormAppearance
    {
        private static readonly short[] HelveticaWidths =
        {
            278, 278, 355, 556, 556, 889, 667, 191, 333, 333, 389, 584, 278, 333, 278, 278, 556, 556, 556, 556, 556, 556, 556, 556,
            556, 556, 278, 278, 584, 584, 584, 556, 1015, 667, 667, 722, 722, 667, 611, 778, 722, 278, 500, 667, 556, 833, 722, 778,
            667, 778, 722, 667, 611, 722, 667, 944, 667, 667, 611, 278, 278, 278, 469, 556, 333, 556, 556, 500, 556, 556, 278, 556,
            556, 222, 222, 500, 222, 833, 556, 556, 556, 556, 333, 500, 278, 556, 500, 722, 500, 500, 500, 334, 260, 334, 584,
        };

        internal static bool SameColor(PdfColor a, PdfColor b) => Math.Abs(a.R - b.R) <= 1 && Math.Abs(a.G - b.G) <= 1 && Math.Abs(a.B - b.B) <= 1;

        internal static double TextWidth(string text, double size, bool mono = false)
        {
            double w = 0;
            foreach (char c in text)
                w += mono ? 600 : c >= 32 && c <= 126 ? HelveticaWidths[c - 32] : 556;
            return w * size / 1000;
        }

        /// <summary>Gets the standard font (Helvetica, Courier or Times-Roman) that stands for the font of the default appearance.</summary>
        private static string BaseFont(PdfLoadedStyledField field) => PdfStandardFont.FamilyOf(Da(field).FontName) switch
        {
            PdfFontFamily.Courier => "Courier",
            PdfFontFamily.TimesRoman => "Times-Roman",
            _ => "Helvetica",
        };

        internal static PdfCheckBoxStyle StyleOf(PdfNode widget)
        {
            string ca = FormUtil.Dict(widget.D, "/MK") is PdfDictionary mk ? FormUtil.Str(mk.Elements["/CA"]) ?? "4" : "4";
            return ca switch
            {
                "l" => PdfCheckBoxStyle.Circle,
                "8" => PdfCheckBoxStyle.Cross,
                "u" => PdfCheckBoxStyle.Diamond,
                "n" => PdfCheckBoxStyle.Square,
                "H" => PdfCheckBoxStyle.Star,
                _ => PdfCheckBoxStyle.Check,
            };
        }

        /// <summary>Draws a single value (text box, combo box or button caption) into every widget of the field, aligned left (0), centered (1) or right (2).</summary>
        internal static void DrawText(PdfLoadedStyledField field, string text, int q = 0)
        {
            bool multiline = (field.Flags & PdfLoadedField.FlagMultiline) != 0;
            int comb = (field.Flags & PdfLoadedField.FlagComb) != 0 && field is PdfLoadedTextBoxField { MaxLength: > 0 } tb ? tb.MaxLength : 0;
            string font = BaseFont(field);
            bool mono = font == "Courier";
            foreach (var w in field.Widgets)
            {
                var (width, height, bw, rot) = Box(w);
                double size = field.FontSize;
                var sb = new StringBuilder();
                Frame(sb, field, w, width, height, bw, false);
                sb.Append("/Tx BMC q ").Append(Rect(bw + 1, bw + 1, width - 2 * bw - 2, height - 2 * bw - 2)).Append(" re W n BT /F1 ")
                  .Append(FormUtil.Fmt(size)).Append(" Tf ").Append(Da(field).ColorOp()).Append('\n');
                double pad = bw + 2, inner = width - 2 * pad;
                var lines = multiline ? Wrap(text, size, inner, mono) : new List<string> { text.Replace("\r", string.Empty).Replace('\n', ' ') };
                double y = multiline ? height - pad - size : (height - size) / 2 + size * 0.22;
                foreach (var line in lines)
                {
                    var pieces = comb > 0 ? line.Take(comb).Select((c, i) => (Text: c.ToString(), Cell: i)).ToList() : new List<(string Text, int Cell)> { (line, 0) };
                    foreach (var (piece, cell) in pieces)
                    {
                        double lw = TextWidth(piece, size, mono);
                        double x = comb > 0 ? (cell + 0.5) * width / comb - lw / 2 : q == 1 ? (width - lw) / 2 : q == 2 ? width - pad - lw : pad;
                        sb.Append("1 0 0 1 ").Append(FormUtil.Fmt(x)).Append(' ').Append(FormUtil.Fmt(y)).Append(" Tm ").Append(Literal(piece)).Append(" Tj\n");
                    }

                    y -= size * 1.15;
                }

                sb.Append("ET Q EMC\n");
                SetNormal(field, w, NewForm(field.Sharp, sb.ToString(), width, height, rot, font));
            }
        }

        /// <summary>Draws the options of a list box, the selected ones highlighted.</summary>
        internal static void DrawList(PdfLoadedListBoxField field)
        {
            var values = field.Values;
            var selected = field.SelectedIndex;
            int top = FormUtil.Int(field.D.Elements["/TI"]);
            string font = BaseFont(field);
            foreach (var w in field.Widgets)
            {
                var (width, height, bw, rot) = Box(w);
                double size = field.FontSize, lead = size * 1.15;
                var sb = new StringBuilder();
                Frame(sb, field, w, width, height, bw, false);
                sb.Append("/Tx BMC q ").Append(Rect(bw, bw, width - 2 * bw, height - 2 * bw)).Append(" re W n\n");
                double y = height - bw - 1;
                for (int i = Math.Max(0, top); i < values.Count && y > bw; i++, y -= lead)
                {
                    if (selected.Contains(i))
                        sb.Append("0.6 0.75 0.86 rg ").Append(Rect(bw, y - lead, width - 2 * bw, lead)).Append(" re f\n");
                    sb.Append("BT /F1 ").Append(FormUtil.Fmt(size)).Append(" Tf ").Append(Da(field).ColorOp()).Append(" 1 0 0 1 ")
                      .Append(FormUtil.Fmt(bw + 2)).Append(' ').Append(FormUtil.Fmt(y - size)).Append(" Tm ").Append(Literal(values[i].Text)).Append(" Tj ET\n");
                }

                sb.Append("Q EMC\n");
                SetNormal(field, w, NewForm(field.Sharp, sb.ToString(), width, height, rot, font));
            }
        }

        /// <summary>Makes sure a check box or radio widget has an "on" and an "Off" appearance (or redraws them).</summary>
        internal static void EnsureStates(PdfLoadedStyledField field, PdfNode widget, string onState, bool redraw = false)
        {
            var ap = FormUtil.Dict(widget.D, "/AP");
            if (!redraw && ap != null && FormUtil.Dict(ap, "/N") is PdfDictionary n && n.Stream == null && n.Elements.ContainsKey("/" + onState))
                return;
            var (width, height, bw, rot) = Box(widget);
            bool round = field is PdfLoadedRadioButtonListField;
            var off = new StringBuilder();
            Frame(off, field, widget, width, height, bw, round);
            var on = new StringBuilder(off.ToString());
            string mark = FormUtil.Dict(widget.D, "/MK") is PdfDictionary mk && FormUtil.Str(mk.Elements["/CA"]) is string ca ? ca : round ? "l" : "4";
            double size = Math.Min(width, height) * (round ? 0.5 : 0.8);
            double x = (width - size * 0.75) / 2, y = (height - size * 0.7) / 2;
            on.Append("q BT /ZaDb ").Append(FormUtil.Fmt(size)).Append(" Tf ").Append(Da(field).ColorOp()).Append(' ')
              .Append(FormUtil.Fmt(x)).Append(' ').Append(FormUtil.Fmt(y)).Append(" Td ").Append(Literal(mark)).Append(" Tj ET Q\n");
            var states = new PdfDictionary(field.Sharp);
            states.Elements["/" + onState] = NewForm(field.Sharp, on.ToString(), width, height, rot, "ZapfDingbats").Reference;
            states.Elements["/Off"] = NewForm(field.Sharp, off.ToString(), width, height, rot, "ZapfDingbats").Reference;
            if (ap == null)
            {
                ap = new PdfDictionary(field.Sharp);
                widget.D.Elements["/AP"] = ap;
            }

            ap.Elements["/N"] = states;
            ap.Elements.Remove("/D");
        }

        /// <summary>
        /// Draws the normal appearance of every visible widget of the field into its page, then removes the widgets and the field.
        /// </summary>
        internal static void FlattenField(PdfLoadedField field)
        {
            var doc = field.Sharp;
            foreach (var w in field.Widgets)
            {
                int index = field.PageIndexOfWidget(w);
                if (index < 0)
                    continue;
                var page = doc.Pages[index];
                int flags = FormUtil.Int(w.D.Elements["/F"]);
                var stream = NormalAppearance(w);
                if (stream == null && (flags & 2) == 0)
                {
                    field.UpdateAppearance();
                    stream = NormalAppearance(w);
                }

                if (stream != null && (flags & (2 | 32)) == 0)
                    DrawXObject(page, stream, FormUtil.Rect(w.D));
                FormUtil.RemoveAnnot(page, w);
            }

            field.Form.Detach(field.Node);
        }

        private static PdfDictionary? NormalAppearance(PdfNode widget)
        {
            if (FormUtil.Dict(widget.D, "/AP") is not PdfDictionary ap || FormUtil.Dict(ap, "/N") is not PdfDictionary n)
                return null;
            if (n.Stream != null)
                return n;
            string state = FormUtil.Str(widget.D.Elements["/AS"]) ?? "Off";
            return FormUtil.Dict(n, "/" + state) is PdfDictionary s && s.Stream != null ? s : null;
        }

        /// <summary>Paints a form XObject into the page so that its (transformed) bounding box fills the rectangle.</summary>
        internal static void DrawXObject(PdfPage page, PdfDictionary form, double[] rect)
        {
            var doc = page.Owner;
            form.Elements["/Type"] = FormUtil.Name("XObject");
            form.Elements["/Subtype"] = FormUtil.Name("Form");
            var bbox = FormUtil.NumberArray(form.Elements["/BBox"]);
            if (bbox.Length < 4)
            {
                bbox = new[] { 0, 0, rect[2] - rect[0], rect[3] - rect[1] };
                form.Elements["/BBox"] = FormUtil.Numbers(doc, bbox);
            }

            var m = FormUtil.NumberArray(FormUtil.Arr(form, "/Matrix"));
            if (m.Length < 6)
                m = new double[] { 1, 0, 0, 1, 0, 0 };
            var xs = new List<double>();
            var ys = new List<double>();
            foreach (var (px, py) in new[] { (bbox[0], bbox[1]), (bbox[2], bbox[1]), (bbox[0], bbox[3]), (bbox[2], bbox[3]) })
            {
                xs.Add(m[0] * px + m[2] * py + m[4]);
                ys.Add(m[1] * px + m[3] * py + m[5]);
            }

            double bx = xs.Min(), by = ys.Min(), bw = xs.Max() - bx, bh = ys.Max() - by;
            double sx = bw > 0 ? (rect[2] - rect[0]) / bw : 1, sy = bh > 0 ? (rect[3] - rect[1]) / bh : 1;
            if (form.Reference == null)
                doc.Internals.AddObject(form);

            if (FormUtil.Dict(page, "/Resources") is not PdfDictionary res)
            {
                res = (FormUtil.Inherited(page, "/Resources") as PdfDictionary)?.Clone() ?? new PdfDictionary(doc);
                page.Elements["/Resources"] = res;
            }

            if (FormUtil.Dict(res, "/XObject") is not PdfDictionary xobjects)
            {
                xobjects = new PdfDictionary(doc);
                res.Elements["/XObject"] = xobjects;
            }

            int k = 0;
            while (xobjects.Elements.ContainsKey("/Flat" + k))
                k++;
            xobjects.Elements["/Flat" + k] = form.Reference;
            string cm = string.Join(" ", new[] { sx, 0, 0, sy, rect[0] - bx * sx, rect[1] - by * sy }.Select(FormUtil.Fmt));
            var before = FormUtil.AddStream(doc, "q\n");
            var after = FormUtil.AddStream(doc, $"\nQ q {cm} cm /Flat{k} Do Q\n");
            var contents = new PdfArray(doc);
            contents.Elements.Add(before.Reference!);
            var old = page.Elements["/Contents"];
            if (FormUtil.Resolve(old) is PdfArray arr)
            {
                foreach (var e in arr.Elements)
                    contents.Elements.Add(e);
            }
            else if (old != null)
                contents.Elements.Add(old);
            contents.Elements.Add(after.Reference!);
            page.Elements["/Contents"] = contents;
        }

        /// <summary>Gets the size of the appearance box (width and height swapped for a widget turned by /MK /R 90 or 270), its border and turn.</summary>
        private static (double Width, double Height, double Border, int Rotation) Box(PdfNode widget)
        {
            var r = FormUtil.Rect(widget.D);
            int rot = FormUtil.Dict(widget.D, "/MK") is PdfDictionary mk ? ((FormUtil.Int(mk.Elements["/R"]) % 360) + 360) % 360 : 0;
            double w = r[2] - r[0], h = r[3] - r[1];
            return rot is 90 or 270 ? (h, w, PdfLoadedStyledField.WidgetBorderWidth(widget), rot) : (w, h, PdfLoadedStyledField.WidgetBorderWidth(widget), rot);
        }

        private static DefaultAppearance Da(PdfLoadedStyledField field) => DefaultAppearance.Parse(field.DaString);

        private static void Frame(StringBuilder sb, PdfLoadedField field, PdfNode widget, double width, double height, double bw, bool round)
        {
            var mk = FormUtil.Dict(widget.D, "/MK");
            var bg = mk == null ? Array.Empty<double>() : FormUtil.NumberArray(FormUtil.Arr(mk, "/BG"));
            var bc = mk == null ? Array.Empty<double>() : FormUtil.NumberArray(FormUtil.Arr(mk, "/BC"));
            if (bg.Length > 0)
                sb.Append(ColorOp(bg, false)).Append(' ').Append(Shape(0, 0, width, height, round)).Append(" f\n");
            if (bc.Length > 0 && bw > 0)
                sb.Append(ColorOp(bc, true)).Append(' ').Append(FormUtil.Fmt(bw)).Append(" w ").Append(Shape(bw / 2, bw / 2, width - bw, height - bw, round)).Append(" S\n");
        }

        private static string Shape(double x, double y, double w, double h, bool round)
        {
            if (!round)
                return Rect(x, y, w, h) + " re";
            double rx = w / 2, ry = h / 2, cx = x + rx, cy = y + ry, k = 0.5523;
            string P(params double[] v) => string.Join(" ", v.Select(FormUtil.Fmt));
            return $"{P(cx + rx, cy)} m {P(cx + rx, cy + ry * k, cx + rx * k, cy + ry, cx, cy + ry)} c {P(cx - rx * k, cy + ry, cx - rx, cy + ry * k, cx - rx, cy)} c "
                + $"{P(cx - rx, cy - ry * k, cx - rx * k, cy - ry, cx, cy - ry)} c {P(cx + rx * k, cy - ry, cx + rx, cy - ry * k, cx + rx, cy)} c h";
        }

        private static string Rect(double x, double y, double w, double h) => string.Join(" ", new[] { x, y, w, h }.Select(FormUtil.Fmt));

        private static string ColorOp(double[] c, bool stroke)
        {
            string nums = FormUtil.JoinNumbers(c, " ");
            string op = c.Length switch { 1 => "g", 4 => "k", _ => "rg" };
            return nums + " " + (stroke ? op.ToUpperInvariant() : op);
        }

        private static string Literal(string text)
        {
            var sb = new StringBuilder("(");
            foreach (char c in text)
            {
                char ch = c > 255 ? '?' : c;
                if (ch is '(' or ')' or '\\')
                    sb.Append('\\');
                sb.Append(ch);
            }

            return sb.Append(')').ToString();
        }

        private static List<string> Wrap(string text, double size, double width, bool mono)
        {
            var lines = new List<string>();
            foreach (var para in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                var line = string.Empty;
                foreach (var word in para.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && TextWidth(candidate, size, mono) > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                        line = candidate;
                }

                lines.Add(line);
            }

            return lines;
        }

        private static PdfDictionary NewForm(PdfDocument doc, string content, double width, double height, int rotation, string baseFont)
        {
            var form = new PdfDictionary(doc);
            form.Elements["/Type"] = FormUtil.Name("XObject");
            form.Elements["/Subtype"] = FormUtil.Name("Form");
            form.Elements["/BBox"] = FormUtil.Numbers(doc, 0, 0, width, height);
            if (rotation != 0)
            {
                form.Elements["/Matrix"] = rotation switch
                {
                    90 => FormUtil.Numbers(doc, 0, 1, -1, 0, height, 0),
                    180 => FormUtil.Numbers(doc, -1, 0, 0, -1, width, height),
                    _ => FormUtil.Numbers(doc, 0, -1, 1, 0, 0, width),
                };
            }

            var font = new PdfDictionary(doc);
            font.Elements["/Type"] = FormUtil.Name("Font");
            font.Elements["/Subtype"] = FormUtil.Name("Type1");
            font.Elements["/BaseFont"] = FormUtil.Name(baseFont);
            bool symbolic = baseFont == "ZapfDingbats";
            if (!symbolic)
                font.Elements["/Encoding"] = FormUtil.Name("WinAnsiEncoding");
            var fonts = new PdfDictionary(doc);
            fonts.Elements[symbolic ? "/ZaDb" : "/F1"] = font;
            var res = new PdfDictionary(doc);
            res.Elements["/Font"] = fonts;
            form.Elements["/Resources"] = res;
            return FormUtil.AddStream(doc, content, form);
        }

        private static void SetNormal(PdfLoadedField field, PdfNode widget, PdfDictionary stream)
        {
            if (FormUtil.Dict(widget.D, "/AP") is not PdfDictionary ap)
            {
                ap = new PdfDictionary(field.Sharp);
                widget.D.Elements["/AP"] = ap;
            }

            ap.Elements["/N"] = stream.Reference;
            ap.Elements.Remove("/D");
        }
    }
}
