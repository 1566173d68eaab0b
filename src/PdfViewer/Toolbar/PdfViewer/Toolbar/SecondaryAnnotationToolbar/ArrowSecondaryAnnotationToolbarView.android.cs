using Syncfusion.Maui.Toolbar;
using System.Linq;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that generates the footer view for arrow annotation edit.
    /// </summary>
    internal class ArrowSecondaryAnnotationToolbarView : SecondaryAnnotationToolbarView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArrowSecondaryAnnotationToolbarView"/> class.
        /// </summary>
        /// <param name="pdfViewer">Specifies the pdfviewer instance.</param>
        public ArrowSecondaryAnnotationToolbarView(SfPdfViewer pdfViewer): base(pdfViewer)
        {
            // The base constructor has already run, so this searches the items it built; a null
            // toolbar, a null item list or no item named AnnotationType leaves the view null.
            var annotationTypeView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "AnnotationType")?.View as Microsoft.Maui.Controls.View;
            if (annotationTypeView != null)
            {
                annotationTypeView.IsVisible = true;
            }
            this.Name = "ArrowAnnotationEditToolbar";
        }
    }
}
