// Stand-in for Syncfusion.Pdf (Syncfusion.Pdf): the document and page bases, page rotation and the catalog, over PDFsharp.
using PdfSharp.Pdf;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Primitives;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;

namespace Syncfusion.Pdf
{
    /// <summary>
    /// The rotation of a page.
    /// </summary>
    public enum PdfPageRotateAngle
    {
        /// <summary>Not rotated.</summary>
        RotateAngle0,

        /// <summary>Rotated 90 degrees clockwise.</summary>
        RotateAngle90,

        /// <summary>Rotated 180 degrees.</summary>
        RotateAngle180,

        /// <summary>Rotated 270 degrees clockwise.</summary>
        RotateAngle270,
    }

    /// <summary>
    /// The base of PDF documents.
    /// </summary>
    public abstract class PdfDocumentBase : IDisposable
    {
        /// <summary>
        /// Releases the document.
        /// </summary>
        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// The base of PDF pages.
    /// </summary>
    public abstract class PdfPageBase
    {
        /// <summary>
        /// Gets the size of the page in points, before rotation.
        /// </summary>
        public abstract SizeF Size { get; }

        /// <summary>
        /// Gets the rotation of the page.
        /// </summary>
        public abstract PdfPageRotateAngle Rotation { get; }

        /// <summary>
        /// Gets the annotations of the page (form field widgets are in the form).
        /// </summary>
        public abstract PdfLoadedAnnotationCollection Annotations { get; }
    }

    /// <summary>
    /// The document catalog.
    /// </summary>
    public class PdfCatalog
    {
        private readonly PdfSharp.Pdf.PdfDocument document;

        internal PdfCatalog(PdfSharp.Pdf.PdfDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// Gets the name dictionary of the catalog, or null when it has none.
        /// </summary>
        public PdfCatalogNames? Names
        {
            get
            {
                var names = document.Internals.Catalog.Elements.GetDictionary("/Names");
                return names == null ? null : new PdfCatalogNames(names);
            }
        }

        /// <summary>
        /// Creates the name dictionary when the catalog has none.
        /// </summary>
        public void CreateNamesIfNone()
        {
            var catalog = document.Internals.Catalog;
            if (catalog.Elements.GetDictionary("/Names") == null)
            {
                var names = new SharpDictionary(document);
                document.Internals.AddObject(names);
                catalog.Elements["/Names"] = names.ReferenceOf();
            }
        }
    }

    /// <summary>
    /// The name dictionary of the catalog.
    /// </summary>
    public class PdfCatalogNames
    {
        internal PdfCatalogNames(SharpDictionary names)
        {
            m_dictionary = Primitives.PdfDictionary.Get(names);
        }

        /// <summary>
        /// Gets the dictionary of the names.
        /// </summary>
        public Primitives.PdfDictionary m_dictionary { get; }
    }
}
