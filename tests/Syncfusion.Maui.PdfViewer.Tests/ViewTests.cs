/*
 * These xunit tests check how SfPdfViewer loads, unloads, lays out, navigates, zooms and scrolls
 * PDF documents. Each test gets a viewer from TestHost, either attached empty or already loaded
 * with a PDF that TestHost.Pdf builds with PdfSharp. It then acts through the viewer's methods,
 * properties, commands or input delivered by Host, and asserts on PageCount, PageNumber, offsets,
 * extents and zoom. Because the viewer changes state through its dispatcher, every check waits
 * with Host.WaitFor, Host.Pump or Settle before it reads state.
 */
using Microsoft.Maui.StandIn;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;

namespace Syncfusion.Maui.PdfViewer.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Upper bound for waits that expect a page change or a failed load to arrive; full loads
        /// wait for TestHost.Timeout instead.
        /// </summary>
        static readonly TimeSpan Short = TimeSpan.FromSeconds(5);

        /// <summary>Runs the dispatcher, timers and animations included, for a while.</summary>
        static void Settle() => Host.WaitFor(() => false, TimeSpan.FromMilliseconds(500));

        /// <summary>
        /// Depth-first search of the view tree for the first view of type T, or null if there is
        /// none.
        /// </summary>
        static T? Find<T>(IView view) where T : class, IView
        {
            // The root is matched before its children, so a T nested inside another T yields the
            // outer one.
            if (view is T found)
                return found;
            // An SfView is itself the enumerable of its children; a ContentView with null content
            // and any other view count as leaves.
            IEnumerable<IView> children = view switch
            {
                Syncfusion.Maui.Core.SfView sfView => sfView,
                Layout layout => layout.Children,
                ContentView contentView when contentView.Content != null => new IView[] { contentView.Content },
                _ => Array.Empty<IView>(),
            };
            // Select is lazy, so FirstOrDefault stops at the first subtree that contains a match.
            return children.Select(Find<T>).FirstOrDefault(child => child != null);
        }

        /// <summary>
        /// Runs load and reports whether DocumentLoaded arrived within TestHost.Timeout; the result
        /// is returned so each caller can assert on it.
        /// </summary>
        static bool WaitLoaded(SfPdfViewer viewer, Action load)
        {
            bool loaded = false;
            // Subscribing before load runs means a load that raises the event synchronously is not
            // missed.
            viewer.DocumentLoaded += (s, e) => loaded = true;
            load();
            bool ok = Host.WaitFor(() => loaded, TestHost.Timeout);
            // Pumps for one more second, even after a timeout, so PageCount and layout have caught
            // up before the caller asserts.
            Host.Pump(TimeSpan.FromSeconds(1));
            return ok;
        }

        [Fact]
        public void LoadingFromBytesShowsTheDocument()
        {
            var viewer = TestHost.AttachViewer();
            Assert.True(WaitLoaded(viewer, () => viewer.LoadDocument(TestHost.Pdf(4))));
            Assert.Equal(4, viewer.PageCount);
        }

        [Fact]
        public void LoadingAsyncFromAStreamShowsTheDocument()
        {
            var viewer = TestHost.AttachViewer();
            // The returned task is discarded; completion is observed only through DocumentLoaded.
            Assert.True(WaitLoaded(viewer, () => _ = viewer.LoadDocumentAsync(new MemoryStream(TestHost.Pdf(2)))));
            Assert.Equal(2, viewer.PageCount);
        }

        [Fact]
        public void LoadingAsyncFromBytesShowsTheDocument()
        {
            var viewer = TestHost.AttachViewer();
            Assert.True(WaitLoaded(viewer, () => _ = viewer.LoadDocumentAsync(TestHost.Pdf(5))));
            Assert.Equal(5, viewer.PageCount);
        }

        [Fact]
        public void SettingDocumentSourceLoadsIt()
        {
            var viewer = TestHost.AttachViewer();
            Assert.True(WaitLoaded(viewer, () => viewer.DocumentSource = new MemoryStream(TestHost.Pdf(3))));
            Assert.Equal(3, viewer.PageCount);
        }

        [Fact]
        public void ADocumentSourceSetBeforeTheViewerIsShownLoadsWhenItIs()
        {
            // The source is set while the viewer has no page, so loading is expected to begin only
            // once it is attached.
            var viewer = new SfPdfViewer { DocumentSource = new MemoryStream(TestHost.Pdf(3)) };
            bool loaded = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;

            // Attaches at 1080 by 1920, which also matches the widths and heights the layout tests
            // below assume.
            Host.Attach(new ContentPage { Content = viewer }, 1080, 1920);

            Assert.True(Host.WaitFor(() => loaded, TestHost.Timeout));
            Assert.Equal(3, viewer.PageCount);
        }

        [Fact]
        public void LoadDocumentCommandLoadsTheStreamGiven()
        {
            var viewer = TestHost.AttachViewer();
            Assert.True(WaitLoaded(viewer, () => viewer.LoadDocumentCommand.Execute(new MemoryStream(TestHost.Pdf(2)))));
            Assert.Equal(2, viewer.PageCount);
        }

        [Fact]
        public void ACancelledAsyncLoadLoadsNothing()
        {
            var viewer = TestHost.AttachViewer();
            bool loaded = false, failed = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;
            viewer.DocumentLoadFailed += (s, e) => failed = true;
            var cancellation = new CancellationTokenSource();

            // Cancelling right after the call starts means the load should end as
            // DocumentLoadFailed rather than DocumentLoaded.
            _ = viewer.LoadDocumentAsync(TestHost.Pdf(3), null, FlattenOptions.None, cancellation);
            cancellation.Cancel();

            Assert.True(Host.WaitFor(() => failed, Short));
            // Settle gives any late DocumentLoaded time to fire before it is ruled out.
            Settle();
            Assert.False(loaded);
            Assert.False(viewer.IsDocumentLoaded);
        }

        [Fact]
        public void ANewDocumentSourceReplacesTheDocumentAndNullUnloadsIt()
        {
            // The counter is hooked up after the first load, so only unloads caused by this test
            // are counted.
            var viewer = TestHost.LoadViewer(TestHost.Pdf(4));
            int unloaded = 0;
            viewer.DocumentUnloaded += (s, e) => unloaded++;

            // Replacing a loaded source should raise exactly one unload, and the new document
            // should open at page 1.
            Assert.True(WaitLoaded(viewer, () => viewer.DocumentSource = new MemoryStream(TestHost.Pdf(2))));
            Assert.Equal(1, unloaded);
            Assert.Equal(2, viewer.PageCount);
            Assert.Equal(1, viewer.PageNumber);

            // Setting null unloads without loading anything, so there is no event to wait for and
            // Settle is used instead.
            viewer.DocumentSource = null;
            Settle();
            Assert.Equal(2, unloaded);
            Assert.False(viewer.IsDocumentLoaded);
        }

        [Fact]
        public void UnloadingRaisesDocumentUnloadedAndEmptiesTheViewer()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            bool unloaded = false;
            viewer.DocumentUnloaded += (s, e) => unloaded = true;

            viewer.UnloadDocument();
            // Pumps for a fixed time, since nothing else signals that unloading has finished.
            Host.Pump(TimeSpan.FromSeconds(1));

            Assert.True(unloaded);
            Assert.False(viewer.IsDocumentLoaded);
            Assert.Equal(0, viewer.PageCount);
        }

        [Fact]
        public void AfterUnloadingPageCommandsAreOffAndAnotherDocumentLoads()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            // Moving to page 2 first shows that unloading, not the page, is what turns the next
            // and previous commands off.
            viewer.GoToPage(2);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short));

            viewer.UnloadDocument();
            Settle();
            Assert.False(viewer.GoToNextPageCommand.CanExecute(null));
            Assert.False(viewer.GoToPreviousPageCommand.CanExecute(null));
            // This request is made with no document loaded and is expected to be kept and applied
            // to the next document.
            viewer.GoToPage(2);

            Assert.True(WaitLoaded(viewer, () => viewer.LoadDocument(TestHost.Pdf(5))));
            Assert.Equal(5, viewer.PageCount);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short), $"page {viewer.PageNumber}");
            Assert.True(viewer.GoToNextPageCommand.CanExecute(null));
        }

        [Fact]
        public void PagesAreLaidOutAtTheirOwnSizeAndRotation()
        {
            var plain = TestHost.LoadViewer(TestHost.Pdf(2));
            // Page 0 gets a media box twice as tall, and page 1 gets a 90-degree rotation.
            var mixed = TestHost.LoadViewer(TestHost.Pdf(2, build: document =>
            {
                document.Pages[0].MediaBox = new PdfRectangle(new XRect(0, 0, 595, 1684));
                document.Pages[1].Elements["/Rotate"] = new PdfInteger(90);
            }));
            // Height of one plain page, including its share of spacing, in the two-page plain
            // viewer.
            double pageHeight = plain.ExtentHeight / 2;

            // A page twice as tall, then a page turned on its side: a landscape page now sets the width.
            double scale = 595.0 / 842;
            // The rotated page is the widest, so it is fitted to the 1080-wide view. Portrait
            // pages are shrunk by scale, which is about 0.707.
            Assert.Equal(1080, mixed.ExtentWidth, 0);
            // Worked: the tall page contributes 2 × pageHeight × scale, the rotated page (595/842)
            // × pageHeight × scale, so (2 + 0.707) × 0.707 ≈ 1.91 plain page heights; the
            // tolerance of 15 absorbs spacing.
            Assert.Equal((2 + 595.0 / 842) * pageHeight * scale, mixed.ExtentHeight, 15.0);

            // The first page, now narrower, is centred: going to it at a zoom brings its left edge into view.
            mixed.ZoomFactor = 2;
            mixed.GoToPage(1);
            Host.Pump(TimeSpan.FromSeconds(1));
            // At zoom 2 the extent is 2160 wide and the first page 2160 × scale ≈ 1527 wide;
            // centred, its left edge sits at (2160 − 1527) / 2 ≈ 316, which equals 1080 − 1080 ×
            // scale.
            Assert.Equal(1080 - 1080 * scale, mixed.HorizontalOffset!.Value, 0);
        }

        [Fact]
        public void GoToPageShowsThatPage()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(5));
            viewer.GoToPage(4);
            // Navigation may take several dispatcher passes, so the page number is polled rather
            // than read at once.
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 4, Short), $"page {viewer.PageNumber}");
            // VerticalOffset is nullable; a null value makes this comparison false.
            Assert.True(viewer.VerticalOffset > 0);
        }

        [Fact]
        public void NextPreviousFirstAndLastPageNavigate()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(5));
            viewer.GoToNextPage();
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short), $"next: {viewer.PageNumber}");
            viewer.GoToLastPage();
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 5, Short), $"last: {viewer.PageNumber}");
            viewer.GoToPreviousPage();
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 4, Short), $"previous: {viewer.PageNumber}");
            viewer.GoToFirstPage();
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 1, Short), $"first: {viewer.PageNumber}");
        }

        [Fact]
        public void PageCommandsNavigateAndFollowThePageInCanExecute()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            // The viewer starts at page 1 of 3, so only forward commands are enabled.
            Assert.False(viewer.GoToPreviousPageCommand.CanExecute(null));
            Assert.False(viewer.GoToFirstPageCommand.CanExecute(null));
            Assert.True(viewer.GoToNextPageCommand.CanExecute(null));
            bool changed = false;
            // Subscribed after the initial checks, so only the navigation below can set the flag.
            viewer.GoToPreviousPageCommand.CanExecuteChanged += (s, e) => changed = true;

            // GoToPageCommand takes the page number as a string parameter.
            viewer.GoToPageCommand.Execute("3");
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 3, Short), $"page {viewer.PageNumber}");
            // Extra pumping lets CanExecuteChanged be raised after PageNumber has already updated.
            Host.Pump(TimeSpan.FromMilliseconds(200));

            Assert.True(changed);
            Assert.True(viewer.GoToPreviousPageCommand.CanExecute(null));
            Assert.False(viewer.GoToNextPageCommand.CanExecute(null));
            Assert.False(viewer.GoToLastPageCommand.CanExecute(null));
            viewer.GoToFirstPageCommand.Execute(null);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 1, Short), $"page {viewer.PageNumber}");
        }

        [Fact]
        public void CommandsIgnoreParametersTheyCannotUse()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            viewer.GoToPage(2);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short));

            // Each call passes something the command cannot use: no page, a non-numeric page, a
            // single offset instead of two, and no stream. None of them should move the page or
            // unload the document.
            viewer.GoToPageCommand.Execute(null);
            viewer.GoToPageCommand.Execute("two");
            viewer.ScrollToOffsetCommand.Execute(new double[] { 0 });
            viewer.LoadDocumentCommand.Execute(null);
            Settle();

            Assert.Equal(2, viewer.PageNumber);
            Assert.Equal(3, viewer.PageCount);
        }

        [Fact]
        public void PagesOutOfRangeAreIgnored()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            viewer.GoToPage(2);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short));
            // Both 0 and 9 fall outside 1 to 3, so the viewer is expected to stay on page 2.
            viewer.GoToPage(0);
            viewer.GoToPage(9);
            Host.Pump(TimeSpan.FromMilliseconds(300));
            Assert.Equal(2, viewer.PageNumber);
        }

        [Fact]
        public void GoToPageBeforeLoadingIsAppliedOnLoad()
        {
            var viewer = TestHost.AttachViewer();
            // The page is requested before any document exists and is expected to be applied once
            // the load finishes.
            viewer.GoToPage(3);
            Assert.True(WaitLoaded(viewer, () => viewer.LoadDocument(new MemoryStream(TestHost.Pdf(4)))));
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 3, Short), $"page {viewer.PageNumber}");
        }

        [Fact]
        public void SinglePageLayoutShowsOnePageAtATime()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(4));
            // Switches an already loaded viewer to single-page layout; the pump lets it re-layout.
            viewer.PageLayoutMode = PageLayoutMode.Single;
            Host.Pump(TimeSpan.FromSeconds(1));

            // An offset in this layout is one within the page shown: asked for twice, the view stays there.
            viewer.ZoomFactor = 2;
            Host.Pump(TimeSpan.FromSeconds(1));
            // Asking twice for the same offset must land on the same place, which shows the offset
            // is absolute within the shown page, not added to the current one.
            viewer.ScrollToOffset(0, 300);
            viewer.ScrollToOffset(0, 300);
            Host.Pump(TimeSpan.FromSeconds(1));
            // The page's origin 300 above the client top means the view is scrolled 300 into page
            // 1.
            Assert.Equal(-300, viewer.ConvertPagePointToClientPoint(new Point(0, 0), 1).Y, 0);
            viewer.ZoomFactor = 1;

            viewer.GoToNextPage();
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short), $"next: {viewer.PageNumber}");
            viewer.GoToLastPage();
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 4, Short), $"last: {viewer.PageNumber}");
            Settle();
            // Already on the last page, so going to the next page should be a no-op.
            viewer.GoToNextPage();
            Settle();
            Assert.Equal(4, viewer.PageNumber);
            viewer.GoToPreviousPage();
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 3, Short), $"previous: {viewer.PageNumber}");

            // Let the single pages finish rendering: one that completes after the switch re-applies the zoom mode to page 1.
            Host.WaitFor(() => false, TimeSpan.FromSeconds(2));
            viewer.PageLayoutMode = PageLayoutMode.Continuous;
            Settle();
            // Returning to continuous layout keeps page 3. Page 3 of 4 starts near half the
            // extent, so its offset must exceed a third of it.
            Assert.Equal(3, viewer.PageNumber);
            Assert.True(viewer.VerticalOffset > viewer.ExtentHeight / 3, $"offset {viewer.VerticalOffset}");
        }

        [Fact]
        public void APageLayoutModeSetBeforeLoadingIsUsedOnLoad()
        {
            var viewer = TestHost.AttachViewer();
            // Set on an empty viewer, so the mode has to survive until a document loads.
            viewer.PageLayoutMode = PageLayoutMode.Single;
            Assert.True(WaitLoaded(viewer, () => viewer.LoadDocument(new MemoryStream(TestHost.Pdf(3)))));

            viewer.GoToNextPage();
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short), $"next: {viewer.PageNumber}");
        }

        [Fact]
        public void ZoomFactorEnlargesTheDocument()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            double width = viewer.ExtentWidth;
            viewer.ZoomFactor = 2;
            Host.Pump(TimeSpan.FromSeconds(1));
            // The precision of 3 places allows for float rounding inside the viewer.
            Assert.Equal(2, viewer.ZoomFactor, 3);
            Assert.Equal(width * 2, viewer.ExtentWidth, 0);
        }

        [Fact]
        public void ZoomingKeepsTheCurrentPageAndPagesAreReachedAtTheZoom()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(4));
            viewer.GoToPage(3);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 3, Short));
            // Offset of page 3's top at zoom 1.
            double pageTop = viewer.VerticalOffset!.Value;

            viewer.ZoomFactor = 2;
            Settle();
            Assert.Equal(3, viewer.PageNumber);
            // Zoom 2 doubles every position, so keeping page 3 at the top doubles the offset.
            Assert.Equal(pageTop * 2, viewer.VerticalOffset!.Value, 0);

            viewer.GoToPage(2);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short));
            // Worked: if page 3 starts at 2h at zoom 1, page 2 starts at h; at zoom 2 that is 2h,
            // the old pageTop.
            Assert.Equal(pageTop, viewer.VerticalOffset!.Value, 0);
        }

        [Fact]
        public void ZoomFactorIsKeptWithinMinAndMax()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            // With the maximum lowered to 3, asking for 8 is expected to clamp to 3. The minimum
            // of 0.5 likewise clamps 0.1.
            viewer.MaxZoomFactor = 3;
            viewer.ZoomFactor = 8;
            Host.Pump(TimeSpan.FromSeconds(1));
            Assert.Equal(3, viewer.ZoomFactor, 3);
            viewer.MinZoomFactor = 0.5f;
            viewer.ZoomFactor = 0.1;
            Host.Pump(TimeSpan.FromSeconds(1));
            Assert.Equal(0.5, viewer.ZoomFactor, 3);
        }

        [Fact]
        public void ZoomModeFitsATallPageToWidthOrWhollyIntoTheView()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2, build: document =>
            {
                foreach (var page in document.Pages)
                    page.MediaBox = new PdfRectangle(new XRect(0, 0, 300, 1800));
            }));
            // The minimum is lowered so that the small fit-to-page factor is not clamped.
            viewer.MinZoomFactor = 0.1f;
            viewer.ZoomMode = ZoomMode.FitToWidth;
            Host.Pump(TimeSpan.FromSeconds(1));
            double fitWidth = viewer.ZoomFactor;
            viewer.ZoomMode = ZoomMode.FitToPage;
            Host.Pump(TimeSpan.FromSeconds(1));
            double fitPage = viewer.ZoomFactor;

            // The 300 by 1800 pages are six times taller than wide. Fitting width is expected to
            // leave the factor at about 1. Fitting the whole page needs roughly 1792 / (1080 × 6)
            // ≈ 0.28 if the 1792 between the toolbars is visible, hence the range.
            Assert.Equal(1, fitWidth, 2);
            Assert.InRange(fitPage, 0.15, 0.35);
        }

        [Fact]
        public void ScrollToOffsetMovesTheViewAndThePageNumber()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(5));
            // 65% of five equal pages lies within the fourth page, from 60% to 80% of the extent.
            double offset = viewer.ExtentHeight * 0.65;
            viewer.ScrollToOffset(0, offset);
            Assert.True(Host.WaitFor(() => viewer.VerticalOffset > 0, Short));
            Settle();
            Assert.Equal(offset, viewer.VerticalOffset!.Value, 0);
            // At zoom 1 the document is no wider than the view, so no horizontal scroll occurs.
            Assert.Equal(0, viewer.HorizontalOffset);
            Assert.Equal(4, viewer.PageNumber);
        }

        [Fact]
        public void DraggingThePagesScrollsAndFollowsThePage()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(4));
            // Input is delivered to the inner scroll view, found by walking the viewer's tree.
            var scrollView = Find<Syncfusion.Maui.Core.Internals.SfInteractiveScrollView>(viewer)!;
            Assert.NotNull(scrollView);

            // Pressing at y 1500 and moving up 300 four times drags the content 1200 upward.
            var at = new Point(500, 1500);
            Host.Deliver(scrollView, new HostInput { Kind = HostInputKind.Pressed, Position = at });
            for (int step = 1; step <= 4; step++)
                Host.Deliver(scrollView, new HostInput { Kind = HostInputKind.Moved, Position = new Point(at.X, at.Y - step * 300) });
            Host.Deliver(scrollView, new HostInput { Kind = HostInputKind.Released, Position = new Point(at.X, at.Y - 1200) });

            // Checked right after release with no pumping: the offset is expected to equal the
            // drag distance exactly.
            Assert.Equal(1200, viewer.VerticalOffset!.Value, 0);
            Assert.True(Host.WaitFor(() => viewer.PageNumber == 2, Short), $"page {viewer.PageNumber}");
        }

        [Fact]
        public void ScrollToOffsetCommandScrollsAndOffsetsStayWithinTheScrollableRange()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            // Negative offsets are expected to clamp to 0 on both axes.
            viewer.ScrollToOffsetCommand.Execute(new double[] { -50, -50 });
            Settle();
            Assert.Equal(0, viewer.HorizontalOffset);
            Assert.Equal(0, viewer.VerticalOffset);

            viewer.ZoomFactor = 2;
            Settle();
            // Huge offsets are expected to clamp to the largest reachable scroll position.
            viewer.ScrollToOffsetCommand.Execute(new double[] { 1e7, 1e7 });
            Assert.True(Host.WaitFor(() => viewer.VerticalOffset > 0, Short));
            Settle();
            // At zoom 2 the extent is twice the 1080 view width, so the furthest horizontal offset
            // is half the extent.
            Assert.Equal(viewer.ExtentWidth / 2, viewer.HorizontalOffset!.Value, 0);
            // The document's end then meets the bottom toolbar: the pages show between the two 64-high toolbars of the 1920-high screen.
            Assert.Equal(viewer.ExtentHeight - (1920 - 64 - 64), viewer.VerticalOffset!.Value, 0);
            // The bottom of the document shows the last page.
            Assert.Equal(3, viewer.PageNumber);
        }
    }
}
