/*
 * Tests how the viewer handles form fields, using a one-page PDF that FormPdf builds with
 * PDFsharp. The tests cover reading fields, changing them in code or by tapping their views, undo
 * and redo, clearing, the read-only and hidden flags, saving, and moving form data and annotations
 * between viewers. Each test builds bytes with FormPdf and passes them to Load, which waits until
 * all seven fields are read, then finds fields by name with Field<T>. Tap tests find the control's
 * internal views by type name through Tree. Saved output is read back with PDFsharp through
 * SaveAndRead and SavedValue, and Values turns a whole form into strings that can be compared.
 */
using Microsoft.Maui.StandIn;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using Syncfusion.Maui.PdfViewer.Internal;
using Syncfusion.Pdf.Parsing;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text;
using Xunit;

namespace Syncfusion.Maui.PdfViewer.Tests
{
    public class FormTests
    {
        /// <summary>A one-page form: text "name", check box "agree", radio group "size" (S/M/L), combo "city",
        /// list "colors", signature "sign" and push button "reset". <paramref name="textFlags"/> are the /Ff of "name",
        /// <paramref name="textAnnotFlags"/> the /F of its widget, <paramref name="sizeFlags"/> the /Ff of "size" (without the radio flag a group of check boxes).</summary>
        private static byte[] FormPdf(int textFlags = 0, int textAnnotFlags = 4, int sizeFlags = 1 << 15) => TestHost.Pdf(1, build: document =>
        {
            // Most fields below are their own widget annotation, with field and widget keys in one
            // dictionary. The radio group is the exception: its widgets are kids with a /Parent.
            // Every widget goes into the page's /Annots, and every top-level field goes into
            // /AcroForm /Fields.
            var page = document.Pages[0];
            var annots = new PdfArray(document);
            page.Elements["/Annots"] = annots;
            var fields = new PdfArray(document);
            var acroForm = new PdfDictionary(document);
            acroForm.Elements["/Fields"] = fields;
            // The viewer looks for form fields through the catalog's /AcroForm entry, so the
            // fields must be attached here.
            document.Internals.Catalog.Elements["/AcroForm"] = acroForm;

            // AddObject makes each dictionary an indirect object, so its Reference can be put into
            // /Annots, /Fields, /Kids and /Parent.
            PdfDictionary Dict(params (string Key, PdfItem Value)[] entries)
            {
                var d = new PdfDictionary(document);
                foreach (var (key, value) in entries)
                    d.Elements[key] = value;
                document.Internals.AddObject(d);
                return d;
            }
            // The box is 200 units wide and 20 high, with its top edge at top. For example, top
            // 650 gives [72 630 272 650].
            PdfArray Rect(double top) => new PdfArray(document, new PdfReal(72), new PdfReal(top - 20), new PdfReal(272), new PdfReal(top));
            PdfDictionary Stream()
            {
                var s = Dict();
                // "q Q" only saves and restores the graphics state, so each appearance stream is
                // valid but draws nothing.
                s.CreateStream(Encoding.ASCII.GetBytes("q Q"));
                return s;
            }
            // Appearance states for a button: the on state is keyed by its export name (/Yes, /S,
            // /M, /L), and the off state by /Off.
            PdfDictionary States(string on) => new PdfDictionary(document)
            {
                Elements = { [on] = Stream().Reference, ["/Off"] = Stream().Reference }
            };
            // The caller's entries are set first, and the fixed annotation keys then override
            // them. /F falls back to 4 (the Print flag) only when the caller gave none, which lets
            // textAnnotFlags pass 2 (the Hidden flag) instead.
            PdfDictionary Widget(double top, params (string Key, PdfItem Value)[] entries)
            {
                var w = Dict(entries);
                w.Elements["/Type"] = new PdfName("/Annot");
                w.Elements["/Subtype"] = new PdfName("/Widget");
                w.Elements["/Rect"] = Rect(top);
                if (!w.Elements.ContainsKey("/F"))
                    w.Elements["/F"] = new PdfInteger(4);
                w.Elements["/P"] = page.Reference;
                annots.Elements.Add(w.Reference);
                return w;
            }
            void Field(PdfDictionary field) => fields.Elements.Add(field.Reference);

            // Text field "name" starts with "Ann". Its /Ff and /F come from the parameters, which
            // lets tests make it read-only (1) or hidden (2).
            Field(Widget(650, ("/FT", new PdfName("/Tx")), ("/T", new PdfString("name")), ("/V", new PdfString("Ann")),
                ("/Ff", new PdfInteger(textFlags)), ("/F", new PdfInteger(textAnnotFlags))));
            // Check box "agree" starts unchecked (/V and /AS are /Off), and its on state is /Yes.
            Field(Widget(620, ("/FT", new PdfName("/Btn")), ("/T", new PdfString("agree")), ("/V", new PdfName("/Off")),
                ("/AS", new PdfName("/Off")), ("/AP", new PdfDictionary(document) { Elements = { ["/N"] = States("/Yes") } })));
            // By default sizeFlags is 1 << 15, the Radio flag, and the group's value is /M. With 0
            // the group becomes check boxes; with 1 it is read-only and not a radio group.
            var radio = Dict(("/FT", new PdfName("/Btn")), ("/T", new PdfString("size")), ("/Ff", new PdfInteger(sizeFlags)), ("/V", new PdfName("/M")));
            var kids = new PdfArray(document);
            radio.Elements["/Kids"] = kids;
            double top = 590;
            foreach (var option in new[] { "S", "M", "L" })
            {
                // top is lowered before each use, so the kids S, M and L sit at tops 565, 540 and
                // 515. Only M's widget is in its on state, to match /V.
                var kid = Widget(top -= 25, ("/Parent", radio.Reference), ("/AS", new PdfName(option == "M" ? "/M" : "/Off")),
                    ("/AP", new PdfDictionary(document) { Elements = { ["/N"] = States("/" + option) } }));
                kids.Elements.Add(kid.Reference);
            }
            Field(radio);
            // 1 << 17 is the Combo flag, so "city" is a combo box starting at "Rome". "colors"
            // below has no /Ff, so it is a list box.
            Field(Widget(480, ("/FT", new PdfName("/Ch")), ("/T", new PdfString("city")), ("/Ff", new PdfInteger(1 << 17)),
                ("/Opt", new PdfArray(document, new PdfString("Oslo"), new PdfString("Rome"), new PdfString("Lima"))), ("/V", new PdfString("Rome"))));
            Field(Widget(440, ("/FT", new PdfName("/Ch")), ("/T", new PdfString("colors")),
                ("/Opt", new PdfArray(document, new PdfString("Red"), new PdfString("Green"), new PdfString("Blue"))), ("/V", new PdfString("Blue"))));
            Field(Widget(400, ("/FT", new PdfName("/Sig")), ("/T", new PdfString("sign"))));
            // 1 << 16 is the Pushbutton flag, so "reset" is a button with no value.
            Field(Widget(360, ("/FT", new PdfName("/Btn")), ("/T", new PdfString("reset")), ("/Ff", new PdfInteger(1 << 16))));
        });

        /// <summary>Loads <paramref name="pdf"/> and waits until its fields (read in the background) are all there.</summary>
        private static SfPdfViewer Load(byte[] pdf)
        {
            var viewer = TestHost.LoadViewer(pdf);
            // Seven is the number of top-level fields FormPdf writes, so a form with a different
            // count would make this wait assertion fail.
            Assert.True(Host.WaitFor(() => viewer.FormFields.Count == 7, TestHost.Timeout));
            return viewer;
        }

        /// <summary>
        /// Single throws if no field, or more than one, has the name, and IsType fails the test if
        /// the field is of another class.
        /// </summary>
        private static T Field<T>(SfPdfViewer viewer, string name) where T : FormField =>
            Assert.IsType<T>(viewer.FormFields.Single(f => f.Name == name));

        /// <summary>The element and all elements below it.</summary>
        private static IEnumerable<Element> Tree(Element root)
        {
            yield return root;
            // The first matching case picks how an element's children are reached. OfType<Element>
            // below then drops null Content values and children that are not elements.
            IEnumerable<object?> children = root switch
            {
                Syncfusion.Maui.Core.SfView view => view.Children,
                Layout layout => layout.Children,
                ContentView content => new[] { content.Content },
                Border border => new[] { border.Content },
                ScrollView scroll => new[] { scroll.Content },
                ContentPage page => new[] { page.Content },
                _ => Array.Empty<object>(),
            };
            foreach (var child in children.OfType<Element>().ToList())
                foreach (var element in Tree(child))
                    yield return element;
        }

        /// <summary>The shown view of the control's own (internal) type <paramref name="typeName"/>.</summary>
        private static View Shown(SfPdfViewer viewer, string typeName) =>
            Tree(viewer).OfType<View>().Single(v => v.GetType().Name == typeName && v.IsVisible && v.Parent != null);

        /// <summary>The view the page shows for the (first widget of the) field <paramref name="name"/>, laid out.</summary>
        private static View WidgetView(SfPdfViewer viewer, string name)
        {
            var field = viewer.FormFields.Single(f => f.Name == name);
            View? view = null;
            // Widget views may appear only after the pages are laid out, so the lookup is retried.
            // A view matches when its type name ends in "WidgetView" and its non-public Widget
            // property, read by reflection, belongs to this field. FirstOrDefault gives the first
            // widget, so for "size" that is option S.
            Assert.True(Host.WaitFor(() => (view = Tree(viewer).OfType<View>().FirstOrDefault(v => v.GetType().Name.EndsWith("WidgetView")
                && v.GetType().GetProperty("Widget", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(v) is Widget w && w.Field == field)) != null, TestHost.Timeout));
            // The found view is laid out and the host is pumped for a second, so it has a size and
            // position before it is tapped or read.
            Host.Layout(viewer);
            Host.Pump(TimeSpan.FromSeconds(1));
            return view!;
        }

        /// <summary>Taps the view of the field <paramref name="name"/>, as a finger on it would.</summary>
        private static void TapField(SfPdfViewer viewer, string name)
        {
            Host.Tap(WidgetView(viewer, name));
            // Pumping after the tap gives the viewer's handlers time to open dialogs or apply the
            // new value before the test checks.
            Host.Pump(TimeSpan.FromSeconds(1));
        }

        /// <summary>The values of all fields, by name.</summary>
        private static Dictionary<string, string> Values(SfPdfViewer viewer) => viewer.FormFields.ToDictionary(f => f.Name, f => f switch
        {
            TextFormField text => text.Text,
            CheckboxFormField check => check.IsChecked.ToString(),
            RadioButtonFormField radio => radio.SelectedItem,
            ComboBoxFormField combo => combo.SelectedItem,
            ListBoxFormField list => string.Join(",", list.SelectedItems),
            _ => string.Empty,
        });

        /// <summary>Gives every field a value other than its first.</summary>
        private static void Fill(SfPdfViewer viewer)
        {
            // Each of the five fields that hold a value gets one that differs from what FormPdf
            // loads, so each assignment is one change. The signature and button fields are left
            // alone.
            Field<TextFormField>(viewer, "name").Text = "Bo";
            Field<CheckboxFormField>(viewer, "agree").IsChecked = true;
            Field<RadioButtonFormField>(viewer, "size").SelectedItem = "L";
            Field<ComboBoxFormField>(viewer, "city").SelectedItem = "Lima";
            Field<ListBoxFormField>(viewer, "colors").SelectedItems = new ObservableCollection<string> { "Green" };
        }

        /// <summary>Saves the viewer's document and reads it back with PDFsharp.</summary>
        private static PdfDocument SaveAndRead(SfPdfViewer viewer)
        {
            var saved = new MemoryStream();
            viewer.SaveDocument(saved);
            // The stream is rewound after saving so that PDFsharp reads it from the start.
            saved.Position = 0;
            return PdfReader.Open(saved, PdfDocumentOpenMode.Import);
        }

        /// <summary>The value (/V) of a top-level field of a saved PDF.</summary>
        private static string? SavedValue(PdfDocument document, string name)
        {
            // Only top-level fields are searched, each expected as an indirect reference. A PDF
            // without /AcroForm or /Fields throws here rather than returning null.
            var fields = document.Internals.Catalog.Elements.GetDictionary("/AcroForm")!.Elements.GetArray("/Fields")!;
            for (int i = 0; i < fields.Elements.Count; i++)
            {
                var field = (PdfDictionary)((PdfReference)fields.Elements[i]).Value;
                if (field.Elements.GetString("/T") == name)
                {
                    var value = field.Elements["/V"];
                    // /V may be indirect, so it is resolved first. Names keep their leading slash
                    // (for example "/L"), arrays are joined with commas, and a missing or other
                    // value gives null.
                    return (value is PdfReference r ? r.Value : value) switch
                    {
                        PdfString text => text.Value,
                        PdfName state => state.Value,
                        PdfArray items => string.Join(",", items.Elements.OfType<PdfString>().Select(t => t.Value)),
                        _ => null,
                    };
                }
            }
            return null;
        }

        [Fact]
        public void TheFieldsOfALoadedFormAreReadWithTheirValues()
        {
            var viewer = Load(FormPdf());

            Assert.Equal(7, viewer.FormFields.Count);
            Assert.Equal("Ann", Field<TextFormField>(viewer, "name").Text);
            Assert.False(Field<CheckboxFormField>(viewer, "agree").IsChecked);
            var size = Field<RadioButtonFormField>(viewer, "size");
            Assert.Equal(new[] { "S", "M", "L" }, size.Items);
            Assert.Equal("M", size.SelectedItem);
            var city = Field<ComboBoxFormField>(viewer, "city");
            Assert.Equal(new[] { "Oslo", "Rome", "Lima" }, city.Items);
            Assert.Equal("Rome", city.SelectedItem);
            Assert.Equal(new[] { "Blue" }, Field<ListBoxFormField>(viewer, "colors").SelectedItems);
            Field<SignatureFormField>(viewer, "sign");
            Field<ButtonFormField>(viewer, "reset");
            // PageNumber counts from 1, so fields on PDFsharp page index 0 report 1.
            Assert.All(viewer.FormFields, f => Assert.Equal(1, f.PageNumber));
        }

        [Fact]
        public void ValuesChangedThroughTheFieldsRaiseValueChangedAndAreSaved()
        {
            var viewer = Load(FormPdf());
            var changed = new List<object>();
            // The sender is stored to check that the viewer, not the field, raises the event.
            viewer.FormFieldValueChanged += (s, e) => changed.Add(s!);

            Fill(viewer);

            // Fill changes five fields, so five events are expected.
            Assert.Equal(5, changed.Count);
            Assert.All(changed, s => Assert.Same(viewer, s));
            // A red background is saved as the widget's /MK /BG, [1 0 0]. A fully transparent
            // colour leaves no /BG at all, as checked below.
            Field<TextFormField>(viewer, "name").Widgets[0].BackgroundColor = Colors.Red;
            Field<ButtonFormField>(viewer, "reset").Widgets[0].BackgroundColor = Colors.White.WithAlpha(0);
            var saved = SaveAndRead(viewer);
            PdfArray? Background(string name) => saved.Pages[0].Elements.GetArray("/Annots")!.Elements.Select(a => (PdfDictionary)((PdfReference)a).Value)
                .Single(w => w.Elements.GetString("/T") == name).Elements.GetDictionary("/MK")?.Elements.GetArray("/BG");
            Assert.Equal(new[] { 1.0, 0, 0 }, Enumerable.Range(0, 3).Select(Background("name")!.Elements.GetReal));
            Assert.Null(Background("reset"));
            Assert.Equal("Bo", SavedValue(saved, "name"));
            // Buttons are saved by state name: the check box as its on state /Yes, the radio group
            // as the chosen option /L.
            Assert.Equal("/Yes", SavedValue(saved, "agree"));
            Assert.Equal("/L", SavedValue(saved, "size"));
            Assert.Equal("Lima", SavedValue(saved, "city"));
            Assert.Equal("Green", SavedValue(saved, "colors"));
        }

        [Fact]
        public void TappingAComboBoxOpensItsListAndTheItemChosenThereIsApplied()
        {
            var viewer = Load(FormPdf());
            int changes = 0;
            viewer.FormFieldValueChanged += (s, e) => changes++;

            TapField(viewer, "city");
            var dialog = Shown(viewer, "ComboBoxFormFieldListDialog");
            // Choosing "Lima" in the list applies nothing by itself; the value changes only on OK,
            // which gives one change event.
            Host.Tap(Tree(dialog).OfType<Label>().Single(l => l.Text == "Lima"));
            Host.Tap(Tree(dialog).OfType<Button>().Single(b => b.Text == "OK"));
            Host.Pump(TimeSpan.FromSeconds(1));

            Assert.Equal("Lima", Field<ComboBoxFormField>(viewer, "city").SelectedItem);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void TappingACheckBoxAndARadioOptionChangesThemAndUndoRevertsEach()
        {
            var viewer = Load(FormPdf());
            int changes = 0;
            viewer.FormFieldValueChanged += (s, e) => changes++;

            TapField(viewer, "agree");
            // The tap lands on the first radio widget, which is option S, so the selection moves
            // from M to S.
            TapField(viewer, "size");

            Assert.True(Field<CheckboxFormField>(viewer, "agree").IsChecked);
            Assert.Equal("S", Field<RadioButtonFormField>(viewer, "size").SelectedItem);
            Assert.Equal(2, changes);
            // Undo goes in reverse order: the radio change is undone first, then the check box.
            viewer.UndoCommand.Execute(null);
            Assert.Equal("M", Field<RadioButtonFormField>(viewer, "size").SelectedItem);
            viewer.UndoCommand.Execute(null);
            Assert.False(Field<CheckboxFormField>(viewer, "agree").IsChecked);
        }

        [Fact]
        public void TextTypedIntoATextFieldIsTakenWhenItLosesFocus()
        {
            var viewer = Load(FormPdf());
            var focused = new List<FormField>();
            viewer.FormFieldFocusChanged += (s, e) => focused.Add(e.FormField);
            var changed = new List<(string, object?, object?)>();
            viewer.FormFieldValueChanged += (s, e) => changed.Add((e.FormField.Name, e.OldValue, e.NewValue));
            // Tapping the text field gives it focus, and Unfocus below takes it away, so the focus
            // list is expected to hold "name" twice.
            TapField(viewer, "name");
            var entry = Tree(WidgetView(viewer, "name")).OfType<Entry>().Single();

            entry.Text = "Bo";
            entry.Unfocus();
            Host.Pump(TimeSpan.FromSeconds(1));

            Assert.Equal("Bo", Field<TextFormField>(viewer, "name").Text);
            // The single event carries the old and new text, "Ann" and "Bo".
            Assert.Equal(("name", (object?)"Ann", (object?)"Bo"), Assert.Single(changed));
            Assert.Equal(new[] { Field<TextFormField>(viewer, "name"), Field<TextFormField>(viewer, "name") }, focused);
        }

        [Fact]
        public void TappingAListBoxOpensItsListAndTheItemChosenThereIsApplied()
        {
            var viewer = Load(FormPdf());

            TapField(viewer, "colors");
            var dialog = Shown(viewer, "ListBoxFormFieldListDialog");
            // As with the combo box, the choice is applied only when OK is pressed.
            Host.Tap(Tree(dialog).OfType<Label>().Single(l => l.Text == "Green"));
            Host.Tap(Tree(dialog).OfType<Button>().Single(b => b.Text == "OK"));
            Host.Pump(TimeSpan.FromSeconds(1));

            Assert.Equal(new[] { "Green" }, Field<ListBoxFormField>(viewer, "colors").SelectedItems);
        }

        [Fact]
        public void TappingASignatureFieldOpensTheSignatureView()
        {
            var viewer = Load(FormPdf());
            int appearing = 0;
            viewer.SignatureModalViewAppearing += (s, e) => appearing++;

            TapField(viewer, "sign");

            // One tap should raise SignatureModalViewAppearing exactly once.
            Assert.Equal(1, appearing);
        }

        [Fact]
        public void AReadOnlyFieldKeepsItsValue()
        {
            // textFlags 1 sets the ReadOnly bit, so the assignment below is ignored, raises no
            // event and leaves the saved value as it was.
            var viewer = Load(FormPdf(textFlags: 1));
            int changes = 0;
            viewer.FormFieldValueChanged += (s, e) => changes++;
            var name = Field<TextFormField>(viewer, "name");

            name.Text = "Bo";

            Assert.True(name.ReadOnly);
            Assert.Equal("Ann", name.Text);
            Assert.Equal(0, changes);
            Assert.Equal("Ann", SavedValue(SaveAndRead(viewer), "name"));
            // sizeFlags 1 makes "size" a read-only group without the Radio flag, and its saved
            // value stays /M.
            Assert.Equal("/M", SavedValue(SaveAndRead(Load(FormPdf(sizeFlags: 1))), "size"));
        }

        [Fact]
        public void AHiddenFieldIsNotShownUntilItIsMadeVisibleAndThatIsSaved()
        {
            // textAnnotFlags 2 sets the Hidden annotation flag in place of the default 4.
            var viewer = Load(FormPdf(textAnnotFlags: 2));
            var name = Field<TextFormField>(viewer, "name");
            var view = WidgetView(viewer, "name");
            Assert.True(name.IsHidden);
            Assert.False(view.IsVisible);

            name.IsHidden = false;
            Host.Pump(TimeSpan.FromSeconds(1));

            Assert.True(view.IsVisible);
            var saved = SaveAndRead(viewer);
            var widget = saved.Pages[0].Elements.GetArray("/Annots")!.Elements.Select(a => (PdfDictionary)((PdfReference)a).Value)
                .Single(w => w.Elements.GetString("/T") == "name");
            // After the field is made visible, the saved widget no longer has the Hidden bit (2)
            // set.
            Assert.Equal(0, widget.Elements.GetInteger("/F") & 2);
        }

        [Fact]
        public void ClearFormDataResetsEveryFieldAndUndoBringsTheValuesBack()
        {
            var viewer = Load(FormPdf());
            Fill(viewer);
            var filled = Values(viewer);

            viewer.ClearFormData();

            // Clearing empties text, unchecks the check box, and resets radio, combo and list
            // fields to their first item ("S", "Oslo", "Red").
            Assert.Equal(new Dictionary<string, string> { ["name"] = "", ["agree"] = "False", ["size"] = "S", ["city"] = "Oslo", ["colors"] = "Red",
                ["sign"] = "", ["reset"] = "" }, Values(viewer));
            viewer.UndoCommand.Execute(null);
            Assert.Equal(filled, Values(viewer));
            // With the item lists emptied there is no first item, so clearing leaves an empty
            // selection instead.
            Field<ComboBoxFormField>(viewer, "city").Items.Clear();
            Field<RadioButtonFormField>(viewer, "size").Items.Clear();
            Field<ListBoxFormField>(viewer, "colors").Items.Clear();
            viewer.ClearFormData();
            Assert.Equal("", Field<ComboBoxFormField>(viewer, "city").SelectedItem);
            Assert.Equal("", Field<RadioButtonFormField>(viewer, "size").SelectedItem);
            Assert.Empty(Field<ListBoxFormField>(viewer, "colors").SelectedItems);
        }

        [Fact]
        public void AFormEditIsUndoneAndRedone()
        {
            var viewer = Load(FormPdf());
            var name = Field<TextFormField>(viewer, "name");
            name.Text = "Bo";

            viewer.UndoCommand.Execute(null);
            Assert.Equal("Ann", name.Text);
            viewer.RedoCommand.Execute(null);
            Assert.Equal("Bo", name.Text);
        }

        /// <summary>
        /// The test runs once for each of the four data formats.
        /// </summary>
        [Theory]
        [InlineData(DataFormat.Xfdf)]
        [InlineData(DataFormat.Fdf)]
        [InlineData(DataFormat.Json)]
        [InlineData(DataFormat.Xml)]
        public void FormDataExportedFromOneViewerFillsAnotherUntilUndone(DataFormat format)
        {
            // Data exported from a filled form and imported into a fresh viewer should reproduce
            // every value. One undo should then bring back the values of a freshly loaded form.
            var source = Load(FormPdf());
            Fill(source);
            var data = new MemoryStream();
            source.ExportFormData(data, format);

            var target = Load(FormPdf());
            target.ImportFormData(new MemoryStream(data.ToArray()), format);

            Assert.Equal(Values(source), Values(target));
            target.UndoCommand.Execute(null);
            Assert.Equal(Values(Load(FormPdf())), Values(target));
        }

        [Theory]
        [InlineData(AnnotationDataFormat.Xfdf)]
        [InlineData(AnnotationDataFormat.Fdf)]
        [InlineData(AnnotationDataFormat.Json)]
        public void AnnotationsExportedFromOneViewerAreImportedIntoAnother(AnnotationDataFormat format)
        {
            // The source has a red square on the first page and a blue circle on the second. /C
            // holds RGB components from 0 to 1.
            var source = TestHost.LoadViewer(TestHost.Pdf(2, build: document =>
            {
                void Add(int page, string subtype, double left, double bottom, params double[] color)
                {
                    var annotation = new PdfDictionary(document);
                    annotation.Elements["/Type"] = new PdfName("/Annot");
                    annotation.Elements["/Subtype"] = new PdfName(subtype);
                    annotation.Elements["/Rect"] = new PdfArray(document, new PdfReal(left), new PdfReal(bottom), new PdfReal(left + 100), new PdfReal(bottom + 60));
                    annotation.Elements["/C"] = new PdfArray(document, color.Select(c => (PdfItem)new PdfReal(c)).ToArray());
                    annotation.Elements["/F"] = new PdfInteger(4);
                    document.Internals.AddObject(annotation);
                    // A page starts with no /Annots, so GetArray can return null and a new array
                    // is made.
                    var annots = document.Pages[page].Elements.GetArray("/Annots") ?? new PdfArray(document);
                    annots.Elements.Add(annotation.Reference);
                    document.Pages[page].Elements["/Annots"] = annots;
                }
                Add(0, "/Square", 100, 600, 1, 0, 0);
                Add(1, "/Circle", 200, 300, 0, 0, 1);
            }));
            Assert.True(Host.WaitFor(() => source.Annotations.Count == 2, TestHost.Timeout));
            var data = new MemoryStream();
            source.ExportAnnotations(data, format);

            var target = TestHost.LoadViewer(TestHost.Pdf(2));
            target.ImportAnnotations(new MemoryStream(data.ToArray()), format);

            Assert.True(Host.WaitFor(() => target.Annotations.Count == 2, TestHost.Timeout));
            // Each annotation is described by type, page, box and colour, and both lists are
            // sorted so the order of import does not matter.
            string Describe(Annotation a) => $"{a.GetType().Name} p{a.PageNumber} {a.BoundingBox} {a.Color.ToArgbHex()}";
            Assert.Equal(source.Annotations.Select(Describe).OrderBy(d => d), target.Annotations.Select(Describe).OrderBy(d => d));
            // The square added on PDFsharp page index 0 must arrive as page 1 in red.
            Assert.Contains(target.Annotations, a => a is SquareAnnotation && a.PageNumber == 1 && a.Color.ToArgbHex() == Colors.Red.ToArgbHex());
        }

        [Fact]
        public void DataNamingAnUnknownFieldFailsToImportWithoutMutingLaterChangesUnlessErrorsAreSkipped()
        {
            // "nickname" names no field in the form, so a strict import throws.
            byte[] data = Encoding.UTF8.GetBytes("{\"name\":\"Cy\",\"nickname\":\"C\",\"city\":\"Oslo\"}");
            var viewer = Load(FormPdf());

            int changes = 0;
            viewer.FormFieldValueChanged += (s, e) => changes++;

            Assert.ThrowsAny<Exception>(() => viewer.ImportFormData(new MemoryStream(data), DataFormat.Json));
            // After the failed import, changes still raise events, so one change gives one event.
            Field<CheckboxFormField>(viewer, "agree").IsChecked = true;
            Assert.Equal(1, changes);
            // With continueImportOnError the unknown key is skipped and "name" and "city" are
            // applied.
            viewer.ImportFormData(new MemoryStream(data), DataFormat.Json, continueImportOnError: true);

            Assert.Equal("Cy", Field<TextFormField>(viewer, "name").Text);
            Assert.Equal("Oslo", Field<ComboBoxFormField>(viewer, "city").SelectedItem);
            // With sizeFlags 0, "size" is a check-box group, and importing "Off" leaves it
            // unchecked.
            var group = Load(FormPdf(sizeFlags: 0));
            group.ImportFormData(new MemoryStream(Encoding.UTF8.GetBytes("{\"size\":\"Off\"}")), DataFormat.Json);
            Assert.False(Field<CheckboxFormField>(group, "size").IsChecked);
        }

        [Fact]
        public void CancellingTheComboBoxListKeepsTheValue()
        {
            var viewer = Load(FormPdf());
            int changes = 0;
            viewer.FormFieldValueChanged += (s, e) => changes++;

            TapField(viewer, "city");
            var dialog = Shown(viewer, "ComboBoxFormFieldListDialog");
            Host.Tap(Tree(dialog).OfType<Label>().Single(l => l.Text == "Lima"));
            // Cancel drops the choice of "Lima": the value stays "Rome", no event is raised and
            // the dialog is no longer shown.
            Host.Tap(Tree(dialog).OfType<Button>().Single(b => b.Text == "Cancel"));
            Host.Pump(TimeSpan.FromSeconds(1));

            Assert.Equal("Rome", Field<ComboBoxFormField>(viewer, "city").SelectedItem);
            Assert.Equal(0, changes);
            Assert.DoesNotContain(Tree(viewer).OfType<View>(), v => v.GetType().Name == "ComboBoxFormFieldListDialog" && v.IsVisible && v.Parent != null);
        }
    }
}
