using Microsoft.Maui.StandIn;
using Syncfusion.Pdf.Parsing;
using Xunit;

namespace Syncfusion.Maui.PdfViewer.Tests
{
    public class TextTests
    {
        /// <summary>The views shown in an element.</summary>
        static IEnumerable<Element> Children(Element element)
        {
            // Layouts enumerate their child views, and only those that are also Elements are kept.
            if (element is IEnumerable<IView> views)
                return views.OfType<Element>();
            // ContentView, Border and ScrollView each yield their single Content. Any other
            // element, including other single-content containers, counts as a leaf, so views
            // inside one are not found.
            View? content = element switch { ContentView c => c.Content, Border b => b.Content, ScrollView s => s.Content, _ => null };
            return content == null ? Enumerable.Empty<Element>() : new Element[] { content };
        }

        /// <summary>
        /// Walks depth-first in preorder, each child before its own descendants. The walk is lazy,
        /// so each enumeration re-reads the current tree, which lets WaitFor predicates see views
        /// added later.
        /// </summary>
        static IEnumerable<Element> Descendants(Element element) => Children(element).SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>Delivers input to the viewer at a point of a page, given in PDF points from the page's top-left corner.</summary>
        static void Deliver(SfPdfViewer viewer, HostInputKind kind, double x, double y, int page = 1)
        {
            // Client points are relative to the pages' scroll view on screen (in the single page layout, the current page's).
            var scrollView = Descendants(viewer).OfType<Syncfusion.Maui.Core.Internals.SfInteractiveScrollView>().First(s => ToViewer(viewer, s, Point.Zero).X == 0);
            // The client point is relative to the chosen scroll view, so ToViewer adds the offsets
            // of that scroll view and its ancestors. For example, if the scroll view sat at Y = 56
            // under a toolbar, client point (100, 200) would become (100, 256).
            var point = ToViewer(viewer, scrollView, viewer.ConvertPagePointToClientPoint(new Point(x, y), page));
            // A fixed PointerId lets the Pressed, Moved and Released inputs of one drag be read as
            // the same pointer.
            Host.Deliver(viewer, new HostInput { Kind = kind, Position = point, PointerId = 1 });
            // The pump after every input lets the gesture's handling and redraw finish before the
            // next input or assert, which the drag sequences depend on.
            Host.Pump(TimeSpan.FromMilliseconds(300));
        }

        /// <summary>Maps a point of an element inside the viewer to the viewer, through the bounds and translations on the way.</summary>
        static Point ToViewer(SfPdfViewer viewer, VisualElement element, Point point)
        {
            // Adds each element's position in its parent plus its translation, climbing until the
            // viewer is reached. Scale and rotation are not taken into account. If the element is
            // outside the viewer, the loop runs up to the first parent that is not a
            // VisualElement, and the result is relative to that.
            for (var e = element; e != viewer && e != null; e = e.Parent as VisualElement)
                point = new Point(point.X + e.X + e.TranslationX, point.Y + e.Y + e.TranslationY);
            return point;
        }

        /// <summary>Presses the item of the text selection context menu with the given text.</summary>
        static void PressMenuItem(SfPdfViewer viewer, string text)
        {
            // First throws when no menu is in the tree, which fails the test at this point.
            var menu = Descendants(viewer).First(e => e.GetType().Name == "TextSelectionContextMenu");
            var item = Descendants(menu).OfType<Label>().First(l => l.Text == text);
            // The centre is given in the item's own coordinates because the input is delivered to
            // the item itself.
            var centre = new Point(item.Width / 2, item.Height / 2);
            Host.Deliver(item, new HostInput { Kind = HostInputKind.Pressed, Position = centre });
            Host.Deliver(item, new HostInput { Kind = HostInputKind.Released, Position = centre });
            Host.Pump(TimeSpan.FromMilliseconds(300));
        }

        /// <summary>Whether a label with the given text is in the viewer and shown.</summary>
        static bool Shown(SfPdfViewer viewer, string text) => Descendants(viewer).OfType<Label>().Any(l =>
        {
            // Any hidden ancestor below the viewer makes the label count as not shown. Opacity and
            // size are not checked.
            for (Element? e = l; e != null && e != viewer; e = e.Parent)
            {
                if (e is VisualElement { IsVisible: false })
                    return false;
            }
            return l.Text == text;
        });

        /// <summary>Loads a PDF into a new viewer that has text selection on.</summary>
        static SfPdfViewer LoadSelectable(byte[] pdf)
        {
            var viewer = TestHost.AttachViewer();
            // Selection has to be on before loading.
            // LongPressSelectsNothingOffTheTextOrWhenSelectionIsOff turns it off afterwards on
            // purpose.
            viewer.EnableTextSelection = true;
            bool loaded = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;
            viewer.LoadDocument(new MemoryStream(pdf));
            Assert.True(Host.WaitFor(() => loaded, TestHost.Timeout));
            // Also waits for a page content view, so the scroll view and page positions that
            // Deliver converts through exist before any input.
            Assert.True(Host.WaitFor(() => Descendants(viewer).Any(e => e.GetType().Name == "PdfPageContentView"), TestHost.Timeout), "no page was shown");
            Host.Pump(TimeSpan.FromMilliseconds(300));
            return viewer;
        }

        /// <summary>Searches through the public API and waits for the result.</summary>
        static TextSearchResult Search(SfPdfViewer viewer, string text, TextSearchOptions options = TextSearchOptions.None)
        {
            var task = viewer.SearchTextAsync(text, options);
            // The task is not awaited. WaitFor keeps the host loop running until the task is done,
            // so work the search posts back to the dispatcher can run.
            Assert.True(Host.WaitFor(() => task.IsCompleted, TestHost.Timeout), "the search did not end");
            Host.Pump(TimeSpan.FromMilliseconds(300));
            // Result does not block once the task is done. It is null when there is no document or
            // the search was cancelled, as ACancelledSearchOrOneWithoutADocumentFindsNothing
            // checks.
            return task.Result;
        }

        [Fact]
        public void SearchingFindsEveryMatchAndStepsThroughThem()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            int progress = 0;
            viewer.TextSearchProgress += (s, e) => progress++;

            // With no options the match ignores case, so "page" finds the "Page" at the start of
            // each page's line: 3 matches on 3 pages.
            var result = Search(viewer, "page");

            Assert.Equal(3, result.TotalMatchesCount);
            Assert.Equal(0, result.CurrentMatchIndex);
            // Progress is expected once per page searched.
            Assert.Equal(3, progress);
            // Two steps from index 0 reach index 2, the match on page 3, and the viewer scrolls
            // there.
            result.GoToNextMatch();
            result.GoToNextMatch();
            Host.Pump(TimeSpan.FromMilliseconds(500));
            Assert.Equal(2, result.CurrentMatchIndex);
            Assert.Equal(3, viewer.PageNumber);
            // Stepping past the last match wraps to index 0 and scrolls back to page 1.
            result.GoToNextMatch();
            Host.Pump(TimeSpan.FromMilliseconds(500));
            Assert.Equal(0, result.CurrentMatchIndex);
            Assert.Equal(1, viewer.PageNumber);
            // Stepping back from index 0 wraps to the last match. The index is checked without
            // pumping.
            result.GoToPreviousMatch();
            Assert.Equal(2, result.CurrentMatchIndex);
        }

        [Fact]
        public async Task LongPressSelectsAWordThatCopyPutsOnTheClipboard()
        {
            var viewer = LoadSelectable(TestHost.Pdf(3));
            TextSelectionChangedEventArgs? selection = null;
            viewer.TextSelectionChanged += (s, e) => selection = e;
            viewer.GoToPage(2);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, TestHost.Timeout));
            Host.Pump(TimeSpan.FromMilliseconds(300));

            // On the default 842 pt tall page the line's baseline is 842 − 700 = 142 from the top,
            // so y = 138 lies in the glyphs. In 14 pt Helvetica, "Page " is 2613/1000 × 14 ≈ 36.6
            // wide, so "2" runs from about 108.6 to 116.4, which the ranges below accept.
            Deliver(viewer, HostInputKind.LongPress, 112, 138, 2);

            Assert.NotNull(selection);
            var line = Assert.Single(selection!.SelectedTextLineBounds);
            Assert.InRange(line.X, 107, 110);
            Assert.InRange(line.X + line.Width, 115, 118);
            Assert.InRange(line.Y, 125, 135);
            // The clipboard is cleared first, so a value left by an earlier test cannot pass the
            // assert.
            await Clipboard.SetTextAsync(null);
            PressMenuItem(viewer, "Copy");
            Assert.Equal("2", await Clipboard.GetTextAsync());
        }

        [Fact]
        public async Task InSinglePageLayoutTheShownPageIsTappedAndSelected()
        {
            var viewer = LoadSelectable(TestHost.Pdf(3));
            viewer.PageLayoutMode = PageLayoutMode.Single;
            GestureEventArgs? tapped = null;
            viewer.Tapped += (s, e) => tapped = e;
            void Show(int page)
            {
                viewer.GoToPage(page);
                Assert.True(Host.WaitFor(() => viewer.PageNumber == page, TestHost.Timeout));
                // Waits until all three page content views have a height, so the shown page is
                // laid out before input is delivered.
                Assert.True(Host.WaitFor(() => Descendants(viewer).OfType<View>().Count(e => e.GetType().Name == "PdfPageContentView" && e.Height > 0) == 3, TestHost.Timeout));
                Host.Pump(TimeSpan.FromMilliseconds(300));
            }

            foreach (int page in new[] { 1, 2, 3 })
            {
                Show(page);
                // (300, 500) lies below the text line, in a blank area of the page.
                Deliver(viewer, HostInputKind.Tap, 300, 500, page);
                Assert.Equal(page, tapped?.PageNumber);
                // Converting a page point to a client point and back must return the same page
                // point on each shown page.
                var back = viewer.ConvertClientPointToPagePoint(viewer.ConvertPagePointToClientPoint(new Point(300, 500), page), page);
                Assert.Equal((300, 500), (Math.Round(back.X), Math.Round(back.Y)));
                // The tap's reported position matches the delivered page point only if Deliver
                // picked the scroll view of the page actually shown.
                Assert.Equal((300, 500), (Math.Round(tapped!.PagePosition.X), Math.Round(tapped.PagePosition.Y)));
            }

            // A word is selected on each page in turn, the previous page's word still selected when the next page is shown.
            TextSelectionChangedEventArgs? selection = null;
            viewer.TextSelectionChanged += (s, e) => selection = e;
            foreach (int page in new[] { 1, 2, 3 })
            {
                Show(page);
                // Reset for each page, so the assert proves that this page's long press raised its
                // own event.
                selection = null;
                Deliver(viewer, HostInputKind.LongPress, 112, 138, page);
                Assert.NotNull(selection);
                Assert.InRange(Assert.Single(selection!.SelectedTextLineBounds).X, 107, 110);
            }

            await Clipboard.SetTextAsync(null);
            PressMenuItem(viewer, "Copy");
            // Copy gives only the word of the last long press, "3", although the earlier pages'
            // words stayed selected.
            Assert.Equal("3", await Clipboard.GetTextAsync());
        }

        [Fact]
        public void HighlightFromTheContextMenuMarksTheSelectedWordAndIsSaved()
        {
            var viewer = LoadSelectable(TestHost.Pdf(1));
            Annotation? added = null;
            viewer.AnnotationAdded += (s, e) => added = e.Annotation;
            Deliver(viewer, HostInputKind.LongPress, 112, 138);

            PressMenuItem(viewer, "Highlight");

            var highlight = Assert.IsType<HighlightAnnotation>(added);
            Assert.Equal(1, highlight.PageNumber);
            // The word "1" starts near 108.6 and is about 7.8 wide in 14 pt Helvetica, hence these
            // ranges.
            Assert.InRange(highlight.BoundingBox.X, 108, 112);
            Assert.InRange(highlight.BoundingBox.Width, 5, 9);
            var saved = new MemoryStream();
            viewer.SaveDocument(saved);
            saved.Position = 0;
            var document = PdfSharp.Pdf.IO.PdfReader.Open(saved, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            // The first entry of page 1's /Annots array is an indirect reference, resolved here to
            // the annotation dictionary.
            var annotation = (PdfSharp.Pdf.PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)document.Pages[0].Elements.GetArray("/Annots")!.Elements[0]).Value;
            Assert.Equal("/Highlight", annotation.Elements.GetName("/Subtype"));
            // QuadPoints holds 8 numbers per quadrilateral (four x, y corners), so 8 means the
            // highlight covers one line.
            Assert.Equal(8, annotation.Elements.GetArray("/QuadPoints")!.Elements.Count);
        }

        [Fact]
        public void DraggingOverTextInHighlightModeHighlightsTheDraggedText()
        {
            var viewer = LoadSelectable(TestHost.Pdf(1));
            viewer.AnnotationMode = AnnotationMode.Highlight;
            Annotation? added = null;
            viewer.AnnotationAdded += (s, e) => added = e.Annotation;
            TextSelectionChangedEventArgs? selection = null;
            viewer.TextSelectionChanged += (s, e) => selection = e;

            // The press lands just right of where the text starts (x = 72). The small move to 75
            // begins the drag before it sweeps across the line.
            Deliver(viewer, HostInputKind.Pressed, 74, 138);
            Deliver(viewer, HostInputKind.Moved, 75, 138);
            Deliver(viewer, HostInputKind.Moved, 140, 138);
            Deliver(viewer, HostInputKind.Moved, 203, 138);
            Deliver(viewer, HostInputKind.Released, 203, 138);

            Assert.True(selection!.Handled);
            var line = Assert.Single(selection.SelectedTextLineBounds);
            // The whole line "Page 1 of the sample" is 9450/1000 × 14 ≈ 132.3 wide, so it ends
            // near 72 + 132.3 = 204.3. This fits both the line's right edge here and the
            // highlight's width checked below.
            Assert.InRange(line.X + line.Width, 200, 208);
            var highlight = Assert.IsType<HighlightAnnotation>(added);
            Assert.InRange(highlight.BoundingBox.X, 71, 73);
            Assert.InRange(highlight.BoundingBox.Width, 128, 136);
        }

        [Fact]
        public void MatchCaseAndANewSearchChangeTheMatches()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));

            // With IsMatchCase set, "PAGE" finds nothing, while "Page" finds one match per page.
            Assert.Equal(0, Search(viewer, "PAGE", TextSearchOptions.IsMatchCase).TotalMatchesCount);
            Assert.Equal(3, Search(viewer, "Page", TextSearchOptions.IsMatchCase).TotalMatchesCount);
            // A new search replaces the old matches. "3 of the" occurs only on page 3, so the
            // viewer moves to that page.
            var result = Search(viewer, "3 of the");
            Assert.Equal(1, result.TotalMatchesCount);
            Assert.Equal(3, viewer.PageNumber);
        }

        [Fact]
        public async Task ACancelledSearchOrOneWithoutADocumentFindsNothing()
        {
            var viewer = TestHost.AttachViewer();
            // Without a loaded document the search result is null.
            Assert.Null(Search(viewer, "page"));

            viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            int progress = 0;
            viewer.TextSearchProgress += (s, e) => progress++;
            // The token is cancelled before the search starts: the result is null and no page is
            // reported as searched.
            var cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            var task = viewer.SearchTextAsync("page", TextSearchOptions.None, cancelled);
            Assert.True(Host.WaitFor(() => task.IsCompleted, TestHost.Timeout));
            Assert.Null(await task);
            Assert.Equal(0, progress);
        }

        [Fact]
        public void TheSearchCommandSearchesTheGivenText()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            TextSearchProgressEventArgs? last = null;
            viewer.TextSearchProgress += (s, e) => last = e;

            // The command's parameter is the search text. "sample" appears once on each of the 2
            // pages.
            viewer.SearchTextCommand.Execute("sample");

            Assert.True(Host.WaitFor(() => last?.TotalPagesSearched == 2, TestHost.Timeout));
            Assert.Equal(2, last!.SearchResult.TotalMatchesCount);
        }

        [Fact]
        public void LongPressSelectsNothingOffTheTextOrWhenSelectionIsOff()
        {
            var viewer = LoadSelectable(TestHost.Pdf(1));
            bool changed = false;
            viewer.TextSelectionChanged += (s, e) => changed = true;
            // A long press on a blank area selects nothing.
            Deliver(viewer, HostInputKind.LongPress, 300, 500);
            Assert.False(changed);

            viewer.EnableTextSelection = false;
            // (85, 138) lies inside "Page", which spans about 72 to 104.7, so only the
            // switched-off setting keeps it from being selected.
            Deliver(viewer, HostInputKind.LongPress, 85, 138);
            Assert.False(changed);
            Assert.DoesNotContain(Descendants(viewer).OfType<Label>(), l => l.Text == "Copy");
        }

        [Fact]
        public void TappingThePageClearsTheSelectionAndItsMenu()
        {
            var viewer = LoadSelectable(TestHost.Pdf(1));
            Deliver(viewer, HostInputKind.LongPress, 85, 138);
            Assert.Contains(Descendants(viewer).OfType<Label>(), l => l.Text == "Copy");

            // A tap away from the text removes the selection's menu.
            Deliver(viewer, HostInputKind.Tap, 300, 500);

            Assert.DoesNotContain(Descendants(viewer).OfType<Label>(), l => l.Text == "Copy");
        }

        [Fact]
        public async Task OnATurnedPageLongPressSelectsTheWordShownUnderIt()
        {
            // Rotate 90 turns the page clockwise when shown, so a page point (x, y) from the top
            // left appears at (842 − y, x). The word "Page" at (85, 138) is therefore pressed at
            // (704, 85).
            var viewer = LoadSelectable(TestHost.Pdf(1, build: d => d.Pages[0].Rotate = 90));
            TextSelectionChangedEventArgs? selection = null;
            viewer.TextSelectionChanged += (s, e) => selection = e;

            Deliver(viewer, HostInputKind.LongPress, 704, 85);

            var line = Assert.Single(selection!.SelectedTextLineBounds);
            // The line bounds are given in the unturned page's coordinates: the word starts at 72
            // and is about 32.7 wide.
            Assert.InRange(line.X, 71, 73);
            Assert.InRange(line.Width, 30, 35);
            await Clipboard.SetTextAsync(null);
            PressMenuItem(viewer, "Copy");
            Assert.Equal("Page", await Clipboard.GetTextAsync());
        }

        [Fact]
        public void MatchesAreHighlightedOnThePageUntilTheSearchIsCleared()
        {
            var viewer = LoadSelectable(TestHost.Pdf(1));
            var settings = viewer.TextSearchSettings;
            int Highlights(Color color) => Descendants(viewer).OfType<Microsoft.Maui.Controls.Shapes.Rectangle>().Count(r => r.BackgroundColor == color);

            var result = Search(viewer, "a");

            // "a" occurs once in "Page" and once in "sample". One rectangle takes the
            // current-match color and the other the color for other matches.
            Assert.Equal(2, result.TotalMatchesCount);
            Assert.Equal(1, Highlights(settings.CurrentMatchHighlightColor));
            Assert.Equal(1, Highlights(settings.OtherMatchesHighlightColor));
            result.Clear();
            Host.Pump(TimeSpan.FromMilliseconds(300));
            Assert.Equal(0, Highlights(settings.CurrentMatchHighlightColor) + Highlights(settings.OtherMatchesHighlightColor));
        }

        [Fact]
        public void ADragOverTwoLinesMarksEachLine()
        {
            var viewer = LoadSelectable(TestHost.Pdf(1, build: d =>
            {
                var content = new PdfSharp.Pdf.PdfDictionary(d);
                // Replaces the page's content stream. The second Td moves the baseline 20 pt down,
                // to 162 from the top. The /F1 font resource set by TestHost.Pdf still applies.
                content.CreateStream(System.Text.Encoding.ASCII.GetBytes("BT /F1 14 Tf 72 700 Td (First line here) Tj 0 -20 Td (Second line here) Tj ET"));
                d.Internals.AddObject(content);
                d.Pages[0].Elements["/Contents"] = content.Reference;
            }));
            viewer.AnnotationMode = AnnotationMode.Underline;
            TextSelectionChangedEventArgs? selection = null;
            viewer.TextSelectionChanged += (s, e) => selection = e;

            Deliver(viewer, HostInputKind.Pressed, 74, 138);
            Deliver(viewer, HostInputKind.Moved, 75, 138);
            // The drag ends on the second line, so the selection covers the end of the first line
            // and the start of the second.
            Deliver(viewer, HostInputKind.Moved, 110, 158);
            Deliver(viewer, HostInputKind.Released, 110, 158);

            Assert.Equal(2, selection!.SelectedTextLineBounds.Count);
            // The second line's bounds must lie lower than the first's by more than 15, in line
            // with the 20 pt gap between baselines.
            Assert.True(selection.SelectedTextLineBounds[1].Y > selection.SelectedTextLineBounds[0].Y + 15);
            var saved = new MemoryStream();
            viewer.SaveDocument(saved);
            saved.Position = 0;
            var document = PdfSharp.Pdf.IO.PdfReader.Open(saved, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            var annotation = (PdfSharp.Pdf.PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)document.Pages[0].Elements.GetArray("/Annots")!.Elements[0]).Value;
            Assert.Equal("/Underline", annotation.Elements.GetName("/Subtype"));
            // 16 numbers are two quadrilaterals, one per selected line.
            Assert.Equal(16, annotation.Elements.GetArray("/QuadPoints")!.Elements.Count);
        }

        [Fact]
        public void StrikeoutFromTheMoreMenuStrikesTheWordAndFoldsTheMenu()
        {
            var viewer = LoadSelectable(TestHost.Pdf(1));
            Annotation? added = null;
            viewer.AnnotationAdded += (s, e) => added = e.Annotation;
            Deliver(viewer, HostInputKind.LongPress, 85, 138);
            // Strikeout is not among the menu's first items.
            Assert.False(Shown(viewer, "Strikeout"));

            PressMenuItem(viewer, "\uE759");
            Assert.True(Shown(viewer, "Strikeout"));
            PressMenuItem(viewer, "Strikeout");

            Assert.IsType<StrikeOutAnnotation>(added);
            // Choosing Strikeout both adds the annotation and folds the menu back.
            Assert.False(Shown(viewer, "Strikeout"));
        }
    }
}
