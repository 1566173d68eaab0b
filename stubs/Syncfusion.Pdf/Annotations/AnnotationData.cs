// Stand-in for Syncfusion.Pdf.Interactive (Syncfusion.Pdf): reading and writing the kind-specific entries of annotation dictionaries (PDFsharp).
using System.Globalization;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Primitives;
using SharpArray = PdfSharp.Pdf.PdfArray;

namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// Kind-specific entries of annotation dictionaries.
    /// </summary>
    internal static class AnnotationData
    {
        internal static int[] GetPoints(PdfAnnotation a, string key)
        {
            return a.FromUserSpace(a.Dict.Elements[key].Numbers()).Select(v => (int)Math.Round(v)).ToArray();
        }

        internal static void SetPoints(PdfAnnotation a, string key, int[] points)
        {
            a.Dict.Elements[key] = SharpExtensions.ToArray(a.ToUserSpace(points.Select(p => (float)p).ToList()));
            a.Changed();
        }

        internal static PdfLineEndingStyle GetEndStyle(PdfAnnotation a)
        {
            var le = a.Dict.Elements["/LE"].Resolve() as SharpArray;
            var name = le != null && le.Elements.Count > 1 ? le.Elements[1].Text() : null;
            return name != null && Enum.TryParse<PdfLineEndingStyle>(name, true, out var style) ? style : PdfLineEndingStyle.None;
        }

        internal static void SetEndStyle(PdfAnnotation a, PdfLineEndingStyle style)
        {
            var old = a.Dict.Elements["/LE"].Resolve() as SharpArray;
            var begin = old != null && old.Elements.Count > 0 ? old.Elements[0].Text() ?? "None" : "None";
            var le = new SharpArray();
            le.Elements.Add(new PdfSharp.Pdf.PdfName("/" + begin));
            le.Elements.Add(new PdfSharp.Pdf.PdfName("/" + style));
            a.Dict.Elements["/LE"] = le;
            a.Changed();
        }

        internal static List<List<float>> GetInk(PdfAnnotation a)
        {
            var list = new List<List<float>>();
            if (a.Dict.Elements["/InkList"].Resolve() is SharpArray ink)
            {
                foreach (var stroke in ink.Elements)
                    list.Add(a.FromUserSpace(stroke.Numbers()));
            }

            return list;
        }

        internal static void SetInk(PdfAnnotation a, List<List<float>> strokes)
        {
            var ink = new SharpArray();
            foreach (var stroke in strokes)
                ink.Elements.Add(SharpExtensions.ToArray(a.ToUserSpace(stroke)));
            a.Dict.Elements["/InkList"] = ink;
            a.Changed();
        }

        internal static List<RectangleF> GetQuads(PdfAnnotation a)
        {
            var rects = new List<RectangleF>();
            var q = a.Dict.Elements["/QuadPoints"].Numbers();
            if (a.LoadedPage == null)
                return rects;
            for (int i = 0; i + 7 < q.Count; i += 8)
            {
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                for (int j = 0; j < 8; j += 2)
                {
                    minX = Math.Min(minX, q[i + j]);
                    maxX = Math.Max(maxX, q[i + j]);
                    minY = Math.Min(minY, q[i + j + 1]);
                    maxY = Math.Max(maxY, q[i + j + 1]);
                }

                rects.Add(a.LoadedPage.ToPage(minX, minY, maxX, maxY));
            }

            return rects;
        }

        internal static void SetQuads(PdfAnnotation a, List<RectangleF> rects)
        {
            var values = new List<double>();
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (var rect in rects)
            {
                var r = a.LoadedPage!.ToPdf(rect);
                values.AddRange(new[] { r[0], r[3], r[2], r[3], r[0], r[1], r[2], r[1] });
                minX = Math.Min(minX, r[0]);
                minY = Math.Min(minY, r[1]);
                maxX = Math.Max(maxX, r[2]);
                maxY = Math.Max(maxY, r[3]);
            }

            a.Dict.Elements["/QuadPoints"] = SharpExtensions.ToArray(values);
            if (rects.Count > 0)
                a.Dict.Elements["/Rect"] = SharpExtensions.ToArray(new[] { minX, minY, maxX, maxY });
            a.Changed();
        }

        internal static PdfTextMarkupAnnotationType GetMarkupType(PdfAnnotation a)
        {
            return a.Dict.Elements.GetName("/Subtype") switch
            {
                "/Underline" => PdfTextMarkupAnnotationType.Underline,
                "/StrikeOut" => PdfTextMarkupAnnotationType.StrikeOut,
                "/Squiggly" => PdfTextMarkupAnnotationType.Squiggly,
                _ => PdfTextMarkupAnnotationType.Highlight,
            };
        }

        internal static void SetMarkupType(PdfAnnotation a, PdfTextMarkupAnnotationType type)
        {
            a.Dict.Elements.SetName("/Subtype", "/" + type);
            a.Changed();
        }

        internal static PdfPopupIcon GetPopupIcon(PdfAnnotation a)
        {
            var name = a.Dict.Elements["/Name"].Text();
            return name != null && Enum.TryParse<PdfPopupIcon>(name, true, out var icon) ? icon : PdfPopupIcon.Note;
        }

        internal static void SetPopupIcon(PdfAnnotation a, PdfPopupIcon icon)
        {
            a.Dict.Elements.SetName("/Name", "/" + icon);
            a.Changed();
        }

        internal static PdfRubberStampAnnotationIcon GetStampIcon(PdfAnnotation a)
        {
            var name = a.Dict.Elements["/Name"].Text() ?? "Draft";
            name = name.TrimStart('#');
            if (name.StartsWith("23"))
                name = name.Substring(2);
            if (name.StartsWith("SB", StringComparison.OrdinalIgnoreCase) && !Enum.TryParse<PdfRubberStampAnnotationIcon>(name, true, out _))
                name = name.Substring(2);
            return Enum.TryParse<PdfRubberStampAnnotationIcon>(name, true, out var icon) ? icon : PdfRubberStampAnnotationIcon.Draft;
        }

        internal static void SetStampIcon(PdfAnnotation a, PdfRubberStampAnnotationIcon icon)
        {
            a.Dict.Elements.SetName("/Name", "/SB" + icon);
            a.Changed();
        }

        internal static PdfAnnotationIntent GetIntent(PdfAnnotation a)
        {
            var name = a.Dict.Elements["/IT"].Text();
            return name != null && Enum.TryParse<PdfAnnotationIntent>(name, true, out var intent) ? intent : PdfAnnotationIntent.None;
        }

        /// <summary>
        /// The default appearance string (/DA) of a free text annotation: text color, border color and font.
        /// </summary>
        internal static (PdfColor Text, PdfColor Border, string Font, float Size) GetDefaultAppearance(PdfAnnotation a)
        {
            var da = a.Dict.Elements["/DA"].Text() ?? string.Empty;
            PdfColor text = new PdfColor(0, 0, 0), border = default;
            string font = "Helv";
            float size = 12;
            var number = @"(-?[\d.]+)";
            var tf = Regex.Match(da, @"/(\S+)\s+" + number + @"\s+Tf");
            if (tf.Success)
            {
                font = tf.Groups[1].Value;
                size = float.Parse(tf.Groups[2].Value, CultureInfo.InvariantCulture);
            }

            foreach (Match m in Regex.Matches(da, $@"(?:{number}\s+)?(?:{number}\s+)?(?:{number}\s+)?{number}\s+(rg|RG|g|G|k|K)\b"))
            {
                var values = Enumerable.Range(1, 4).Where(i => m.Groups[i].Success).Select(i => double.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToList();
                var op = m.Groups[5].Value;
                int count = op.ToLowerInvariant() switch { "g" => 1, "rg" => 3, _ => 4 };
                if (values.Count < count)
                    continue;
                var color = PdfColor.FromComponents(values.Skip(values.Count - count).ToList());
                if (char.IsLower(op[0]))
                    text = color;
                else
                    border = color;
            }

            return (text, border, font, size);
        }

        internal static void SetDefaultAppearance(PdfAnnotation a, PdfColor? text = null, PdfColor? border = null, PdfFont? font = null)
        {
            var current = GetDefaultAppearance(a);
            var t = text ?? current.Text;
            var b = border ?? current.Border;
            string fontName = font is PdfStandardFont standard ? ResourceName(standard.FontFamily) : current.Font;
            float size = font?.Size ?? current.Size;
            var da = $"{Rgb(t)} rg ";
            if (!b.IsEmpty)
                da += $"{Rgb(b)} RG ";
            da += $"/{fontName} {size.ToString(CultureInfo.InvariantCulture)} Tf";
            a.Dict.Elements.SetString("/DA", da);
            a.Dict.Elements.SetString("/DS", $"font: {BaseFont(fontName)} {size.ToString(CultureInfo.InvariantCulture)}pt; color:#{t.R:X2}{t.G:X2}{t.B:X2}");
            a.Changed();
        }

        internal static string ResourceName(PdfFontFamily family) => family switch
        {
            PdfFontFamily.Courier => "Cour",
            PdfFontFamily.TimesRoman => "TiRo",
            PdfFontFamily.Symbol => "Symb",
            PdfFontFamily.ZapfDingbats => "ZaDb",
            _ => "Helv",
        };

        internal static string BaseFont(string resourceName) => new PdfStandardFont(PdfStandardFont.FamilyOf(resourceName), 1).BaseFont;

        internal static string Rgb(PdfColor c) => string.Join(" ", c.ToComponents().Select(v => Math.Round(v, 4).ToString(CultureInfo.InvariantCulture)));
    }
}
