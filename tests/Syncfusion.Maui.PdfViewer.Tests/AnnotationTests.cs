/*
 * Tests the PDF viewer's annotation features end to end: each test loads a generated PDF into a
 * hosted viewer, drives it through API calls, mode changes and simulated pointer input, then
 * checks the viewer's annotation objects, its events and the PDF it saves. Input goes through
 * ViewerPoint, which maps page points to viewer coordinates, and the input and mode helpers pump
 * the host afterwards so layout and handlers run before the next step. Saved output is read back
 * with PdfSharp and compared in PDF coordinates, whose y axis the tests flip against the viewer's
 * using a page height of 842 points. Controls are found by walking the visual tree with
 * Descendants and matching type names or text.
 */
using Microsoft.Maui.StandIn;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.TabView;
using Syncfusion.Maui.Toolbar;
using Xunit;

namespace Syncfusion.Maui.PdfViewer.Tests
{
    public class AnnotationTests
    {
        /// <summary>
        /// One annotation as found in the saved file. Page is 1-based, Rect is in PDF coordinates
        /// with a bottom-left origin, and Dictionary is the resolved annotation dictionary, kept so
        /// tests can check other keys.
        /// </summary>
        record Saved(int Page, string Subtype, PdfRectangle Rect, PdfDictionary Dictionary);

        static PdfDocument SavedDocument(SfPdfViewer viewer)
        {
            var stream = new MemoryStream();
            viewer.SaveDocument(stream);
            // The reader starts at the stream's current position, so the stream is rewound to the
            // first byte written.
            stream.Position = 0;
            // Import mode opens the file for reading only; the tests never modify it.
            return PdfReader.Open(stream, PdfDocumentOpenMode.Import);
        }

        /// <summary>Saves the viewer's document and reads back the /Annots of its pages.</summary>
        static List<Saved> SavedAnnotations(SfPdfViewer viewer)
        {
            // Each call saves the viewer again, so the result reflects the viewer's state at the
            // moment of the call.
            var document = SavedDocument(viewer);
            var found = new List<Saved>();
            for (int i = 0; i < document.PageCount; i++)
            {
                // Pages without an /Annots array contribute nothing.
                if (document.Pages[i].Elements.GetArray("/Annots") is not PdfArray annots)
                    continue;
                foreach (var item in annots.Elements)
                {
                    // Entries of /Annots are normally indirect references. Each is resolved to its
                    // dictionary, and entries that are not dictionaries are skipped. The page
                    // index becomes 1-based to match the viewer's PageNumber.
                    if ((item is PdfReference reference ? reference.Value : item) is PdfDictionary dictionary)
                        found.Add(new Saved(i + 1, dictionary.Elements.GetName("/Subtype"), dictionary.Elements.GetRectangle("/Rect"), dictionary));
                }
            }
            return found;
        }

        /// <summary>Loads the PDF and waits until its first page shows its annotation layer.</summary>
        static SfPdfViewer Load(byte[] pdf, bool textSelection = false)
        {
            var viewer = TestHost.AttachViewer();
            viewer.EnableTextSelection = textSelection;
            bool loaded = false;
            // The handler is attached before LoadDocument, so a DocumentLoaded raised during the
            // call is not missed.
            viewer.DocumentLoaded += (s, e) => loaded = true;
            viewer.LoadDocument(new MemoryStream(pdf));
            Assert.True(Host.WaitFor(() => loaded, TestHost.Timeout), "DocumentLoaded was not raised");
            // The loaded event does not mean the annotation layer exists yet. Tests that hit-test
            // or draw need that container in the tree, which is found by its type name.
            Assert.True(Host.WaitFor(() => Descendants(viewer).Any(e => e.GetType().Name == "AnnotationContainerExt"), TestHost.Timeout));
            // An extra second of pumping lets pending layout settle before the test continues.
            Host.Pump(TimeSpan.FromSeconds(1));
            return viewer;
        }

        /// <summary>
        /// Yields every element below the given one in depth-first pre-order, without the element
        /// itself. Layouts are entered through their child views, and ContentView, Border and
        /// ScrollView through their single Content. Any other element counts as a leaf, so content
        /// held in other properties is not visited.
        /// </summary>
        static IEnumerable<Element> Descendants(Element element)
        {
            IEnumerable<Element> children = element is IEnumerable<IView> views ? views.OfType<Element>()
                : (element switch { ContentView c => c.Content, Border b => b.Content, ScrollView s => s.Content, _ => null }) is View content ? new Element[] { content } : Enumerable.Empty<Element>();
            return children.SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        /// <summary>The viewer point over a point of a page, given in PDF points from the page's top-left corner.</summary>
        static Point ViewerPoint(SfPdfViewer viewer, double x, double y, int page = 1)
        {
            // The loop treats the converted point as relative to the ScrollableViewContainer. It
            // adds the X and Y of that container and of each ancestor up to, but not including,
            // the viewer. For example, a container at (0, 40) inside a view at (10, 0) shifts (72,
            // 100) to (82, 140). First throws if no container is in the tree.
            var point = viewer.ConvertPagePointToClientPoint(new Point(x, y), page);
            var container = (VisualElement)Descendants(viewer).First(e => e.GetType().Name == "ScrollableViewContainer");
            for (var e = container; e != viewer && e != null; e = e.Parent as VisualElement)
                point = new Point(point.X + e.X, point.Y + e.Y);
            return point;
        }

        /// <summary>
        /// Sends one input of the given kind at a page point, then pumps 300 ms so the viewer
        /// handles it before the next step.
        /// </summary>
        static void Input(SfPdfViewer viewer, HostInputKind kind, double x, double y, int page = 1)
        {
            Host.Deliver(viewer, new HostInput { Kind = kind, Position = ViewerPoint(viewer, x, y, page) });
            Host.Pump(TimeSpan.FromMilliseconds(300));
        }

        /// <summary>Drags a finger over the page through the given page points (x0, y0, x1, y1, …).</summary>
        static void Drag(SfPdfViewer viewer, params double[] xy)
        {
            // Values are read in pairs, so the array needs an even length of at least two; with an
            // odd length, xy[i + 1] runs past the end and throws. The first pair is the press and
            // every later pair is a move, and the release repeats the last pair. With one pair
            // this is a press and release at one point, which the polygon test uses as a tap.
            for (int i = 0; i < xy.Length; i += 2)
                Host.Deliver(viewer, new HostInput { Kind = i == 0 ? HostInputKind.Pressed : HostInputKind.Moved, Position = ViewerPoint(viewer, xy[i], xy[i + 1]) });
            Host.Deliver(viewer, new HostInput { Kind = HostInputKind.Released, Position = ViewerPoint(viewer, xy[^2], xy[^1]) });
            Host.Pump(TimeSpan.FromMilliseconds(300));
        }

        static void SetMode(SfPdfViewer viewer, AnnotationMode mode)
        {
            viewer.AnnotationMode = mode;
            // Pumping here lets the mode change be processed before any input arrives.
            Host.Pump(TimeSpan.FromMilliseconds(300));
        }

        /// <summary>
        /// Adds an annotation dictionary of the given subtype to the page, with a blue /C colour
        /// and the rectangle in PDF coordinates. It returns the dictionary so callers can add keys
        /// specific to the subtype.
        /// </summary>
        static PdfDictionary Annot(PdfDocument document, PdfPage page, string subtype, double x1, double y1, double x2, double y2)
        {
            var annot = new PdfDictionary(document);
            annot.Elements["/Type"] = new PdfName("/Annot");
            annot.Elements["/Subtype"] = new PdfName(subtype);
            annot.Elements["/Rect"] = new PdfArray(document, new PdfReal(x1), new PdfReal(y1), new PdfReal(x2), new PdfReal(y2));
            annot.Elements["/C"] = new PdfArray(document, new PdfReal(0), new PdfReal(0), new PdfReal(1));
            // Registering the dictionary as an indirect object gives it the Reference that is
            // added to /Annots below.
            document.Internals.AddObject(annot);
            // A page without /Annots gets a new array, so later calls on the same page append to
            // it.
            if (page.Elements.GetArray("/Annots") is not PdfArray annots)
                page.Elements["/Annots"] = annots = new PdfArray(document);
            annots.Elements.Add(annot.Reference!);
            return annot;
        }

        /// <summary>
        /// Wraps numbers as PDF reals, for use in rectangles, quad points and vertex lists.
        /// </summary>
        static PdfArray Numbers(PdfDocument document, params double[] values) => new PdfArray(document, values.Select(v => (PdfItem)new PdfReal(v)).ToArray());

        /// <summary>A two-page PDF whose first page holds a square, an ink, a highlight, a free text, a sticky note and a stamp.</summary>
        static byte[] PdfWithAnnotations() => TestHost.Pdf(2, build: document =>
        {
            var page = document.Pages[0];
            Annot(document, page, "/Square", 100, 500, 200, 600);
            // The ink list holds one stroke of three points.
            Annot(document, page, "/Ink", 300, 500, 400, 600).Elements["/InkList"] = new PdfArray(document, Numbers(document, 300, 500, 350, 580, 400, 600));
            // The quad lists the upper-left, upper-right, lower-left and lower-right corners of
            // the highlight's rectangle.
            Annot(document, page, "/Highlight", 72, 695, 200, 715).Elements["/QuadPoints"] = Numbers(document, 72, 715, 200, 715, 72, 695, 200, 695);
            var freeText = Annot(document, page, "/FreeText", 100, 300, 250, 340);
            freeText.Elements["/Contents"] = new PdfString("Typed note");
            // The default appearance asks for the font resource /Helv at 12 points, filled black.
            freeText.Elements["/DA"] = new PdfString("/Helv 12 Tf 0 0 0 rg");
            var text = Annot(document, page, "/Text", 400, 300, 420, 320);
            text.Elements["/Contents"] = new PdfString("Sticky words");
            text.Elements["/Name"] = new PdfName("/Comment");
            Annot(document, page, "/Stamp", 300, 100, 450, 150).Elements["/Name"] = new PdfName("/SBApproved");
        });

        /// <summary>
        /// Type names are sorted so the check does not depend on load order. The square's /Rect
        /// from 100,500 to 200,600 becomes a box at y = 842 − 600 = 242, with width and height 100,
        /// in the viewer's top-left coordinates.
        /// </summary>
        [Fact]
        public void ExistingAnnotationsAreLoadedWithTheirKindsAndBounds()
        {
            var viewer = Load(PdfWithAnnotations());

            var kinds = viewer.Annotations.Select(a => a.GetType().Name).OrderBy(n => n).ToList();
            Assert.Equal(new[] { "FreeTextAnnotation", "HighlightAnnotation", "InkAnnotation", "SquareAnnotation", "StampAnnotation", "StickyNoteAnnotation" }, kinds);
            Assert.All(viewer.Annotations, a => Assert.Equal(1, a.PageNumber));
            var square = viewer.Annotations.OfType<SquareAnnotation>().Single();
            Assert.Equal(new RectF(100, 842 - 600, 100, 100), square.BoundingBox);
            Assert.Equal("Typed note", viewer.Annotations.OfType<FreeTextAnnotation>().Single().Text);
            Assert.Equal("Sticky words", viewer.Annotations.OfType<StickyNoteAnnotation>().Single().Text);
        }

        /// <summary>
        /// Annotations added by code raise AnnotationAdded in call order. Ordering the saved list
        /// by page puts the circle on page 1 first, so saved[1] is the square. Its box at x 100, y
        /// 150, size 200×80 saves as /Rect 100, 842 − 230 = 612, 300, 842 − 150 = 692.
        /// </summary>
        [Fact]
        public void ShapesAddedThroughTheApiAreSaved()
        {
            var viewer = Load(TestHost.Pdf(2));
            var added = new List<Annotation>();
            viewer.AnnotationAdded += (s, e) => added.Add(e.Annotation);

            var square = new SquareAnnotation(new RectF(100, 150, 200, 80), 2);
            var circle = new CircleAnnotation(new RectF(50, 50, 60, 60), 1);
            viewer.AddAnnotation(square);
            viewer.AddAnnotation(circle);
            Host.Pump(TimeSpan.FromMilliseconds(300));

            Assert.Equal(new Annotation[] { square, circle }, added);
            Assert.Equal(added, viewer.Annotations);
            var saved = SavedAnnotations(viewer).OrderBy(a => a.Page).ToList();
            Assert.Equal(new[] { (1, "/Circle"), (2, "/Square") }, saved.Select(a => (a.Page, a.Subtype)));
            Assert.Equal(new[] { 100, 842 - 230, 300, 842 - 150.0 }, new[] { saved[1].Rect.X1, saved[1].Rect.Y1, saved[1].Rect.X2, saved[1].Rect.Y2 }.Select(v => Math.Round(v)));
        }

        /// <summary>
        /// Each shape is drawn in its own mode. Arrow mode yields a LineAnnotation with an open
        /// ending, saved as /Line with /OpenArrow as the second /LE entry. The polygon gets taps at
        /// three corners plus a second tap on the last one, after which the test expects three
        /// vertices, which is six numbers in /Vertices. The square's bounds are checked within a
        /// few points of the drag's start and end corners.
        /// </summary>
        [Fact]
        public void ShapesDrawnByDraggingBecomeAnnotationsOfTheirKind()
        {
            var viewer = Load(TestHost.Pdf(2));
            var added = new List<Annotation>();
            viewer.AnnotationAdded += (s, e) => added.Add(e.Annotation);

            SetMode(viewer, AnnotationMode.Square);
            Drag(viewer, 100, 200, 150, 230, 200, 300);
            SetMode(viewer, AnnotationMode.Circle);
            Drag(viewer, 300, 200, 400, 300);
            SetMode(viewer, AnnotationMode.Arrow);
            Drag(viewer, 100, 400, 200, 450);
            SetMode(viewer, AnnotationMode.Polygon);
            foreach (var (x, y) in new[] { (300, 400), (400, 400), (350, 480), (350, 480) })
                Drag(viewer, x, y);
            SetMode(viewer, AnnotationMode.None);

            Assert.Equal(new[] { "SquareAnnotation", "CircleAnnotation", "LineAnnotation", "PolygonAnnotation" }, added.Select(a => a.GetType().Name));
            var square = added[0].BoundingBox;
            Assert.InRange(square.X, 97, 101);
            Assert.InRange(square.Right, 199, 203);
            Assert.InRange(square.Y, 197, 201);
            Assert.Equal(LineEndingStyle.Open, ((LineAnnotation)added[2]).LineEndingStyle);
            var saved = SavedAnnotations(viewer);
            Assert.Equal(new[] { "/Square", "/Circle", "/Line", "/Polygon" }, saved.Select(a => a.Subtype));
            Assert.Equal(6, saved[3].Dictionary.Elements.GetArray("/Vertices")!.Elements.Count);
            Assert.Equal("/OpenArrow", saved[2].Dictionary.Elements.GetArray("/LE")!.Elements[1].ToString());
        }

        /// <summary>
        /// Two drags in one Ink session make a single InkAnnotation, with one entry per stroke both
        /// in PointsCollection and in /InkList. The saved /Rect spans both strokes, from near x 100
        /// to near x 320, with a few points of slack.
        /// </summary>
        [Fact]
        public void InkStrokesOfOneSessionAreSavedAsOneInk()
        {
            var viewer = Load(TestHost.Pdf(2));
            var added = new List<Annotation>();
            viewer.AnnotationAdded += (s, e) => added.Add(e.Annotation);

            SetMode(viewer, AnnotationMode.Ink);
            Drag(viewer, 100, 100, 150, 120, 200, 200);
            Drag(viewer, 300, 100, 320, 150);
            SetMode(viewer, AnnotationMode.None);

            var ink = Assert.IsType<InkAnnotation>(Assert.Single(added));
            Assert.Equal(2, ink.PointsCollection.Count);
            var saved = Assert.Single(SavedAnnotations(viewer));
            Assert.Equal("/Ink", saved.Subtype);
            Assert.Equal(2, saved.Dictionary.Elements.GetArray("/InkList")!.Elements.Count);
            Assert.InRange(saved.Rect.X1, 95, 101);
            Assert.InRange(saved.Rect.X2, 319, 325);
        }

        /// <summary>
        /// With the ink input mode set to Stylus, the finger input that Drag sends is expected to
        /// add no annotation.
        /// </summary>
        [Fact]
        public void InStylusModeAFingerDrawsNoInk()
        {
            var viewer = Load(TestHost.Pdf(2));
            viewer.AnnotationSettings.Ink.TouchScreenInputMode = TouchScreenInputMode.Stylus;

            SetMode(viewer, AnnotationMode.Ink);
            Drag(viewer, 100, 100, 150, 120, 200, 200);
            SetMode(viewer, AnnotationMode.None);

            Assert.Empty(viewer.Annotations);
        }

        /// <summary>
        /// The flattened square is left out of /Annots while the circle stays, and the page's
        /// resources are expected to hold at least one XObject.
        /// </summary>
        [Fact]
        public void AnAnnotationFlattenedOnSaveBecomesPageContent()
        {
            var viewer = Load(TestHost.Pdf(2));
            var square = new SquareAnnotation(new RectF(100, 150, 200, 80), 1) { FlattenOnSave = true };
            viewer.AddAnnotation(square);
            viewer.AddAnnotation(new CircleAnnotation(new RectF(50, 50, 60, 60), 1));
            Host.Pump(TimeSpan.FromMilliseconds(300));

            var page = SavedDocument(viewer).Pages[0];
            Assert.Equal(new[] { "/Circle" }, SavedAnnotations(viewer).Select(a => a.Subtype));
            Assert.NotEmpty(page.Resources.Elements.GetDictionary("/XObject")!.Elements);
        }

        /// <summary>
        /// The first stroke runs from x 100 to x 400 at y 200, in 61 points spaced 5 apart. A
        /// vertical eraser pass at x 250 splits it into two strokes with fewer points in total, and
        /// one undo restores the full point count. The second part draws a short two-point stroke
        /// as a separate ink annotation and erases across it. The test expects that annotation to
        /// be gone entirely, back after undo, and gone again after redo.
        /// </summary>
        [Fact]
        public void TheInkEraserCutsTheStrokeItCrossesAndUndoMendsIt()
        {
            var viewer = Load(TestHost.Pdf(2));
            SetMode(viewer, AnnotationMode.Ink);
            Drag(viewer, Enumerable.Range(0, 61).SelectMany(i => new double[] { 100 + (5 * i), 200 }).ToArray());
            SetMode(viewer, AnnotationMode.None);
            // This point total is the reference for the checks after erasing and after undo.
            var before = Assert.Single(viewer.Annotations.OfType<InkAnnotation>()).PointsCollection.Sum(s => s.Count);

            SetMode(viewer, AnnotationMode.InkEraser);
            Drag(viewer, 250, 150, 250, 200, 250, 250);
            SetMode(viewer, AnnotationMode.None);

            var strokes = viewer.Annotations.OfType<InkAnnotation>().SelectMany(i => i.PointsCollection).ToList();
            Assert.Equal(2, strokes.Count);
            Assert.True(strokes.Sum(s => s.Count) < before);
            Assert.True(viewer.UndoCommand.CanExecute(null));
            viewer.UndoCommand.Execute(null);
            Assert.Equal(before, viewer.Annotations.OfType<InkAnnotation>().Single().PointsCollection.Sum(s => s.Count));

            SetMode(viewer, AnnotationMode.Ink);
            Drag(viewer, 100, 400, 102, 400);
            SetMode(viewer, AnnotationMode.InkEraser);
            Drag(viewer, 101, 390, 101, 400, 101, 410);
            SetMode(viewer, AnnotationMode.None);
            Assert.Single(viewer.Annotations.OfType<InkAnnotation>());
            viewer.UndoCommand.Execute(null);
            Assert.Equal(2, viewer.Annotations.OfType<InkAnnotation>().Count());
            viewer.RedoCommand.Execute(null);
            Assert.Single(viewer.Annotations.OfType<InkAnnotation>());
        }

        /// <summary>
        /// Text selection is enabled at load so that drags in markup modes select text on the page.
        /// Each drag makes a one-point move before the longer one. The test then expects one
        /// annotation per mode. The highlight should start near x 72 and be saved with a single
        /// quad of eight numbers.
        /// </summary>
        [Fact]
        public void TextSelectedInAMarkupModeIsMarkedUp()
        {
            var viewer = Load(TestHost.Pdf(2), textSelection: true);
            var added = new List<Annotation>();
            viewer.AnnotationAdded += (s, e) => added.Add(e.Annotation);

            SetMode(viewer, AnnotationMode.Highlight);
            Drag(viewer, 74, 137, 75, 137, 110, 137);
            SetMode(viewer, AnnotationMode.Squiggly);
            Drag(viewer, 186, 137, 187, 137, 205, 137);
            SetMode(viewer, AnnotationMode.None);

            Assert.Equal(new[] { "HighlightAnnotation", "SquigglyAnnotation" }, added.Select(a => a.GetType().Name));
            var highlight = added[0].BoundingBox;
            Assert.InRange(highlight.X, 71, 73);
            Assert.InRange(highlight.Right, 110, 120);
            var saved = SavedAnnotations(viewer);
            Assert.Equal(new[] { "/Highlight", "/Squiggly" }, saved.Select(a => a.Subtype));
            Assert.Equal(8, saved[0].Dictionary.Elements.GetArray("/QuadPoints")!.Elements.Count);
        }

        /// <summary>
        /// A tap in FreeText mode raises FreeTextModalViewAppearing and shows a dialog. Its editor
        /// is taken as the first visible one with a parent, and its button is matched by either
        /// spelling of OK. Committing adds the annotation with the typed text and returns the mode
        /// to None. The annotation saves with that /Contents and a /Rect starting near the tapped
        /// x.
        /// </summary>
        [Fact]
        public void FreeTextTappedOnThePageTakesTheTextOfItsDialog()
        {
            var viewer = Load(TestHost.Pdf(2));
            bool appearing = false;
            viewer.FreeTextModalViewAppearing += (s, e) => appearing = true;

            SetMode(viewer, AnnotationMode.FreeText);
            Input(viewer, HostInputKind.Tap, 150, 300);
            Assert.True(appearing);
            var editor = Descendants(viewer).OfType<Editor>().First(e => e.IsVisible && e.Parent != null);
            editor.Text = "Hello there";
            var ok = Descendants(viewer).OfType<Button>().First(b => b.Text == "OK" || b.Text == "Ok");
            Host.Tap(ok);
            Host.Pump(TimeSpan.FromMilliseconds(300));

            var freeText = Assert.Single(viewer.Annotations.OfType<FreeTextAnnotation>());
            Assert.Equal("Hello there", freeText.Text);
            Assert.Equal(AnnotationMode.None, viewer.AnnotationMode);
            var saved = Assert.Single(SavedAnnotations(viewer));
            Assert.Equal("/FreeText", saved.Subtype);
            Assert.Equal("Hello there", saved.Dictionary.Elements.GetString("/Contents"));
            Assert.InRange(saved.Rect.X1, 145, 155);
        }

        /// <summary>
        /// Setting Cancel in the handler is expected to keep every element of type FreeTextDialog
        /// out of the tree.
        /// </summary>
        [Fact]
        public void AFreeTextModalViewHandlerThatCancelsKeepsTheBuiltInDialogClosed()
        {
            var viewer = Load(TestHost.Pdf(2));
            viewer.FreeTextModalViewAppearing += (s, e) => e.Cancel = true;

            SetMode(viewer, AnnotationMode.FreeText);
            Input(viewer, HostInputKind.Tap, 150, 300);
            Assert.DoesNotContain(Descendants(viewer), e => e.GetType().Name == "FreeTextDialog");
        }

        /// <summary>
        /// Unlike free text, the note already exists as soon as the page is tapped, before its
        /// dialog is filled in. Its text is set through the CustomizedEditor and the Insert button,
        /// and it saves as a /Text annotation.
        /// </summary>
        [Fact]
        public void AStickyNoteTappedOnThePageTakesTheTextOfItsDialog()
        {
            var viewer = Load(TestHost.Pdf(2));
            SetMode(viewer, AnnotationMode.StickyNote);
            Input(viewer, HostInputKind.Tap, 300, 400);

            var note = Assert.Single(viewer.Annotations.OfType<StickyNoteAnnotation>());
            var editor = Descendants(viewer).OfType<Editor>().First(e => e.IsVisible && e.GetType().Name == "CustomizedEditor");
            editor.Text = "Check this";
            var ok = Descendants(viewer).OfType<Button>().First(b => b.IsVisible && b.Text == "Insert");
            Host.Tap(ok);
            Host.Pump(TimeSpan.FromMilliseconds(300));

            Assert.Equal("Check this", note.Text);
            var saved = Assert.Single(SavedAnnotations(viewer));
            Assert.Equal("/Text", saved.Subtype);
            Assert.Equal("Check this", saved.Dictionary.Elements.GetString("/Contents"));
        }

        /// <summary>
        /// A standard stamp is chosen from the dialog's list and placed with a tap. A custom stamp
        /// is then made on the dialog's last tab, using two buttons found by their glyph text and a
        /// visible entry. That stamp is listed as HARNESS and placed with a second tap. Both stamps
        /// are expected centred on their taps and saved with an /AP appearance dictionary.
        /// </summary>
        [Fact]
        public void StandardAndCustomStampsAreSaved()
        {
            var viewer = Load(TestHost.Pdf(3));
            // Single throws unless exactly one StampViewDialog is in the tree at the time of the
            // call.
            View Dialog() => Descendants(viewer).OfType<View>().Single(e => e.GetType().Name == "StampViewDialog");
            void Tap(View view)
            {
                Host.Tap(view);
                Host.Pump(TimeSpan.FromMilliseconds(300));
            }
            // Taps the first toolbar item named Stamp whose view is visible; items whose view is
            // hidden are skipped.
            void TapStampItem() => Tap(Descendants(viewer).OfType<SfToolbar>().SelectMany(t => t.Items).First(i => i.Name == "Stamp" && i.View is { IsVisible: true }).View!);
            // Finds the list item that holds a label with exactly the given text.
            void TapListed(string text) => Tap(Descendants(Dialog()).OfType<ListViewItem>().First(i => Descendants(i).OfType<Label>().Any(l => l.Text == text)));

            TapStampItem();
            TapListed("APPROVED");
            Input(viewer, HostInputKind.Tap, 200, 200);
            TapStampItem();
            Assert.True(Dialog().IsVisible, "the first tap on Stamp after a placement opens the dialog");
            Tap(Descendants(Dialog()).OfType<SfTabItem>().Last());
            Tap(Descendants(Dialog()).OfType<Button>().First(b => b.Text == "\uE70D"));
            Descendants(viewer).OfType<Entry>().First(e => e.IsVisible).Text = "HARNESS";
            Tap(Descendants(viewer).OfType<Button>().First(b => b.Text == "\ue70c" && b.IsVisible));
            TapListed("HARNESS");
            Input(viewer, HostInputKind.Tap, 300, 400);

            Assert.Equal(new[] { 200.0, 300 }, viewer.Annotations.Select(a => Math.Round(Assert.IsType<StampAnnotation>(a).BoundingBox.Center.X)));
            var saved = SavedAnnotations(viewer);
            Assert.Equal(new[] { "/Stamp", "/Stamp" }, saved.Select(a => a.Subtype));
            Assert.All(saved, a => Assert.NotNull(a.Dictionary.Elements.GetDictionary("/AP")));
        }

        /// <summary>
        /// Two stamp sources must survive a save and reload. One comes from the file, with its
        /// picture two form XObjects deep. The other is added from an 8×4 blue PNG. After
        /// reloading, the file's /Rect comes back flipped (y = 842 − 650 = 192, size 100×50) and
        /// the added box comes back unchanged. The first pixel each view shows is red and then
        /// blue.
        /// </summary>
        [Fact]
        public void ImageStampsComeBackWhenTheSavedPdfIsLoadedAgain()
        {
            // A stamp made elsewhere: its appearance draws a form XObject that draws a red 2×1 image.
            var viewer = Load(TestHost.Pdf(3, build: document =>
            {
                // Builds a stream XObject with a 100×50 /BBox and an empty resource dictionary.
                // When drawn is given, it is registered under the resource name so the content's
                // Do operator can find it.
                PdfDictionary XObject(string subtype, byte[] data, string resource = "", PdfItem? drawn = null)
                {
                    var xobject = new PdfDictionary(document);
                    xobject.Elements["/Subtype"] = new PdfName(subtype);
                    xobject.Elements["/BBox"] = Numbers(document, 0, 0, 100, 50);
                    xobject.Elements["/Resources"] = new PdfDictionary(document);
                    if (drawn != null)
                        xobject.Elements.GetDictionary("/Resources")!.Elements["/XObject"] = new PdfDictionary(document) { Elements = { [resource] = drawn } };
                    xobject.CreateStream(data);
                    document.Internals.AddObject(xobject);
                    return xobject;
                }
                var image = XObject("/Image", new byte[] { 255, 0, 0, 255, 0, 0 });
                image.Elements["/Width"] = new PdfInteger(2);
                image.Elements["/Height"] = new PdfInteger(1);
                image.Elements["/ColorSpace"] = new PdfName("/DeviceRGB");
                image.Elements["/BitsPerComponent"] = new PdfInteger(8);
                // The form scales the unit-sized image to 100×50 with cm before drawing it, inside
                // q/Q so the scaling does not leak out.
                var form = XObject("/Form", System.Text.Encoding.ASCII.GetBytes("q 100 0 0 50 0 0 cm /Im0 Do Q"), "/Im0", image.Reference);
                // The normal appearance only invokes the form, so the image is reached through two
                // levels of resources.
                var normal = XObject("/Form", System.Text.Encoding.ASCII.GetBytes("/Fm0 Do"), "/Fm0", form.Reference);
                Annot(document, document.Pages[0], "/Stamp", 100, 600, 200, 650).Elements["/AP"] = new PdfDictionary(document) { Elements = { ["/N"] = normal.Reference } };
            }));
            Assert.IsType<StampAnnotation>(Assert.Single(viewer.Annotations));
            var bitmap = new SkiaSharp.SKBitmap(8, 4);
            bitmap.Erase(SkiaSharp.SKColors.Blue);
            // The added stamp is built from the PNG bytes of an 8×4 bitmap erased to blue.
            viewer.AddAnnotation(new StampAnnotation(new MemoryStream(SkiaSharp.SKImage.FromBitmap(bitmap).Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray()), 1, new RectF(300, 300, 80, 40)));
            Host.Pump(TimeSpan.FromMilliseconds(300));
            var saved = new MemoryStream();
            viewer.SaveDocument(saved);

            var reloaded = Load(saved.ToArray());
            var bounds = reloaded.Annotations.Select(a => Assert.IsType<StampAnnotation>(a).BoundingBox);
            Assert.Equal(new[] { (100.0, 192.0, 100.0, 50.0), (300, 300, 80, 40) }, bounds.Select(b => (Math.Round(b.X), Math.Round(b.Y), Math.Round(b.Width), Math.Round(b.Height))));
            // Stamp views can appear after the annotations load, so the test waits until both
            // exist.
            Assert.True(Host.WaitFor(() => Descendants(reloaded).Count(e => e.GetType().Name == "StampAnnotationView") == 2, TestHost.Timeout));
            var shown = Descendants(reloaded).Where(e => e.GetType().Name == "StampAnnotationView").Select(v =>
            {
                var image = ((StreamImageSource)Descendants(v).OfType<Image>().Single().Source!).Stream!(CancellationToken.None).Result!;
                // Decoding reads from the current position, so the stream is rewound first.
                image.Position = 0;
                return SkiaSharp.SKBitmap.Decode(image).GetPixel(0, 0);
            });
            Assert.Equal(new[] { SkiaSharp.SKColors.Red, SkiaSharp.SKColors.Blue }, shown);
        }

        /// <summary>
        /// Typing a name on the dialog's Type tab and pressing Create raises SignatureCreated. The
        /// next tap places the signature as a StampAnnotation with IsSignature set, centred within
        /// five points of the tap. On save it leaves no entry in /Annots, and the page is expected
        /// to gain XObject resources.
        /// </summary>
        [Fact]
        public void ASignatureTypedInItsDialogIsPlacedWhereThePageIsTapped()
        {
            var viewer = Load(TestHost.Pdf(2));
            bool created = false;
            viewer.SignatureCreated += (s, e) => created = true;
            Button Button(string text) => Descendants(viewer).OfType<Button>().First(b => b.Text == text && b.IsVisible);

            SetMode(viewer, AnnotationMode.Signature);
            Host.Tap(Button("Type"));
            Descendants(viewer).OfType<Entry>().First(e => e.IsVisible).Text = "J. Smith";
            Host.Tap(Button("Create"));
            Host.Pump(TimeSpan.FromMilliseconds(300));
            Assert.True(created);
            Input(viewer, HostInputKind.Tap, 200, 300);

            var stamp = Assert.IsType<StampAnnotation>(Assert.Single(viewer.Annotations));
            Assert.True(stamp.IsSignature);
            Assert.InRange(stamp.BoundingBox.Center.X, 195, 205);
            Assert.InRange(stamp.BoundingBox.Center.Y, 295, 305);
            // a placed signature is flattened into the page on save
            var page = SavedDocument(viewer).Pages[0];
            Assert.Equal(0, page.Annotations.Count);
            Assert.NotEmpty(page.Resources.Elements.GetDictionary("/XObject")!.Elements);
        }

        /// <summary>
        /// Selecting the ink while the square is selected deselects the square first, and
        /// DeselectAnnotation raises its own event. The final tap at (150, 842 − 550) = (150, 292)
        /// hits the centre of the square, whose box is 100, 242, 100×100, so it selects the square
        /// by touch.
        /// </summary>
        [Fact]
        public void SelectAndDeselectRaiseTheirEvents()
        {
            var viewer = Load(PdfWithAnnotations());
            var square = viewer.Annotations.OfType<SquareAnnotation>().Single();
            var ink = viewer.Annotations.OfType<InkAnnotation>().Single();
            var events = new List<string>();
            viewer.AnnotationSelected += (s, e) => events.Add("selected " + e.Annotation.GetType().Name);
            viewer.AnnotationDeselected += (s, e) => events.Add("deselected " + e.Annotation.GetType().Name);

            viewer.SelectAnnotation(square);
            Host.Pump(TimeSpan.FromMilliseconds(300));
            Assert.True(square.IsSelected);
            viewer.SelectAnnotation(ink);
            Host.Pump(TimeSpan.FromMilliseconds(300));
            viewer.DeselectAnnotation(ink);
            Host.Pump(TimeSpan.FromMilliseconds(300));
            Input(viewer, HostInputKind.Tap, 150, 842 - 550);

            Assert.Equal(new[] { "selected SquareAnnotation", "deselected SquareAnnotation", "selected InkAnnotation", "deselected InkAnnotation", "selected SquareAnnotation" }, events);
            Assert.False(ink.IsSelected);
            Assert.True(square.IsSelected);
        }

        /// <summary>
        /// Setting Color counts as an edit: it raises AnnotationEdited, enables undo and saves as
        /// /C 0 1 0 for lime. Undo restores the blue that the file gave the square (/C 0 0 1), and
        /// redo reapplies lime.
        /// </summary>
        [Fact]
        public void AnEditIsReportedAndUndoneAndRedone()
        {
            var viewer = Load(PdfWithAnnotations());
            var square = viewer.Annotations.OfType<SquareAnnotation>().Single();
            var edited = new List<Annotation>();
            viewer.AnnotationEdited += (s, e) => edited.Add(e.Annotation);
            // Annotations that came from the file leave nothing to undo.
            Assert.False(viewer.UndoCommand.CanExecute(null));

            square.Color = Colors.Lime;
            Host.Pump(TimeSpan.FromMilliseconds(300));

            Assert.Equal(new Annotation[] { square }, edited);
            Assert.True(viewer.UndoCommand.CanExecute(null));
            Assert.False(viewer.RedoCommand.CanExecute(null));
            var color = SavedAnnotations(viewer).Single(a => a.Subtype == "/Square").Dictionary.Elements.GetArray("/C")!;
            Assert.Equal(new[] { 0.0, 1, 0 }, Enumerable.Range(0, 3).Select(i => Math.Round(color.Elements.GetReal(i), 2)));
            viewer.UndoCommand.Execute(null);
            Assert.Equal(Colors.Blue, square.Color);
            Assert.True(viewer.RedoCommand.CanExecute(null));
            viewer.RedoCommand.Execute(null);
            Assert.Equal(Colors.Lime, square.Color);
        }

        /// <summary>
        /// A tap at the square's centre selects it. Dragging from that point by (50, 50), with a
        /// one-point first move, shifts its box from 100, 242 to 150, 292 at the same size. The
        /// saved /Rect follows: x from 150 to 250, and y from 842 − 392 = 450 to 842 − 292 = 550.
        /// </summary>
        [Fact]
        public void ASelectedAnnotationDraggedByTouchMovesAndIsSavedThere()
        {
            var viewer = Load(PdfWithAnnotations());
            var square = viewer.Annotations.OfType<SquareAnnotation>().Single();
            var edited = new List<Annotation>();
            viewer.AnnotationEdited += (s, e) => edited.Add(e.Annotation);

            Input(viewer, HostInputKind.Tap, 150, 292);
            Assert.True(square.IsSelected);
            Drag(viewer, 150, 292, 151, 293, 170, 312, 200, 342);

            Assert.Contains(square, edited);
            Assert.Equal(new[] { 150, 292, 100, 100f }, new[] { square.BoundingBox.X, square.BoundingBox.Y, square.BoundingBox.Width, square.BoundingBox.Height }.Select(v => MathF.Round(v)));
            var saved = SavedAnnotations(viewer).Single(a => a.Subtype == "/Square");
            Assert.Equal(new[] { 150, 842 - 392, 250, 842 - 292.0 }, new[] { saved.Rect.X1, saved.Rect.Y1, saved.Rect.X2, saved.Rect.Y2 }.Select(v => Math.Round(v)));
        }

        /// <summary>
        /// Removing the square leaves five of the six annotations. One undo reverses only the
        /// RemoveAllAnnotationsCommand, so five come back, not six.
        /// </summary>
        [Fact]
        public void RemovedAnnotationsAreGoneFromTheSavedPdfUntilUndone()
        {
            var viewer = Load(PdfWithAnnotations());
            var removed = new List<Annotation>();
            viewer.AnnotationRemoved += (s, e) => removed.Add(e.Annotation);
            var square = viewer.Annotations.OfType<SquareAnnotation>().Single();

            viewer.RemoveAnnotation(square);
            Assert.Equal(new Annotation[] { square }, removed);
            Assert.DoesNotContain(square, viewer.Annotations);
            Assert.DoesNotContain(SavedAnnotations(viewer), a => a.Subtype == "/Square");
            Assert.Equal(5, SavedAnnotations(viewer).Count);

            viewer.RemoveAllAnnotationsCommand.Execute(null);
            Assert.Empty(viewer.Annotations);
            Assert.Empty(SavedAnnotations(viewer));

            viewer.UndoCommand.Execute(null);
            Host.Pump(TimeSpan.FromMilliseconds(300));
            Assert.Equal(5, viewer.Annotations.Count);
            Assert.Equal(5, SavedAnnotations(viewer).Count);
        }

        /// <summary>
        /// A locked annotation keeps its colour and stays in the collection, and
        /// AnnotationSettings.IsLocked extends that to every annotation; no edit or removal events
        /// are raised. Clearing the setting lets RemoveAllAnnotations take the five unlocked
        /// annotations. The square remains because it is still locked on its own.
        /// </summary>
        [Fact]
        public void LockedAnnotationsRefuseEditsAndRemoval()
        {
            var viewer = Load(PdfWithAnnotations());
            var square = viewer.Annotations.OfType<SquareAnnotation>().Single();
            var ink = viewer.Annotations.OfType<InkAnnotation>().Single();
            square.IsLocked = true;
            int edits = 0, removals = 0;
            viewer.AnnotationEdited += (s, e) => edits++;
            viewer.AnnotationRemoved += (s, e) => removals++;

            square.Color = Colors.Lime;
            viewer.RemoveAnnotation(square);
            Assert.Equal(Colors.Blue, square.Color);
            Assert.Contains(square, viewer.Annotations);

            viewer.AnnotationSettings.IsLocked = true;
            ink.Color = Colors.Lime;
            viewer.RemoveAllAnnotations();
            Assert.Equal(Colors.Blue, ink.Color);
            Assert.Equal(6, viewer.Annotations.Count);
            Assert.Equal((0, 0), (edits, removals));

            viewer.AnnotationSettings.IsLocked = false;
            viewer.RemoveAllAnnotations();
            Assert.Equal(new[] { "SquareAnnotation" }, viewer.Annotations.Select(a => a.GetType().Name));
        }
    }
}
