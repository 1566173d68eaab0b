using System.Collections.Concurrent;
using System.Text;
using Microsoft.Maui.Graphics;
using PigDocument = UglyToad.PdfPig.PdfDocument;
using PigOptions = UglyToad.PdfPig.ParsingOptions;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Extracts the text of each page with the bounds of its glyphs, and keeps the text selection that the page views drive.
    /// </summary>
    internal class TextInfoManager
    {
        #region Fields

        /// <summary>
        /// One lock guards the PdfPig document, its open/failed state and the stored page texts, so
        /// only one thread reads the shared document at a time.
        /// </summary>
        private readonly object documentLock = new object();
        private readonly ConcurrentDictionary<int, PageText> pageTexts = new ConcurrentDictionary<int, PageText>();
        private readonly ConcurrentDictionary<int, CancellationTokenSource> extractions = new ConcurrentDictionary<int, CancellationTokenSource>();
        private PdfDocumentManager? documentManager;
        private PigDocument? textDocument;
        private bool textDocumentFailed;
        /// <summary>
        /// Selection indexes point into PageText.Chars of the selected page; -1 means no selection.
        /// Start may pass end while dragging, so readers take min and max.
        /// </summary>
        private int startIndex = -1;
        private int endIndex = -1;
        /// <summary>
        /// The anchor is the first selected word or character. SwapSelectionInfo puts the fixed end
        /// back to it before the other end is dragged.
        /// </summary>
        private int anchorStart = -1;
        private int anchorEnd = -1;
        private bool selectionChangedSinceInform;
        private bool enableTextSelection = true;

        #endregion

        #region Events

        /// <summary>Occurs when the selected range changes, so the page redraws its highlights.</summary>
        internal event EventHandler? SelectionInfoChanged;

        /// <summary>Occurs when a selection is completed (word selected or the pointer released).</summary>
        internal event EventHandler? SelectionChanged;

        /// <summary>Occurs when a word has been selected by a long press.</summary>
        internal event EventHandler? WordSelected;

        /// <summary>Occurs before the selection is cleared, while the selected page is still known.</summary>
        internal event EventHandler? SelectionClearRequested;

        /// <summary>Occurs when a text markup over the selected text is requested from the context menu.</summary>
        internal event EventHandler<TextMarkupRequestedEventArgs>? TextMarkupRequested;

        #endregion

        #region Properties

        /// <summary>Gets or sets the selection settings (highlight color).</summary>
        internal TextSelectionSettings? Settings { get; set; }

        /// <summary>Gets or sets a value indicating whether text can be selected.</summary>
        internal bool EnableTextSelection
        {
            get => enableTextSelection;
            set
            {
                // Turning selection off also drops any current selection, so no highlight stays on
                // screen.
                enableTextSelection = value;
                if (!value)
                    ClearSelectionInfo();
            }
        }

        /// <summary>Gets the one-based page number of the selection; 0 when nothing is selected.</summary>
        internal int CurrentSelectionPageNumber { get; private set; }

        /// <summary>Gets the selected text.</summary>
        internal string SelectedText { get; private set; } = string.Empty;

        /// <summary>Gets the bounds of each selected line, in the page's unzoomed client coordinates.</summary>
        internal List<Rect> SelectedTextLineBoundsInPixels { get; private set; } = new List<Rect>();

        /// <summary>Gets or sets the bounds where the current selection started.</summary>
        internal Rect? StartCharacterBounds { get; set; }

        /// <summary>Gets or sets a value indicating whether the selection is adjusted with the selection bubbles.</summary>
        internal bool IsSelectionBubbleBased { get; set; }

        /// <summary>Gets the flow direction of the viewer.</summary>
        internal FlowDirection Direction { get; private set; } = FlowDirection.LeftToRight;

        #endregion

        #region Internal methods

        /// <summary>Assigns the document manager whose loaded document the text is read from.</summary>
        internal void AssignDocumentManager(PdfDocumentManager? manager)
        {
            documentManager = manager;
            if (manager != null)
                manager.TextInfoManager = this;
        }

        /// <summary>Updates the flow direction.</summary>
        internal void UpdateDirection(FlowDirection direction) => Direction = direction;

        /// <summary>Starts extracting the text of the given page in the background.</summary>
        /// <param name="pageNumber">The one-based page number.</param>
        internal Task StoreTextAsync(int pageNumber)
        {
            // No work is done when the page is already stored, already being extracted, or the
            // text document cannot be opened.
            if (pageTexts.ContainsKey(pageNumber) || extractions.ContainsKey(pageNumber) || !EnsureTextDocument())
                return Task.CompletedTask;
            var source = new CancellationTokenSource();
            // TryAdd settles a race between two callers for the same page, so only one of them
            // extracts it.
            if (!extractions.TryAdd(pageNumber, source))
                return Task.CompletedTask;
            var token = source.Token;
            return Task.Run(() =>
            {
                try
                {
                    var text = ExtractPage(pageNumber, token);
                    // Storing under the lock and checking for cancellation here means
                    // ClearTextInfo, which cancels first and then clears under the same lock,
                    // never gets a page from the closed document afterwards.
                    lock (documentLock)
                    {
                        if (text != null && !token.IsCancellationRequested)
                            pageTexts.TryAdd(pageNumber, text);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    extractions.TryRemove(pageNumber, out _);
                }
            });
        }

        /// <summary>Cancels the running text extraction of the given page.</summary>
        internal void CancelExtractTextProcess(int pageNumber)
        {
            if (extractions.TryRemove(pageNumber, out var source))
                source.Cancel();
        }

        /// <summary>Makes sure the text of the pressed page is ready before a selection starts on it.</summary>
        internal void AsssignPageColumnsInfo(Point position, int pageNumber)
        {
            GetPageText(pageNumber);
        }

        /// <summary>Selects the word at the given point.</summary>
        internal void SelectWord(int pageNumber, Point point)
        {
            var text = GetPageText(pageNumber);
            if (text == null)
                return;
            var rects = text.GetClientRects(this, pageNumber);
            int index = text.HitTest(rects, point, false);
            if (index < 0)
                return;
            int first = index, last = index;
            // Walks out from the hit glyph while it stays on the same line and no gap marks a
            // space, so "a bc" hit on c gives "bc".
            while (first > 0 && text.Chars[first - 1].Line == text.Chars[index].Line && !text.Chars[first].SpaceBefore)
                first--;
            while (last < text.Chars.Count - 1 && text.Chars[last + 1].Line == text.Chars[index].Line && !text.Chars[last + 1].SpaceBefore)
                last++;
            ClearSelectionInfo();
            CurrentSelectionPageNumber = pageNumber;
            startIndex = anchorStart = first;
            endIndex = anchorEnd = last;
            UpdateSelection(text, rects);
            WordSelected?.Invoke(this, EventArgs.Empty);
            InformSelectionChanged();
        }

        /// <summary>Moves the start, the end or both ends of the selection to the character at the given point.</summary>
        internal void SelectText(int pageNumber, Point point, SelectionEnd selectionEnd)
        {
            // Moving one end applies only on the page that already holds the selection. Both ends
            // (a new press) may start on any page.
            if (selectionEnd != SelectionEnd.Both && CurrentSelectionPageNumber != pageNumber)
                return;
            var text = GetPageText(pageNumber);
            if (text == null)
                return;
            var rects = text.GetClientRects(this, pageNumber);
            // While a handle is dragged, the nearest glyph is taken so the end snaps to the text.
            // A fresh press must land on or near a glyph.
            int index = text.HitTest(rects, point, selectionEnd != SelectionEnd.Both);
            if (index < 0)
                return;
            if (selectionEnd == SelectionEnd.Both)
            {
                // A new selection on another page clears the old one first, so
                // SelectionClearRequested still sees the old page.
                if (CurrentSelectionPageNumber != pageNumber)
                    ClearSelectionInfo();
                CurrentSelectionPageNumber = pageNumber;
                startIndex = endIndex = anchorStart = anchorEnd = index;
            }
            else if (selectionEnd == SelectionEnd.Start)
                startIndex = index;
            else
                endIndex = index;
            UpdateSelection(text, rects);
        }

        /// <summary>Fixes the other end of the selection at the anchor before the given end is dragged.</summary>
        internal void SwapSelectionInfo(SelectionEnd selectionEnd)
        {
            // Does nothing without a selection, so the indexes stay -1.
            if (CurrentSelectionPageNumber == 0 || anchorStart < 0)
                return;
            if (selectionEnd == SelectionEnd.End)
                startIndex = anchorStart;
            else if (selectionEnd == SelectionEnd.Start)
                endIndex = anchorEnd;
        }

        /// <summary>Raises <see cref="SelectionChanged"/> when the selection changed since the last notice.</summary>
        internal void InformSelectionChanged()
        {
            // Raises the event at most once per change. UpdateSelection sets the flag, and
            // clearing resets it without raising.
            if (CurrentSelectionPageNumber != 0 && selectionChangedSinceInform)
            {
                selectionChangedSinceInform = false;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Gets the bounds that enclose all selected lines.</summary>
        internal Rect GetBoundingBox()
        {
            // An empty selection gives Rect.Zero, not a zero box at the first line.
            if (SelectedTextLineBoundsInPixels.Count == 0)
                return Rect.Zero;
            Rect box = SelectedTextLineBoundsInPixels[0];
            foreach (var line in SelectedTextLineBoundsInPixels)
                box = box.Union(line);
            return box;
        }

        /// <summary>Requests a text markup annotation over the selected text.</summary>
        /// <param name="markupType">The localized name of the markup chosen in the context menu.</param>
        internal void RequestTextMarkup(string markupType)
        {
            if (CurrentSelectionPageNumber != 0)
                TextMarkupRequested?.Invoke(this, new TextMarkupRequestedEventArgs(markupType));
        }

        /// <summary>Clears the selection.</summary>
        internal void ClearSelectionInfo()
        {
            // The event is raised before the reset so that handlers can still read the page being
            // cleared.
            if (CurrentSelectionPageNumber != 0)
                SelectionClearRequested?.Invoke(this, EventArgs.Empty);
            CurrentSelectionPageNumber = 0;
            startIndex = endIndex = anchorStart = anchorEnd = -1;
            SelectedText = string.Empty;
            // A new list is assigned instead of clearing the old one, so a list read earlier keeps
            // its lines.
            SelectedTextLineBoundsInPixels = new List<Rect>();
            StartCharacterBounds = null;
            selectionChangedSinceInform = false;
        }

        /// <summary>Forgets the text of the closed document.</summary>
        internal void ClearTextInfo()
        {
            // Cancels before taking the lock. A running extraction then sees the cancellation when
            // it stores under the lock and drops its result.
            foreach (var source in extractions.Values)
                source.Cancel();
            extractions.Clear();
            ClearSelectionInfo();
            lock (documentLock)
            {
                pageTexts.Clear();
                textDocument?.Dispose();
                textDocument = null;
                // Resetting the failure flag lets the next document try to open again.
                textDocumentFailed = false;
            }
        }

        /// <summary>Releases the text and the document manager.</summary>
        internal void Unload()
        {
            ClearTextInfo();
            // Detaches only if the manager still points to this instance, so a link set by another
            // TextInfoManager is kept.
            if (documentManager != null && documentManager.TextInfoManager == this)
                documentManager.TextInfoManager = null!;
            documentManager = null;
        }

        /// <summary>Converts a rectangle in PDF page coordinates (top-left origin) into client page coordinates.</summary>
        internal Rect ToClientRect(RectF pdfRect, int pageNumber)
        {
            var manager = documentManager;
            if (manager == null)
                return new Rect(pdfRect.X, pdfRect.Y, pdfRect.Width, pdfRect.Height);
            // The document manager takes a zero-based page index; page 1 becomes index 0.
            return manager.ConvertPdfPageRectToClientPageRect(new Syncfusion.Drawing.RectangleF(pdfRect.X, pdfRect.Y, pdfRect.Width, pdfRect.Height), pageNumber - 1);
        }

        #endregion

        #region Private methods

        private bool EnsureTextDocument()
        {
            lock (documentLock)
            {
                if (textDocument != null)
                    return true;
                // After one failed open, no new attempt is made until ClearTextInfo resets the
                // flag. Every page request then returns null quickly.
                if (textDocumentFailed || documentManager?.LoadedDocument == null)
                    return false;
                try
                {
                    // The loaded document is saved to memory and opened again with PdfPig. It
                    // therefore holds the current edits at the time of the first text request.
                    using var stream = new MemoryStream();
                    documentManager.LoadedDocument.Save(stream);
                    // Lenient parsing lets PdfPig read files with small structural errors. Any
                    // exception still marks the document as failed.
                    var options = new PigOptions { UseLenientParsing = true };
                    if (!string.IsNullOrEmpty(documentManager.Password))
                        options.Password = documentManager.Password;
                    textDocument = PigDocument.Open(stream.ToArray(), options);
                    return true;
                }
                catch (Exception)
                {
                    textDocumentFailed = true;
                    return false;
                }
            }
        }

        private PageText? GetPageText(int pageNumber)
        {
            if (pageTexts.TryGetValue(pageNumber, out var text))
                return text;
            // A page needed now is extracted on the calling thread. Its background extraction is
            // cancelled so the work is not done twice.
            CancelExtractTextProcess(pageNumber);
            if (!EnsureTextDocument())
                return null;
            text = ExtractPage(pageNumber, CancellationToken.None);
            if (text != null)
                pageTexts[pageNumber] = text;
            return text;
        }

        private PageText? ExtractPage(int pageNumber, CancellationToken token)
        {
            lock (documentLock)
            {
                // Page numbers outside 1 to NumberOfPages, or a missing document, give null
                // instead of an exception.
                if (textDocument == null || pageNumber < 1 || pageNumber > textDocument.NumberOfPages)
                    return null;
                token.ThrowIfCancellationRequested();
                return PageText.FromPage(textDocument.GetPage(pageNumber), token);
            }
        }

        private void UpdateSelection(PageText text, Rect[] rects)
        {
            // Taking min and max keeps the text in reading order when the start handle is dragged
            // past the end.
            int first = Math.Min(startIndex, endIndex), last = Math.Max(startIndex, endIndex);
            var lines = new List<Rect>();
            var builder = new StringBuilder();
            Rect? line = null;
            // The Count bound guards against indexes from older text that was replaced.
            for (int i = first; i <= last && i < text.Chars.Count; i++)
            {
                var glyph = text.Chars[i];
                // A new line ends the current line box and adds a newline. Within a line, a space
                // is added only where the extraction found a gap.
                if (i > first && glyph.Line != text.Chars[i - 1].Line)
                {
                    builder.Append(Environment.NewLine);
                    if (line.HasValue)
                        lines.Add(line.Value);
                    line = null;
                }
                else if (i > first && glyph.SpaceBefore)
                    builder.Append(' ');
                builder.Append(glyph.Text);
                line = line.HasValue ? line.Value.Union(rects[i]) : rects[i];
            }
            if (line.HasValue)
                lines.Add(line.Value);
            SelectedText = builder.ToString();
            SelectedTextLineBoundsInPixels = lines;
            selectionChangedSinceInform = true;
            SelectionInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Page text

        /// <summary>One glyph of a page in reading order: its text, its bounds in PDF page coordinates and its line.</summary>
        private readonly record struct TextGlyph(string Text, RectF Bounds, int Line, bool SpaceBefore);

        /// <summary>The glyphs of a page in reading order.</summary>
        private sealed class PageText
        {
            private Rect[]? clientRects;
            private double clientMultiplier = double.NaN;

            internal List<TextGlyph> Chars { get; } = new List<TextGlyph>();

            internal static PageText FromPage(UglyToad.PdfPig.Content.Page page, CancellationToken token)
            {
                var crop = page.CropBox.Bounds;
                // Normalizes rotation to 0–359, so -90 becomes 270 and 450 becomes 90.
                int rotation = ((page.Rotation.Value % 360) + 360) % 360;

                // PdfPig gives the letters of a turned page as it is shown; turn them back into the page's own space.
                UglyToad.PdfPig.Core.PdfPoint U(UglyToad.PdfPig.Core.PdfPoint p) => rotation switch
                {
                    90 => new UglyToad.PdfPig.Core.PdfPoint(crop.Width - p.Y, p.X),
                    180 => new UglyToad.PdfPig.Core.PdfPoint(crop.Width - p.X, crop.Height - p.Y),
                    270 => new UglyToad.PdfPig.Core.PdfPoint(p.Y, crop.Height - p.X),
                    _ => p,
                };
                var lines = new List<List<UglyToad.PdfPig.Content.Letter>>();
                var baselines = new List<double>();
                foreach (var letter in page.Letters)
                {
                    token.ThrowIfCancellationRequested();
                    // Whitespace letters are skipped. Spaces come back later from the gaps between
                    // glyphs.
                    if (string.IsNullOrWhiteSpace(letter.Value))
                        continue;
                    double baseline = U(letter.StartBaseLine).Y;
                    // Baselines within half the font size, and at least 1 point, count as one
                    // line. For 12 pt text the limit is 6 points, which keeps sub- and
                    // superscripts on their line.
                    double tolerance = Math.Max(1, Size(letter) * 0.5);
                    int lineIndex = baselines.FindIndex(b => Math.Abs(b - baseline) <= tolerance);
                    if (lineIndex < 0)
                    {
                        baselines.Add(baseline);
                        lines.Add(new List<UglyToad.PdfPig.Content.Letter>());
                        lineIndex = lines.Count - 1;
                    }
                    lines[lineIndex].Add(letter);
                }

                var text = new PageText();
                // PDF y grows upward, so sorting by baseline from high to low puts the top line
                // first.
                var order = Enumerable.Range(0, lines.Count).OrderByDescending(i => baselines[i]).ToList();
                for (int n = 0; n < order.Count; n++)
                {
                    var letters = lines[order[n]].OrderBy(l => U(l.StartBaseLine).X).ToList();
                    for (int i = 0; i < letters.Count; i++)
                    {
                        var (left, top, right, bottom) = Box(letters[i], U);
                        // A gap larger than 15% of the font size counts as a space. For 10 pt text
                        // that is more than 1.5 points between one glyph's end and the next
                        // glyph's start.
                        bool space = i > 0 && U(letters[i].StartBaseLine).X - U(letters[i - 1].EndBaseLine).X > Size(letters[i]) * 0.15;
                        // Moves the origin to the crop box's top-left corner with y pointing down.
                        // The minimum of 0.1 keeps zero-width glyphs hit-testable.
                        var bounds = new RectF((float)(left - crop.Left), (float)(crop.Top - top), (float)Math.Max(right - left, 0.1), (float)Math.Max(top - bottom, 0.1));
                        text.Chars.Add(new TextGlyph(letters[i].Value, bounds, n, space));
                    }
                }
                return text;
            }

            /// <summary>Gets the font size of a glyph in points.</summary>
            private static double Size(UglyToad.PdfPig.Content.Letter letter) => letter.PointSize > 0 ? letter.PointSize : letter.BoundingBox.Height;

            /// <summary>
            /// Gets the box of a glyph in PDF user space: for horizontal text, from its start to its end on the baseline and from
            /// the descent to the ascent of its font size, so the boxes of a line join; otherwise its glyph bounds.
            /// </summary>
            private static (double Left, double Top, double Right, double Bottom) Box(UglyToad.PdfPig.Content.Letter letter, Func<UglyToad.PdfPig.Core.PdfPoint, UglyToad.PdfPig.Core.PdfPoint> unrotate)
            {
                double size = Size(letter);
                var start = unrotate(letter.StartBaseLine);
                var end = unrotate(letter.EndBaseLine);
                if (Math.Abs(end.Y - start.Y) < 0.001 && end.X > start.X && size > 0)
                    return (start.X, start.Y + (size * 0.8), end.X, start.Y - (size * 0.25));
                var a = unrotate(letter.BoundingBox.BottomLeft);
                var b = unrotate(letter.BoundingBox.TopRight);
                return (Math.Min(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.X, b.X), Math.Min(a.Y, b.Y));
            }

            /// <summary>Gets the client bounds of the glyphs, converted again when the page size multiplier changed.</summary>
            internal Rect[] GetClientRects(TextInfoManager manager, int pageNumber)
            {
                double multiplier = AnnotationConstants.PageSizeMultiplier;
                // The cache is rebuilt whenever the page size multiplier changes. NaN never equals
                // a number, so the first call always builds it.
                if (clientRects == null || clientMultiplier != multiplier)
                {
                    clientRects = Chars.Select(c => manager.ToClientRect(c.Bounds, pageNumber)).ToArray();
                    clientMultiplier = multiplier;
                }
                return clientRects;
            }

            /// <summary>Finds the glyph at the point; with <paramref name="nearest"/>, the closest glyph of the closest line.</summary>
            internal int HitTest(Rect[] rects, Point point, bool nearest)
            {
                int best = -1;
                double bestDistance = double.MaxValue;
                for (int i = 0; i < rects.Length; i++)
                {
                    var r = rects[i];
                    // A glyph that contains the point wins at once, even when a later glyph would
                    // also contain it.
                    if (r.Contains(point))
                        return i;
                    double dx = point.X < r.Left ? r.Left - point.X : point.X > r.Right ? point.X - r.Right : 0;
                    double dy = point.Y < r.Top ? r.Top - point.Y : point.Y > r.Bottom ? point.Y - r.Bottom : 0;
                    // Vertical distance weighs four times as much as horizontal, so a glyph on the
                    // pressed line is preferred. Being 2 px above costs 8, while being 7 px to the
                    // side costs 7.
                    double distance = dy * 4 + dx;
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        best = i;
                    }
                }
                if (best >= 0 && !nearest)
                {
                    var r = rects[best];
                    // Without nearest, a press is too far away when it is farther from the closest
                    // glyph than that glyph's larger side. This returns -1, so pressing empty
                    // space selects nothing.
                    if (bestDistance > Math.Max(r.Width, r.Height))
                        return -1;
                }
                return best;
            }
        }

        #endregion
    }

    /// <summary>
    /// An option offered for selected text.
    /// </summary>
    internal class TextSelectionOptions
    {
    }
}
