// Stand-in for Syncfusion.Pdf.Parsing text search (Syncfusion.Pdf): FindText over the letters and positions PdfPig reads.
using System.Text;
using Syncfusion.Drawing;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>
    /// Options of a text search.
    /// </summary>
    [Flags]
    public enum TextSearchOptions
    {
        /// <summary>Case-insensitive search.</summary>
        None = 0,

        /// <summary>Case-sensitive search.</summary>
        IsMatchCase = 1,
    }

    /// <summary>
    /// Text search of a loaded document.
    /// </summary>
    public partial class PdfLoadedDocument
    {
        private readonly object textLock = new object();
        private readonly Dictionary<int, List<TextGlyph>> pageGlyphs = new Dictionary<int, List<TextGlyph>>();
        private UglyToad.PdfPig.PdfDocument? textDocument;

        /// <summary>
        /// Finds every occurrence of a text on a page; each match's bounds are in points from the top-left corner of the page.
        /// </summary>
        public bool FindText(string searchText, int pageIndex, TextSearchOptions textSearchOption, out List<RectangleF>? matchRect)
        {
            matchRect = new List<RectangleF>();
            if (string.IsNullOrEmpty(searchText) || pageIndex < 0 || pageIndex >= PageCount)
                return false;
            var page = (PdfLoadedPage)Pages[pageIndex];
            List<TextGlyph> glyphs;
            lock (textLock)
            {
                if (!pageGlyphs.TryGetValue(pageIndex, out glyphs!))
                {
                    try
                    {
                        textDocument ??= UglyToad.PdfPig.PdfDocument.Open(OriginalBytes, new ParsingOptions { Password = Password ?? string.Empty, UseLenientParsing = true });
                        var pigPage = textDocument.GetPage(pageIndex + 1);
                        glyphs = pigPage.Letters.Select(l => new TextGlyph(l, pigPage.Rotation.Value, page.Size)).ToList();
                    }
                    catch (Exception e) when (e is not OutOfMemoryException)
                    {
                        // A page whose text PdfPig cannot read has no text to find.
                        System.Diagnostics.Debug.WriteLine(e);
                        glyphs = new List<TextGlyph>();
                    }

                    pageGlyphs[pageIndex] = glyphs;
                }
            }

            var text = new StringBuilder();
            var owners = new List<TextGlyph?>();
            TextGlyph? previous = null;
            foreach (var glyph in glyphs)
            {
                if (previous != null)
                {
                    double size = Math.Max(1, Math.Max(glyph.Size, previous.Size));
                    bool sameLine = Math.Abs(glyph.BaseY - previous.BaseY) < size * 0.5;
                    if (!sameLine)
                    {
                        text.Append('\n');
                        owners.Add(null);
                    }
                    else if (glyph.StartX - previous.EndX > size * 0.15 && !string.IsNullOrWhiteSpace(glyph.Value) && !string.IsNullOrWhiteSpace(previous.Value))
                    {
                        text.Append(' ');
                        owners.Add(null);
                    }
                }

                foreach (var c in glyph.Value)
                {
                    text.Append(char.IsWhiteSpace(c) ? ' ' : c);
                    owners.Add(glyph);
                }

                previous = glyph;
            }

            var comparison = textSearchOption.HasFlag(TextSearchOptions.IsMatchCase) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var content = text.ToString();
            int index = content.IndexOf(searchText, comparison);
            while (index >= 0)
            {
                double x1 = double.MaxValue, y1 = double.MaxValue, x2 = double.MinValue, y2 = double.MinValue;
                for (int i = index; i < index + searchText.Length; i++)
                {
                    if (owners[i] is not TextGlyph glyph)
                        continue;
                    x1 = Math.Min(x1, glyph.Left);
                    x2 = Math.Max(x2, glyph.Right);
                    y1 = Math.Min(y1, glyph.Bottom);
                    y2 = Math.Max(y2, glyph.Top);
                }

                if (x2 > x1)
                    matchRect.Add(new RectangleF((float)x1, (float)(page.Size.Height - y2), (float)(x2 - x1), (float)(y2 - y1)));
                index = content.IndexOf(searchText, index + searchText.Length, comparison);
            }

            return matchRect.Count > 0;
        }
    }

    /// <summary>
    /// A letter read by PdfPig, in the unrotated page space (points from the lower-left corner of the page).
    /// </summary>
    internal sealed class TextGlyph
    {
        internal TextGlyph(Letter letter, int rotation, SizeF page)
        {
            Value = letter.Value.Normalize(NormalizationForm.FormKC);
            (double X, double Y) Unrotate(double x, double y) => (((rotation % 360) + 360) % 360) switch
            {
                90 => (page.Width - y, x),
                180 => (page.Width - x, page.Height - y),
                270 => (y, page.Height - x),
                _ => (x, y),
            };
            var start = Unrotate(letter.StartBaseLine.X, letter.StartBaseLine.Y);
            var end = Unrotate(letter.EndBaseLine.X, letter.EndBaseLine.Y);
            var g = letter.GlyphRectangle;
            var corners = new[] { Unrotate(g.BottomLeft.X, g.BottomLeft.Y), Unrotate(g.BottomRight.X, g.BottomRight.Y), Unrotate(g.TopLeft.X, g.TopLeft.Y), Unrotate(g.TopRight.X, g.TopRight.Y) };
            Size = letter.PointSize > 0 ? letter.PointSize : corners.Max(c => c.Y) - corners.Min(c => c.Y);
            StartX = start.X;
            EndX = end.X;
            BaseY = start.Y;
            Left = Math.Min(Math.Min(start.X, end.X), corners.Min(c => c.X));
            Right = Math.Max(Math.Max(start.X, end.X), corners.Max(c => c.X));
            Bottom = Math.Min(start.Y - (Size * 0.22), corners.Min(c => c.Y));
            Top = Math.Max(start.Y + (Size * 0.78), corners.Max(c => c.Y));
        }

        internal string Value { get; }

        internal double Size { get; }

        internal double StartX { get; }

        internal double EndX { get; }

        internal double BaseY { get; }

        internal double Left { get; }

        internal double Right { get; }

        internal double Bottom { get; }

        internal double Top { get; }
    }
}
