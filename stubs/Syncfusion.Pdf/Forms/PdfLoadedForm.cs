// Stand-in for Syncfusion.Pdf (Syncfusion.Pdf.Parsing.PdfLoadedForm and its field collection): the AcroForm of a loaded PDF, over PDFsharp.
using System.Collections;
using PdfSharp.Pdf;

namespace Syncfusion.Pdf.Parsing
{
    public partial class PdfLoadedDocument
    {
        private PdfLoadedForm? loadedForm;

        /// <summary>
        /// Gets the interactive form of the document, or null when it has none.
        /// </summary>
        public PdfLoadedForm? Form
        {
            get
            {
                if (loadedForm == null && PdfLoadedForm.GetAcroForm(SharpDocument, false) != null)
                    loadedForm = new PdfLoadedForm(this);
                return loadedForm;
            }
        }
    }

    /// <summary>
    /// The interactive form (AcroForm) of a loaded document.
    /// </summary>
    public partial class PdfLoadedForm
    {
        private PdfLoadedFormFieldCollection? fields;
        private Dictionary<PdfDictionary, int>? pageMap;

        internal PdfLoadedForm(PdfLoadedDocument document)
        {
            Document = document;
        }

        internal PdfLoadedDocument Document { get; }

        internal PdfDocument Sharp => Document.SharpDocument;

        /// <summary>
        /// Gets the terminal fields of the form.
        /// </summary>
        public PdfLoadedFormFieldCollection Fields => fields ??= new PdfLoadedFormFieldCollection(this);

        /// <summary>
        /// Flattens every field: its appearance is drawn into the page content and the field is removed.
        /// </summary>
        public void FlattenFields()
        {
            foreach (var field in Fields.ToList())
                field.Flatten = true;
            if (GetAcroForm(Sharp, false) is PdfDictionary acro)
            {
                acro.Elements["/Fields"] = new PdfArray(Sharp);
                acro.Elements.Remove("/NeedAppearances");
            }
        }

        internal static PdfDictionary? GetAcroForm(PdfDocument doc, bool create)
        {
            var catalog = doc.Internals.Catalog;
            if (FormUtil.Dict(catalog, "/AcroForm") is PdfDictionary acro)
                return acro;
            if (!create)
                return null;
            acro = new PdfDictionary(doc);
            acro.Elements["/Fields"] = new PdfArray(doc);
            catalog.Elements["/AcroForm"] = acro;
            return acro;
        }

        /// <summary>Gets the index of the page holding a widget, from a map of every page's /Annots built once (-1 when on no page).</summary>
        internal int PageIndexOf(PdfNode widget)
        {
            if (pageMap == null)
            {
                pageMap = new Dictionary<PdfDictionary, int>(ReferenceEqualityComparer.Instance);
                for (int i = Sharp.PageCount - 1; i >= 0; i--)
                {
                    if (FormUtil.Arr(Sharp.Pages[i], "/Annots") is PdfArray annots)
                    {
                        foreach (var a in annots.Elements)
                        {
                            if (FormUtil.Resolve(a) is PdfDictionary d)
                                pageMap[d] = i;
                        }
                    }
                }
            }

            return pageMap.TryGetValue(widget.D, out int index) ? index : FormUtil.PageIndexOf(Sharp, widget);
        }

        /// <summary>Forgets the widget-to-page map after widgets were moved or removed.</summary>
        internal void ResetPageMap() => pageMap = null;

        /// <summary>Finds a terminal field by its fully qualified name.</summary>
        internal PdfLoadedField? Find(string name)
        {
            foreach (var f in Fields)
            {
                if (f.Name == name && !f.Flatten)
                    return f;
            }

            return null;
        }

        /// <summary>Walks the field tree and creates a field object for each terminal field.</summary>
        internal List<PdfLoadedField> ReadFields()
        {
            var list = new List<PdfLoadedField>();
            if (GetAcroForm(Sharp, false) is PdfDictionary acro && FormUtil.Arr(acro, "/Fields") is PdfArray roots)
            {
                var seen = new HashSet<PdfDictionary>();
                foreach (var item in roots.Elements)
                    Walk(PdfNode.From(item), null, list, seen);
            }

            return list;
        }

        private void Walk(PdfNode? node, string? parentName, List<PdfLoadedField> list, HashSet<PdfDictionary> seen)
        {
            if (node == null || !seen.Add(node.D))
                return;
            var d = node.D;
            string? partial = FormUtil.Str(d.Elements["/T"]);
            string name = parentName == null ? partial ?? string.Empty : partial == null ? parentName : parentName + "." + partial;
            var kids = FormUtil.Arr(d, "/Kids");
            bool hasFieldKids = false;
            if (kids != null)
            {
                foreach (var k in kids.Elements)
                {
                    if (FormUtil.Resolve(k) is PdfDictionary kd && (kd.Elements.ContainsKey("/T") || kd.Elements.ContainsKey("/Kids") && !kd.Elements.ContainsKey("/Subtype")))
                        hasFieldKids = true;
                }
            }

            if (hasFieldKids)
            {
                foreach (var k in kids!.Elements)
                    Walk(PdfNode.From(k), name, list, seen);
                return;
            }

            var field = Create(node, name);
            if (field != null)
                list.Add(field);
        }

        private PdfLoadedField? Create(PdfNode node, string name)
        {
            string? type = FormUtil.Str(FormUtil.Inherited(node.D, "/FT"));
            int flags = FormUtil.Int(FormUtil.Inherited(node.D, "/Ff"));
            return type switch
            {
                "Tx" => new PdfLoadedTextBoxField(this, node, name),
                "Btn" when (flags & PdfLoadedField.FlagPushButton) != 0 => new PdfLoadedButtonField(this, node, name),
                "Btn" when (flags & PdfLoadedField.FlagRadio) != 0 => new PdfLoadedRadioButtonListField(this, node, name),
                "Btn" => new PdfLoadedCheckBoxField(this, node, name),
                "Ch" when (flags & PdfLoadedField.FlagCombo) != 0 => new PdfLoadedComboBoxField(this, node, name),
                "Ch" => new PdfLoadedListBoxField(this, node, name),
                "Sig" => new PdfLoadedSignatureField(this, node, name),
                _ => null,
            };
        }

        /// <summary>Detaches a field node from its parent's /Kids or from the AcroForm /Fields.</summary>
        internal void Detach(PdfNode node)
        {
            ResetPageMap();
            PdfArray? owner = FormUtil.Dict(node.D, "/Parent") is PdfDictionary parent
                ? FormUtil.Arr(parent, "/Kids")
                : GetAcroForm(Sharp, false) is PdfDictionary acro ? FormUtil.Arr(acro, "/Fields") : null;
            if (owner == null)
                return;
            for (int i = owner.Elements.Count - 1; i >= 0; i--)
            {
                if (node.Is(owner.Elements[i]))
                    owner.Elements.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// The terminal fields of a loaded form.
    /// </summary>
    public class PdfLoadedFormFieldCollection : IEnumerable<PdfLoadedField>
    {
        private readonly PdfLoadedForm form;
        private readonly List<PdfLoadedField> list;

        internal PdfLoadedFormFieldCollection(PdfLoadedForm form)
        {
            this.form = form;
            list = form.ReadFields();
        }

        /// <summary>Gets the number of fields.</summary>
        public int Count => list.Count;

        /// <summary>Gets the field at the index.</summary>
        public PdfLoadedField this[int index] => list[index];

        /// <summary>Gets the index of a field, or -1.</summary>
        public int IndexOf(PdfLoadedField? field) => field == null ? -1 : list.IndexOf(field);

        /// <summary>
        /// Removes a field from the form: its widgets leave their pages and its node leaves the field tree.
        /// </summary>
        public void Remove(PdfLoadedField field)
        {
            if (!list.Remove(field))
                return;
            field.RemoveWidgetsFromPages();
            form.Detach(field.Node);
        }

        /// <inheritdoc/>
        public IEnumerator<PdfLoadedField> GetEnumerator() => list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
