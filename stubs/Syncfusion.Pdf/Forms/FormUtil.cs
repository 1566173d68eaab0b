// Stand-in for Syncfusion.Pdf (form fields): low-level PDFsharp dictionary helpers shared by the form and import/export code.
using System.Globalization;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>
    /// A PDF dictionary held by its reference when indirect, so that a later re-typing of the object by PDFsharp is followed.
    /// </summary>
    internal sealed class PdfNode
    {
        private readonly PdfReference? reference;
        private readonly PdfDictionary? direct;

        private PdfNode(PdfReference? reference, PdfDictionary? direct)
        {
            this.reference = reference;
            this.direct = direct;
        }

        internal PdfDictionary D => (reference?.Value as PdfDictionary) ?? direct!;

        internal PdfItem Item => (PdfItem?)reference ?? direct!;

        internal static PdfNode? From(PdfItem? item)
        {
            if (item is PdfReference r)
                return r.Value is PdfDictionary ? new PdfNode(r, null) : null;
            if (item is PdfDictionary d)
                return d.Reference != null ? new PdfNode(d.Reference, null) : new PdfNode(null, d);
            return null;
        }

        internal bool Is(PdfItem? item)
        {
            if (item is PdfReference r)
                return r == reference || r.Value == D;
            return item != null && item == D;
        }
    }

    /// <summary>
    /// Helpers over PDFsharp objects.
    /// </summary>
    internal static class FormUtil
    {
        internal static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static PdfItem? Resolve(PdfItem? item) => item is PdfReference r ? r.Value : item;

        internal static PdfItem? Get(PdfDictionary d, string key) => Resolve(d.Elements[key]);

        internal static PdfDictionary? Dict(PdfDictionary d, string key) => Get(d, key) as PdfDictionary;

        internal static PdfArray? Arr(PdfDictionary d, string key) => Get(d, key) as PdfArray;

        internal static PdfItem? Inherited(PdfDictionary d, string key)
        {
            PdfDictionary? cur = d;
            for (int i = 0; cur != null && i < 64; i++)
            {
                var v = Get(cur, key);
                if (v != null)
                    return v;
                cur = Dict(cur, "/Parent");
            }

            return null;
        }

        internal static string? Str(PdfItem? item)
        {
            item = Resolve(item);
            return item switch
            {
                PdfString s => s.Value,
                PdfStringObject so => so.Value,
                PdfName n => n.Value.TrimStart('/'),
                PdfNameObject no => no.Value.TrimStart('/'),
                PdfInteger i => i.Value.ToString(Inv),
                PdfReal r => r.Value.ToString(Inv),
                PdfBoolean b => b.Value ? "true" : "false",
                _ => null,
            };
        }

        internal static double? Num(PdfItem? item)
        {
            item = Resolve(item);
            return item switch
            {
                PdfInteger i => i.Value,
                PdfReal r => r.Value,
                PdfLongInteger l => l.Value,
                PdfIntegerObject io => io.Value,
                PdfRealObject ro => ro.Value,
                _ => null,
            };
        }

        internal static int Int(PdfItem? item) => (int)(Num(item) ?? 0);

        internal static PdfString MakeString(string text)
        {
            foreach (char c in text)
            {
                if (c > 126)
                    return new PdfString(text, PdfStringEncoding.Unicode);
            }

            return new PdfString(text);
        }

        internal static PdfName Name(string value) => new PdfName("/" + value.TrimStart('/'));

        internal static PdfArray Numbers(PdfDocument? doc, params double[] values)
        {
            var a = doc == null ? new PdfArray() : new PdfArray(doc);
            foreach (var v in values)
                a.Elements.Add(new PdfReal(Math.Round(v, 4)));
            return a;
        }

        internal static double[] NumberArray(PdfItem? item)
        {
            item = Resolve(item);
            if (item is PdfRectangle rect)
                return new[] { rect.X1, rect.Y1, rect.X2, rect.Y2 };
            if (item is not PdfArray a)
                return Array.Empty<double>();
            var list = new double[a.Elements.Count];
            for (int i = 0; i < list.Length; i++)
                list[i] = Num(a.Elements[i]) ?? 0;
            return list;
        }

        /// <summary>Reads a rectangle array as normalised (x1, y1, x2, y2).</summary>
        internal static double[] Rect(PdfDictionary d, string key = "/Rect")
        {
            var v = NumberArray(d.Elements[key]);
            if (v.Length < 4)
                return new double[4];
            return new[] { Math.Min(v[0], v[2]), Math.Min(v[1], v[3]), Math.Max(v[0], v[2]), Math.Max(v[1], v[3]) };
        }

        internal static PdfColor ToColor(double[] c)
        {
            byte B(double v) => (byte)Math.Clamp(Math.Round(v * 255), 0, 255);
            return c.Length switch
            {
                1 => new PdfColor(255, B(c[0]), B(c[0]), B(c[0])),
                3 => new PdfColor(255, B(c[0]), B(c[1]), B(c[2])),
                4 => new PdfColor(255, B((1 - c[0]) * (1 - c[3])), B((1 - c[1]) * (1 - c[3])), B((1 - c[2]) * (1 - c[3]))),
                _ => new PdfColor(0, 0, 0, 0),
            };
        }

        internal static double[] FromColor(PdfColor c) => new[] { c.R / 255.0, c.G / 255.0, c.B / 255.0 };

        internal static string Fmt(double v) => Math.Round(v, 3).ToString("0.###", Inv);

        internal static string HexColor(double[] c)
        {
            var col = ToColor(c);
            return c.Length == 0 ? string.Empty : $"#{col.R:X2}{col.G:X2}{col.B:X2}";
        }

        internal static double[]? ParseHexColor(string? s)
        {
            if (string.IsNullOrEmpty(s) || s[0] != '#' || s.Length < 7)
                return null;
            int v = int.Parse(s.AsSpan(1, 6), NumberStyles.HexNumber, Inv);
            return new[] { ((v >> 16) & 255) / 255.0, ((v >> 8) & 255) / 255.0, (v & 255) / 255.0 };
        }

        internal static double[] ParseNumbers(string? s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return Array.Empty<double>();
            var parts = s.Split(new[] { ',', ';', ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Select(p => double.Parse(p, Inv)).ToArray();
        }

        internal static string JoinNumbers(IEnumerable<double> values, string sep = ",") => string.Join(sep, values.Select(Fmt));

        internal static PdfDictionary AddStream(PdfDocument doc, string content, PdfDictionary? template = null)
        {
            var s = template ?? new PdfDictionary(doc);
            s.CreateStream(Encoding.Latin1.GetBytes(content));
            doc.Internals.AddObject(s);
            return s;
        }

        /// <summary>Gets the index of the page whose /Annots holds the annotation, or -1.</summary>
        internal static int PageIndexOf(PdfDocument doc, PdfNode annot)
        {
            for (int i = 0; i < doc.PageCount; i++)
            {
                if (Arr(doc.Pages[i], "/Annots") is PdfArray annots)
                {
                    foreach (var a in annots.Elements)
                    {
                        if (annot.Is(a))
                            return i;
                    }
                }
            }

            if (annot.D.Elements["/P"] is PdfItem p)
            {
                for (int i = 0; i < doc.PageCount; i++)
                {
                    if (p == doc.Pages[i].Reference || Resolve(p) == doc.Pages[i])
                        return i;
                }
            }

            return -1;
        }

        /// <summary>Removes an annotation from the /Annots array of a page.</summary>
        internal static void RemoveAnnot(PdfPage page, PdfNode annot)
        {
            if (Arr(page, "/Annots") is PdfArray annots)
            {
                for (int i = annots.Elements.Count - 1; i >= 0; i--)
                {
                    if (annot.Is(annots.Elements[i]))
                        annots.Elements.RemoveAt(i);
                }
            }
        }

        /// <summary>Adds an annotation to the /Annots array of a page, creating it when missing.</summary>
        internal static void AddAnnot(PdfPage page, PdfDictionary annot)
        {
            if (Arr(page, "/Annots") is not PdfArray annots)
            {
                annots = new PdfArray(page.Owner);
                page.Elements["/Annots"] = annots;
            }

            annots.Elements.Add(annot.Reference != null ? annot.Reference : annot);
        }
    }
}
