// Stand-in for Syncfusion.Pdf.Parsing.PdfLoadedPage and the page/annotation collections (Syncfusion.Pdf), over PDFsharp pages.
using System.Collections;
using PdfSharp.Pdf;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Primitives;
using SharpArray = PdfSharp.Pdf.PdfArray;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>
    /// A page of a loaded document.
    /// </summary>
    public partial class PdfLoadedPage : PdfPageBase
    {
        private PdfLoadedAnnotationCollection? annotations;

        internal PdfLoadedPage(PdfLoadedDocument document, PdfSharp.Pdf.PdfPage page)
        {
            Document = document;
            SharpPage = page;
        }

        /// <summary>
        /// Gets the document of the page.
        /// </summary>
        internal PdfLoadedDocument Document { get; }

        /// <summary>
        /// Gets the PDFsharp page.
        /// </summary>
        internal PdfSharp.Pdf.PdfPage SharpPage { get; }

        /// <inheritdoc/>
        public override SizeF Size
        {
            get
            {
                var box = Box;
                return new SizeF((float)box.Width, (float)box.Height);
            }
        }

        /// <inheritdoc/>
        public override PdfPageRotateAngle Rotation
        {
            get
            {
                int rotate = ((SharpPage.Elements.GetInteger("/Rotate") % 360) + 360) % 360;
                return rotate switch
                {
                    90 => PdfPageRotateAngle.RotateAngle90,
                    180 => PdfPageRotateAngle.RotateAngle180,
                    270 => PdfPageRotateAngle.RotateAngle270,
                    _ => PdfPageRotateAngle.RotateAngle0,
                };
            }
        }

        /// <inheritdoc/>
        public override PdfLoadedAnnotationCollection Annotations => annotations ??= new PdfLoadedAnnotationCollection(this);

        /// <summary>
        /// Gets the visible box of the page (crop box, else media box) in PDF user space.
        /// </summary>
        internal PdfRectangle Box => SharpPage.EffectiveCropBoxReadOnly;

        /// <summary>
        /// Converts PDF user-space corners to a top-left based rectangle of the page.
        /// </summary>
        internal RectangleF ToPage(double x1, double y1, double x2, double y2)
        {
            var box = Box;
            double left = Math.Min(x1, x2), right = Math.Max(x1, x2), bottom = Math.Min(y1, y2), top = Math.Max(y1, y2);
            return new RectangleF((float)(left - box.X1), (float)(box.Y2 - top), (float)(right - left), (float)(top - bottom));
        }

        /// <summary>
        /// Converts a top-left based rectangle of the page to PDF user-space corners (x1, y1, x2, y2).
        /// </summary>
        internal double[] ToPdf(RectangleF rect)
        {
            var box = Box;
            return new[] { box.X1 + rect.X, box.Y2 - rect.Y - rect.Height, box.X1 + rect.X + rect.Width, box.Y2 - rect.Y };
        }

        /// <summary>
        /// Gets the offset of the box origin, so that points relative to the lower-left corner map to user space.
        /// </summary>
        internal (double X, double Y) Origin => (Box.X1, Box.Y1);
    }

    /// <summary>
    /// The pages of a loaded document.
    /// </summary>
    public class PdfLoadedPageCollection : IEnumerable<PdfPageBase>
    {
        private readonly List<PdfLoadedPage> pages = new List<PdfLoadedPage>();

        internal PdfLoadedPageCollection(PdfLoadedDocument document)
        {
            foreach (var page in document.SharpDocument.Pages)
                pages.Add(new PdfLoadedPage(document, page));
        }

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        public int Count => pages.Count;

        /// <summary>
        /// Gets a page by its zero-based index.
        /// </summary>
        public PdfPageBase this[int index] => pages[index];

        /// <summary>
        /// Gets the index of a page, or -1.
        /// </summary>
        public int IndexOf(PdfPageBase? page) => page is PdfLoadedPage loaded ? pages.IndexOf(loaded) : -1;

        /// <summary>
        /// Finds the page of a PDFsharp page dictionary.
        /// </summary>
        internal PdfLoadedPage? Find(SharpDictionary? page) => page == null ? null : pages.FirstOrDefault(p => ReferenceEquals(p.SharpPage, page) || (page.IsIndirect && p.SharpPage.IsIndirect && p.SharpPage.Internals.ObjectID == page.Internals.ObjectID));

        internal IEnumerable<PdfLoadedPage> Loaded => pages;

        /// <inheritdoc/>
        public IEnumerator<PdfPageBase> GetEnumerator() => pages.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// The annotations of a page; it follows the /Annots array of the page (widgets excepted).
    /// </summary>
    public class PdfLoadedAnnotationCollection : IEnumerable<PdfAnnotation>
    {
        private readonly PdfLoadedPage page;
        private readonly Dictionary<SharpDictionary, PdfAnnotation> wrappers = new Dictionary<SharpDictionary, PdfAnnotation>(ReferenceEqualityComparer.Instance);

        internal PdfLoadedAnnotationCollection(PdfLoadedPage page)
        {
            this.page = page;
        }

        /// <summary>
        /// Gets the number of annotations.
        /// </summary>
        public int Count => Items.Count;

        /// <summary>
        /// Gets an annotation by index.
        /// </summary>
        public PdfAnnotation this[int index] => Items[index];

        private List<PdfAnnotation> Items
        {
            get
            {
                var list = new List<PdfAnnotation>();
                lock (wrappers)
                {
                    foreach (var dictionary in AnnotationDictionaries())
                    {
                        if (!wrappers.TryGetValue(dictionary, out var annotation))
                        {
                            annotation = PdfLoadedAnnotation.Create(dictionary, page);
                            wrappers[dictionary] = annotation;
                        }

                        list.Add(annotation);
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Adds an annotation to the page; adding one that is already there does nothing.
        /// </summary>
        public int Add(PdfAnnotation annotation)
        {
            int index = IndexOf(annotation);
            if (index >= 0 || annotation.FlattenedInto == page)
                return index;
            if (annotation.LoadedPage != null && annotation.LoadedPage.Document == page.Document)
                annotation.LoadedPage.Annotations.Remove(annotation);
            annotation.Attach(page);
            var annots = AnnotsArray(true)!;
            annots.Elements.Add(annotation.Dict.ReferenceOf());
            lock (wrappers)
                wrappers[annotation.Dict] = annotation;
            return Items.IndexOf(annotation);
        }

        /// <summary>
        /// Removes an annotation (and its popup window) from the page.
        /// </summary>
        public void Remove(PdfAnnotation annotation)
        {
            var annots = AnnotsArray(false);
            if (annots == null)
                return;
            var popup = annotation.Dict.Elements.GetDictionary("/Popup");
            for (int i = annots.Elements.Count - 1; i >= 0; i--)
            {
                var item = annots.Elements[i].Resolve();
                if (ReferenceEquals(item, annotation.Dict) || (popup != null && ReferenceEquals(item, popup)))
                    annots.Elements.RemoveAt(i);
            }

            lock (wrappers)
                wrappers.Remove(annotation.Dict);
        }

        /// <summary>
        /// Removes every annotation of the page except form field widgets.
        /// </summary>
        public void Clear()
        {
            foreach (var annotation in Items)
                Remove(annotation);
        }

        /// <summary>
        /// Returns whether the annotation is on the page.
        /// </summary>
        public bool Contains(PdfAnnotation annotation) => IndexOf(annotation) >= 0;

        /// <summary>
        /// Gets the index of an annotation, or -1.
        /// </summary>
        public int IndexOf(PdfAnnotation? annotation) => annotation == null ? -1 : Items.IndexOf(annotation);

        /// <inheritdoc/>
        public IEnumerator<PdfAnnotation> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private SharpArray? AnnotsArray(bool create)
        {
            var elements = page.SharpPage.Elements;
            var annots = elements["/Annots"].Resolve() as SharpArray;
            if (annots == null && create)
            {
                annots = new SharpArray(page.Document.SharpDocument);
                elements["/Annots"] = annots;
            }

            return annots;
        }

        private IEnumerable<SharpDictionary> AnnotationDictionaries()
        {
            var annots = AnnotsArray(false);
            if (annots == null)
                yield break;
            foreach (var item in annots.Elements.ToList())
            {
                if (item.Resolve() is SharpDictionary dictionary && dictionary.Elements.GetName("/Subtype") != "/Widget")
                    yield return dictionary;
            }
        }
    }
}
