/*
 * Tests the viewer's navigation and built-in UI: outline, custom bookmarks, links, printing, the
 * password and page dialogs, toolbars, the scroll head, zoom, the search toolbar, tooltips, undo
 * and redo, the annotation edit toolbar and the sticky note toast. Views are found by type name,
 * with base types included, and count only if no ancestor is hidden, so a closed dialog makes Find
 * return null. Taps on pages are converted from page points to viewer points through the
 * scrollable container's offsets. After each action Settle runs the host loop for a fixed 500 ms.
 * Printing is checked through the Android PrintManager's job list, which keeps jobs from earlier
 * tests, and web links through Launcher.Opened.
 */
using Android.Content;
using Android.Print;
using Microsoft.Maui.StandIn;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Syncfusion.Maui.Toolbar;
using Xunit;

namespace Syncfusion.Maui.PdfViewer.Tests
{
    public class UiTests
    {
        static IEnumerable<Element> Descendants(Element element)
        {
            // Uses the same rules as TextTests.Children: layouts give their child views,
            // ContentView, Border and ScrollView give their Content, and anything else is a leaf.
            IEnumerable<Element> children = element is IEnumerable<IView> views ? views.OfType<Element>()
                : (element switch { ContentView c => c.Content, Border b => b.Content, ScrollView s => s.Content, _ => null }) is View content ? new Element[] { content } : Enumerable.Empty<Element>();
            return children.SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        static bool Shown(Element element)
        {
            // Unlike TextTests.Shown, this check climbs to the root, so a hidden ancestor above
            // the viewer also counts.
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement { IsVisible: false })
                    return false;
            return true;
        }

        static bool Is(object value, string typeName)
        {
            // Compares only the simple type name and walks the base types, so a subclass of the
            // named type also matches and namespaces are ignored.
            for (var type = value.GetType(); type != null; type = type.BaseType)
                if (type.Name == typeName)
                    return true;
            return false;
        }

        /// <summary>
        /// Returns the first visible match, or null. The tests use null to assert that a dialog or
        /// view has closed.
        /// </summary>
        static T? Find<T>(SfPdfViewer viewer, string typeName) where T : Element =>
            Descendants(viewer).OfType<T>().FirstOrDefault(e => Is(e, typeName) && Shown(e));

        /// <summary>Runs the dispatcher for a while, so that work coming back from other threads is done too.</summary>
        static void Settle() => Host.WaitFor(() => false, TimeSpan.FromMilliseconds(500));

        /// <summary>Taps the item of that name of a built-in toolbar on screen.</summary>
        static void TapToolbarItem(SfPdfViewer viewer, string name)
        {
            // Only items of visible toolbars whose view exists and is visible are considered.
            // First throws if there is none, which fails the test at the tap.
            var item = Descendants(viewer).OfType<SfToolbar>().Where(Shown).SelectMany(t => t.Items)
                .First(i => i.Name == name && i.View != null && Shown(i.View));
            Host.Tap(item.View!);
            Settle();
        }

        /// <summary>Taps the viewer over a point of a page, given in PDF points from the page's top-left corner.</summary>
        static void TapPage(SfPdfViewer viewer, double x, double y, int page = 1)
        {
            // Unlike Deliver in TextTests, this maps through the first ScrollableViewContainer
            // found and adds only X and Y, not translations.
            var point = viewer.ConvertPagePointToClientPoint(new Point(x, y), page);
            var container = (VisualElement)Descendants(viewer).First(e => e.GetType().Name == "ScrollableViewContainer");
            for (var e = container; e != viewer && e != null; e = e.Parent as VisualElement)
                point = new Point(point.X + e.X, point.Y + e.Y);
            // The tap goes to the viewer itself, at the point in the viewer's coordinates.
            Host.Deliver(viewer, new HostInput { Kind = HostInputKind.Tap, Position = point });
            Settle();
        }

        /// <summary>Loads the PDF and waits until the links of its first page are laid out.</summary>
        static SfPdfViewer LoadLinked(byte[] pdf)
        {
            var viewer = TestHost.LoadViewer(pdf);
            // Links are laid out after loading, so the test waits for a LinkView before any tap on
            // a link.
            Assert.True(Host.WaitFor(() => Descendants(viewer).Any(e => e.GetType().Name == "LinkView"), TestHost.Timeout));
            Settle();
            return viewer;
        }

        /// <summary>
        /// The Android print service of the current activity. Its job list persists across tests,
        /// so tests count the jobs before printing.
        /// </summary>
        static PrintManager Printer => (PrintManager)Microsoft.Maui.ApplicationModel.Platform.CurrentActivity!.GetSystemService(Context.PrintService)!;

        /// <summary>Five pages; an outline "Intro" (page 1) and "Chapter" (page 4) with a child "Section" (page 5).</summary>
        static byte[] OutlinedPdf() => TestHost.Pdf(5, build: document =>
        {
            // Page indexes are zero-based: Intro goes to page 1, Chapter to page 4 and its child
            // Section to page 5.
            document.Outlines.Add("Intro", document.Pages[0]);
            var chapter = document.Outlines.Add("Chapter", document.Pages[3]);
            chapter.Outlines.Add("Section", document.Pages[4]);
        });

        /// <summary>Three pages; page 1 has a link to page 3 at (72,200)-(272,240) from the top left, and a web link below it.</summary>
        static byte[] LinkedPdf() => TestHost.Pdf(3, build: document =>
        {
            // PdfSharp rectangles use bottom-up coordinates. With the 842 pt page, 200..240 from
            // the top becomes 602..642 from the bottom.
            double height = document.Pages[0].Height.Point;
            document.Pages[0].AddDocumentLink(new PdfRectangle(new XPoint(72, height - 240), new XPoint(272, height - 200)), 3);
            // The web link takes the same span of x, 300..340 from the top.
            document.Pages[0].AddWebLink(new PdfRectangle(new XPoint(72, height - 340), new XPoint(272, height - 300)), "https://example.org/docs");
        });

        [Fact]
        public void TheOutlineIsShownAndGoesToItsElements()
        {
            var viewer = TestHost.LoadViewer(OutlinedPdf());

            // Only top-level entries are listed. Section is reached through Chapter's Children.
            Assert.Equal(new[] { "Intro", "Chapter" }, viewer.DocumentOutline.Select(e => e.Title));
            Assert.Equal("Section", Assert.Single(viewer.DocumentOutline[1].Children).Title);
            viewer.IsOutlineViewVisible = true;
            Settle();
            Assert.NotNull(Find<View>(viewer, "OutlineView"));

            // Chapter's destination is page 4.
            viewer.GoToOutlineElement(viewer.DocumentOutline[1]);
            Settle();
            Assert.Equal(4, viewer.PageNumber);
            viewer.IsOutlineViewVisible = false;
            Settle();
            Assert.Null(Find<View>(viewer, "OutlineView"));
        }

        [Fact]
        public void CustomBookmarksGoToTheirPageAndAreSaved()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(4));
            // The bookmark is checked twice: it navigates in this viewer, and after a save it is
            // read back by a new viewer with the same name and page.
            viewer.Bookmark(3, "Results");
            viewer.GoToBookmark(viewer.CustomBookmarks.Single());
            Settle();
            Assert.Equal(3, viewer.PageNumber);

            var saved = new MemoryStream();
            viewer.SaveDocument(saved);
            var reloaded = TestHost.LoadViewer(saved.ToArray());
            var bookmark = Assert.Single(reloaded.CustomBookmarks);
            Assert.Equal(("Results", 3), (bookmark.Name, bookmark.PageNumber));
        }

        [Fact]
        public void TappingADocumentLinkGoesToItsPage()
        {
            var viewer = LoadLinked(LinkedPdf());
            // (172, 220) is the centre of the link's 72..272 by 200..240 area.
            TapPage(viewer, 172, 220);
            Assert.Equal(3, viewer.PageNumber);
        }

        [Fact]
        public void TappingAWebLinkAsksAndOpensIt()
        {
            var viewer = LoadLinked(LinkedPdf());
            viewer.EnableHyperlinkNavigation = true;
            // Launcher.Opened is shared between tests, so it is cleared before the tap.
            Launcher.Opened.Clear();
            TapPage(viewer, 172, 320);
            var dialog = Find<View>(viewer, "HyperlinkDialog");
            Assert.NotNull(dialog);

            Host.Tap(Descendants(dialog!).OfType<Button>().Single(b => b.Text == "Open"));
            Assert.True(Host.WaitFor(() => Launcher.Opened.Count > 0, TimeSpan.FromSeconds(5)));
            Assert.Equal(new Uri("https://example.org/docs"), Launcher.Opened.Single());
            Assert.Null(Find<View>(viewer, "HyperlinkDialog"));
            // Opening the web link leaves the viewer on page 1.
            Assert.Equal(1, viewer.PageNumber);
        }

        [Fact]
        public void LinksDoNothingWhenTheirNavigationIsOff()
        {
            var viewer = LoadLinked(LinkedPdf());
            // Document link navigation is off and hyperlink navigation keeps its default. Neither
            // link then moves the page, shows the dialog or opens anything.
            viewer.EnableDocumentLinkNavigation = false;
            Launcher.Opened.Clear();
            TapPage(viewer, 172, 220);
            TapPage(viewer, 172, 320);

            Assert.Equal(1, viewer.PageNumber);
            Assert.Null(Find<View>(viewer, "HyperlinkDialog"));
            Assert.Empty(Launcher.Opened);
        }

        [Fact]
        public void PrintingSendsTheDocumentToThePrinter()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            int before = Printer.PrintJobs.Count;
            viewer.PrintDocument();
            Settle();

            // Exactly one new job must appear. It must be completed and hold all 3 pages.
            var job = Assert.Single(Printer.PrintJobs.Skip(before));
            Assert.True(job.IsCompleted);
            Assert.Equal(3, PdfReader.Open(new MemoryStream(job.Document!), PdfDocumentOpenMode.Import).PageCount);

            // The print command makes a second job, so two jobs are expected after the count taken
            // at the start.
            viewer.PrintDocumentCommand.Execute(null);
            Settle();
            Assert.Equal(before + 2, Printer.PrintJobs.Count);
        }

        [Fact]
        public void AMissingPasswordIsAskedForInTheDialog()
        {
            var viewer = TestHost.AttachViewer();
            bool loaded = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;
            // The PDF has a user password and none is given, so the viewer asks for it in its
            // dialog instead of loading.
            viewer.LoadDocument(new MemoryStream(TestHost.Pdf(2, "secret")));
            Assert.True(Host.WaitFor(() => Find<View>(viewer, "PasswordDialog") != null, TestHost.Timeout));

            var entry = Descendants(Find<View>(viewer, "PasswordDialog")!).OfType<Entry>().Single();
            entry.Text = "secret";
            Host.Deliver(entry, new HostInput { Kind = HostInputKind.KeyDown, Key = "Enter" });
            Assert.True(Host.WaitFor(() => loaded, TestHost.Timeout));
            Assert.Equal(2, viewer.PageCount);
            // The dialog closes after the right password is entered.
            Assert.True(Host.WaitFor(() => Find<View>(viewer, "PasswordDialog") == null, TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void ToolbarsCanBeHiddenAndTheirItemsDoTheirJobs()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            TapToolbarItem(viewer, "Ink");
            Assert.Equal(AnnotationMode.Ink, viewer.AnnotationMode);

            // With toolbars off, no visible toolbar holds a Search item. Turning them back on
            // restores it.
            viewer.ShowToolbars = false;
            Settle();
            Assert.DoesNotContain(Descendants(viewer).OfType<SfToolbar>(), t => Shown(t) && t.Items.Any(i => i.Name == "Search"));
            viewer.ShowToolbars = true;
            Settle();
            Assert.Contains(Descendants(viewer).OfType<SfToolbar>(), t => Shown(t) && t.Items.Any(i => i.Name == "Search"));
        }

        [Fact]
        public void TheShapeItemOpensTheShapesThatSetTheAnnotationMode()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            TapToolbarItem(viewer, "Shape");
            // Rectangle sits under Shape, and choosing it sets the Square annotation mode.
            TapToolbarItem(viewer, "Rectangle");
            Assert.Equal(AnnotationMode.Square, viewer.AnnotationMode);
        }

        [Fact]
        public void TappingAnOutlineItemOfTheMoreMenuGoesToItsPage()
        {
            var viewer = TestHost.LoadViewer(OutlinedPdf());
            TapToolbarItem(viewer, "MoreItem");
            TapToolbarItem(viewer, "Outline");
            Assert.True(viewer.IsOutlineViewVisible);

            var outline = Find<View>(viewer, "OutlineView")!;
            // A row is identified by a Button showing the title.
            Syncfusion.Maui.ListView.ListViewItem Item(string title) => Descendants(outline).OfType<Syncfusion.Maui.ListView.ListViewItem>()
                .First(i => Descendants(i).OfType<Button>().Any(b => b.Text == title));
            // Taps the other visible button in Chapter's row, after which the Section row can be
            // found and tapped.
            Host.Tap(Descendants(Item("Chapter")).OfType<Button>().First(b => b.Text != "Chapter" && Shown(b)));
            Settle();
            Host.Tap(Item("Section"));
            Settle();

            Assert.Equal(5, viewer.PageNumber);
            // Choosing an outline entry also closes the outline view.
            Assert.Null(Find<View>(viewer, "OutlineView"));
        }

        [Fact]
        public void TheScrollHeadDialogGoesToTheTypedPageAndRejectsOthers()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(4));
            void Submit(string text)
            {
                // Tapping the scroll head opens the page number dialog.
                Host.Tap(Find<View>(viewer, "ScrollHeadView")!);
                Settle();
                var entry = Descendants(Find<View>(viewer, "PageNavigationDialog")!).OfType<Entry>().Single();
                entry.Text = text;
                Host.Deliver(entry, new HostInput { Kind = HostInputKind.KeyDown, Key = "Enter" });
                Settle();
            }

            Submit("3");
            Assert.Equal(3, viewer.PageNumber);
            Assert.Null(Find<View>(viewer, "PageNavigationErrorDialog"));

            // 9 is beyond the 4 pages, so the page stays at 3 and the error dialog appears until
            // OK is tapped.
            Submit("9");
            Assert.Equal(3, viewer.PageNumber);
            var error = Find<View>(viewer, "PageNavigationErrorDialog");
            Assert.NotNull(error);
            Host.Tap(Descendants(error!).OfType<Button>().Single(b => b.Text == "OK"));
            Settle();
            Assert.Null(Find<View>(viewer, "PageNavigationErrorDialog"));
        }

        [Fact]
        public void TheScrollHeadFollowsTheDocumentAndIsDraggedFromThere()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            var head = Find<View>(viewer, "ScrollHeadView")!;
            // The track is how far the head can move within its parent. Head and document
            // positions scale by track / extent.
            double track = ((View)head.Parent).Height - head.Height, extent = viewer.ExtentHeight;
            viewer.ScrollToOffset(0, 1400);
            Settle();
            // The head's translation is expected at offset / extent × track. For example, with
            // extent 4200 and track 1200, an offset of 1400 puts the head at 400.
            Assert.Equal(1400 / extent * track, head.TranslationY, 0);

            // Scrolling to the extent stops at the furthest offset the viewer allows, so that
            // actual end offset is read back as the reference.
            viewer.ScrollToOffset(0, extent);
            Settle();
            double end = viewer.VerticalOffset!.Value;
            void Drag(double distance)
            {
                var at = new Point(head.Width / 2, head.Height / 2);
                Host.Deliver(head, new HostInput { Kind = HostInputKind.Pressed, Position = at });
                Host.Deliver(head, new HostInput { Kind = HostInputKind.Moved, Position = new Point(at.X, at.Y + distance) });
                Host.Deliver(head, new HostInput { Kind = HostInputKind.Released, Position = new Point(at.X, at.Y + distance) });
                Settle();
            }

            // Down from the end stays at the end; up moves the document by the head's share of the extent.
            Drag(50);
            Assert.Equal(end, viewer.VerticalOffset!.Value, 0);
            Drag(-50);
            // Moving the head 50 up moves the document by 50 × extent / track.
            Assert.Equal(end - 50 * extent / track, viewer.VerticalOffset!.Value, 0);
            Assert.Equal(3, viewer.PageNumber);
        }

        [Fact]
        public void DoubleTappingThePagesZoomsInAndOutAndTheZoomModeItemFitsThemBack()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            var scrollView = Find<Syncfusion.Maui.Core.Internals.SfInteractiveScrollView>(viewer, "SfInteractiveScrollView")!;
            double width = viewer.ExtentWidth;
            bool ZoomModeShown() => Descendants(viewer).OfType<SfToolbar>().Where(Shown).SelectMany(t => t.Items).Any(i => i.Name == "ZoomMode" && Shown(i.View!));
            void DoubleTap()
            {
                Host.Deliver(scrollView, new HostInput { Kind = HostInputKind.DoubleTap, Position = new Point(300, 400) });
                Settle();
            }

            // The ZoomMode item is hidden at zoom 1 and appears once the pages are zoomed.
            Assert.False(ZoomModeShown());
            DoubleTap();
            // A double tap zooms to 2, which doubles the extent width. A second double tap returns
            // to 1.
            Assert.Equal(2, viewer.ZoomFactor, 3);
            Assert.Equal(width * 2, viewer.ExtentWidth, 0);
            Assert.True(ZoomModeShown());
            DoubleTap();
            Assert.Equal(1, viewer.ZoomFactor, 3);

            // Zooms in again so that FitToWidth has something to undo. The fit restores zoom 1 and
            // hides the item again.
            DoubleTap();
            TapToolbarItem(viewer, "ZoomMode");
            TapToolbarItem(viewer, "FitToWidth");
            Assert.Equal(1, viewer.ZoomFactor, 3);
            Assert.False(ZoomModeShown());
        }

        [Fact]
        public void TheSearchItemOpensTheSearchToolbarThatFindsText()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            TapToolbarItem(viewer, "Search");
            int searched = 0;
            viewer.TextSearchProgress += (s, e) => searched = e.TotalPagesSearched;
            // After the Search item is tapped, the search box is the only visible Entry. Single
            // throws otherwise.
            var entry = Descendants(viewer).OfType<Entry>().Single(Shown);
            entry.Text = "sample";
            Host.Deliver(entry, new HostInput { Kind = HostInputKind.KeyDown, Key = "Enter" });
            Assert.True(Host.WaitFor(() => searched == 3, TestHost.Timeout));
            Settle();

            // Each page has one "sample". Two steps from the first match, on page 1, reach page 3.
            TapToolbarItem(viewer, "NextSearch");
            TapToolbarItem(viewer, "NextSearch");
            Assert.Equal(3, viewer.PageNumber);
        }

        [Fact]
        public void LongPressingAToolbarItemShowsItsTooltip()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            var view = Descendants(viewer).OfType<SfToolbar>().Where(Shown).SelectMany(t => t.Items).First(i => i.Name == "Search" && i.View != null && Shown(i.View)).View!;

            Host.Deliver(view, new HostInput { Kind = HostInputKind.LongPress, Position = new Point(view.Width / 2, view.Height / 2) });
            Settle();

            // The tooltip has no public access, so the private tooltipHelper field and its
            // non-public Text property are read by reflection.
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var tooltip = typeof(SfPdfViewer).GetField("tooltipHelper", flags)!.GetValue(viewer)!;
            Assert.Equal("Search", tooltip.GetType().GetProperty("Text", flags)!.GetValue(tooltip));
        }

        [Fact]
        public void UndoAndRedoItemsTakeBackAndRestoreAnAnnotation()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            viewer.AddAnnotation(new SquareAnnotation(new RectF(100, 100, 80, 60), 1));
            Settle();
            // Undo removes the added square and Redo puts it back.
            TapToolbarItem(viewer, "Undo");
            Assert.Empty(viewer.Annotations);
            TapToolbarItem(viewer, "Redo");
            Assert.Single(viewer.Annotations);
        }

        [Fact]
        public void TheEditToolbarOfASelectedSquareSetsItsOpacityAndThicknessAndDeletesIt()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            var square = new SquareAnnotation(new RectF(100, 100, 80, 60), 1);
            viewer.AddAnnotation(square);
            Settle();
            // RectF(100, 100, 80, 60) has its centre at (140, 130), so the tap lands inside the
            // square and selects it.
            TapPage(viewer, 140, 130);
            Assert.True(square.IsSelected);
            void Slide(double fraction)
            {
                // Press, move and release all happen at the same fraction of the slider's width,
                // so the thumb ends at that fraction.
                var slider = Find<Syncfusion.Maui.Sliders.SfSlider>(viewer, "SfSlider")!;
                foreach (var kind in new[] { HostInputKind.Pressed, HostInputKind.Moved, HostInputKind.Released })
                    Host.Deliver(slider, new HostInput { Kind = kind, Position = new Point(slider.Width * fraction, slider.Height / 2) });
                Settle();
            }

            TapToolbarItem(viewer, "Opacity");
            Slide(0.5);
            Assert.Equal(0.5f, square.Opacity, 0.01f);
            // Find takes the first visible slider, so Opacity is tapped again before Thickness,
            // leaving the thickness slider to be found.
            TapToolbarItem(viewer, "Opacity");
            TapToolbarItem(viewer, "Thickness");
            Slide(0.5);
            Assert.Equal(10.5f, square.BorderWidth, 0.01f);
            TapToolbarItem(viewer, "Delete");
            Assert.Empty(viewer.Annotations);
        }

        [Fact]
        public void ChoosingStickyNoteShowsItsToastOverThePagesAndATapThroughItAddsTheNote()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            TapToolbarItem(viewer, "StickyNote");
            // The toast is the Border whose AutomationId is "toast", with a Label as its content.
            var toast = Descendants(viewer).OfType<Border>().Single(b => b.AutomationId == "toast");
            Assert.True(toast.Opacity > 0);
            Assert.Equal("Tap to add a sticky note", Assert.IsType<Label>(toast.Content).Text);

            // The tap lands at the toast's centre over the pages and still adds the note.
            Host.Deliver(viewer, new HostInput { Kind = HostInputKind.Tap, Position = toast.Bounds.Center });
            Settle();
            Assert.Single(viewer.Annotations.OfType<StickyNoteAnnotation>());
        }

        [Fact]
        public void ThePrintItemOfTheMoreMenuPrintsTheDocument()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(2));
            int before = Printer.PrintJobs.Count;
            TapToolbarItem(viewer, "MoreItem");
            TapToolbarItem(viewer, "Print");
            // More, then Print, prints both pages.
            Assert.Equal(2, PdfReader.Open(new MemoryStream(Printer.PrintJobs.Skip(before).Single().Document!), PdfDocumentOpenMode.Import).PageCount);
        }

        [Fact]
        public void AWrongPasswordInTheDialogKeepsItOpen()
        {
            var viewer = TestHost.AttachViewer();
            bool loaded = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;
            viewer.LoadDocument(new MemoryStream(TestHost.Pdf(2, "secret")));
            Assert.True(Host.WaitFor(() => Find<View>(viewer, "PasswordDialog") != null, TestHost.Timeout));

            var entry = Descendants(Find<View>(viewer, "PasswordDialog")!).OfType<Entry>().Single();
            entry.Text = "guess";
            // A wrong password does not load the document. The dialog stays open and its input
            // layout shows an error.
            Host.Deliver(entry, new HostInput { Kind = HostInputKind.KeyDown, Key = "Enter" });
            Settle();
            Assert.False(loaded);
            Assert.NotNull(Find<View>(viewer, "PasswordDialog"));
            Assert.True(Descendants(Find<View>(viewer, "PasswordDialog")!).OfType<Syncfusion.Maui.Core.SfTextInputLayout>().Single().HasError);

            // Cancel closes the dialog without loading anything.
            Host.Tap(Descendants(Find<View>(viewer, "PasswordDialog")!).OfType<Button>().Single(b => b.Text == "Cancel"));
            Settle();
            Assert.Null(Find<View>(viewer, "PasswordDialog"));
            Assert.False(loaded);
        }

        [Fact]
        public void AnotherDocumentBringsItsOwnOutlineAndBookmarks()
        {
            var viewer = TestHost.LoadViewer(OutlinedPdf());
            viewer.Bookmark(2, "Old");
            // The outline view is shown once, so it already exists when the next document arrives.
            viewer.IsOutlineViewVisible = true;
            Settle();
            viewer.IsOutlineViewVisible = false;

            bool loaded = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;
            viewer.LoadDocument(new MemoryStream(TestHost.Pdf(2, build: d => d.Outlines.Add("Only", d.Pages[1]))));
            Assert.True(Host.WaitFor(() => loaded, TestHost.Timeout));
            Settle();

            Assert.Equal("Only", Assert.Single(viewer.DocumentOutline).Title);
            // The new document brings only its own outline entry, and the bookmark of the old one
            // is gone.
            Assert.Empty(viewer.CustomBookmarks);
            viewer.IsOutlineViewVisible = true;
            Settle();
            // Only visible row buttons are taken, so rows left from the previous document would
            // show up here.
            var titles = Descendants(Find<View>(viewer, "OutlineView")!).OfType<Syncfusion.Maui.ListView.ListViewItem>()
                .SelectMany(i => Descendants(i).OfType<Button>()).Where(b => b.IsVisible).Select(b => b.Text);
            Assert.Equal(new[] { "Only" }, titles);
        }

        [Fact]
        public void TheOutlineViewAddsABookmarkOfTheCurrentPageThatGoesToIt()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(4));
            viewer.GoToPage(3);
            Settle();
            viewer.IsOutlineViewVisible = true;
            Settle();
            var outline = Find<View>(viewer, "OutlineView")!;
            Host.Tap(Descendants(outline).OfType<Button>().Single(b => b.Text == "\ue729"));
            Settle();
            var bookmark = Assert.Single(viewer.CustomBookmarks);
            Assert.Equal(3, bookmark.PageNumber);

            viewer.GoToPage(1);
            Settle();
            // The custom bookmark's row is recognised by the type name of its binding context.
            var item = Descendants(outline).OfType<Syncfusion.Maui.ListView.ListViewItem>().Single(i => Shown(i) && i.BindingContext?.GetType().Name == "CustomBookmarkBindingContext");
            Host.Tap(item);
            Settle();
            Assert.Equal(3, viewer.PageNumber);
        }

        [Fact]
        public void AProtectedDocumentIsPrintedOpenWithTheViewersAnnotations()
        {
            var viewer = TestHost.AttachViewer();
            bool loaded = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;
            viewer.LoadDocument(new MemoryStream(TestHost.Pdf(2, "secret")), "secret");
            Assert.True(Host.WaitFor(() => loaded, TestHost.Timeout));
            // The square is added to page 2.
            viewer.AddAnnotation(new SquareAnnotation(new RectF(100, 100, 80, 60), 2));
            Settle();
            int before = Printer.PrintJobs.Count;

            viewer.PrintDocument();

            // The printed file opens without a password.
            var printed = PdfReader.Open(new MemoryStream(Printer.PrintJobs.Skip(before).Single().Document!), PdfDocumentOpenMode.Import);
            // Counts the page's XObject resources. The printed page 2 is expected to carry one,
            // for the added square, and page 1 none.
            int Drawn(PdfPage page) => page.Resources.Elements.GetDictionary("/XObject")?.Elements.Count ?? 0;
            Assert.Equal((0, 1), (Drawn(printed.Pages[0]), Drawn(printed.Pages[1])));
            // Printing leaves the viewer's own annotations unchanged.
            Assert.Single(viewer.Annotations);
        }

        [Fact]
        public void ALinkOnATurnedPageIsTappedWhereItIsShown()
        {
            var viewer = LoadLinked(TestHost.Pdf(3, build: document =>
            {
                document.Pages[0].Rotate = 90;
                double height = document.Pages[0].Height.Point;
                document.Pages[0].AddDocumentLink(new PdfRectangle(new XPoint(72, height - 240), new XPoint(272, height - 200)), 3);
            }));
            // On the turned page, the link's unturned position no longer hits it.
            TapPage(viewer, 172, 220);
            Assert.Equal(1, viewer.PageNumber);

            // Shown clockwise, the page point (172, 220) appears at (842 − 220, 172) = (622, 172),
            // where the tap follows the link.
            TapPage(viewer, 842 - 220, 172);
            Assert.Equal(3, viewer.PageNumber);
        }

        [Fact]
        public void CancellingTheWebLinkDialogOpensNothing()
        {
            var viewer = LoadLinked(LinkedPdf());
            viewer.EnableHyperlinkNavigation = true;
            Launcher.Opened.Clear();
            TapPage(viewer, 172, 320);
            // Cancel closes the dialog and nothing is opened.
            Host.Tap(Descendants(Find<View>(viewer, "HyperlinkDialog")!).OfType<Button>().Single(b => b.Text == "Cancel"));
            Settle();

            Assert.Null(Find<View>(viewer, "HyperlinkDialog"));
            Assert.Empty(Launcher.Opened);
        }
    }
}
