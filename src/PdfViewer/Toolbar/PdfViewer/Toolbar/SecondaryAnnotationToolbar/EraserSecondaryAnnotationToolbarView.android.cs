using Syncfusion.Maui.Toolbar;
using System.Linq;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that generates the header view for eraser edit.
    /// </summary>
    internal class EraserSecondaryAnnotationToolbarView : SecondaryAnnotationToolbarView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EraserSecondaryAnnotationToolbarView"/> class.
        /// </summary>
        /// <param name="pdfViewer">Specifies the pdfviewer instance.</param>
        public EraserSecondaryAnnotationToolbarView(SfPdfViewer pdfViewer): base(pdfViewer)
        {
            // Eraser edit hides the fill and stroke color controls while showing the annotation
            // type control; each item is matched by exact, case-sensitive name.
            var fillColorView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "FillColor")?.View as View;
            if (fillColorView != null)
            {
                fillColorView.IsVisible = false;
            }
            var strokeColorView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "StokeColor")?.View as View;
            if (strokeColorView != null)
            {
                strokeColorView.IsVisible = false;
            }
            // A missing AnnotationType item is skipped with no error, in the same way as the two
            // hidden controls above.
            var annotationTypeView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "AnnotationType")?.View as View;
            if (annotationTypeView != null)
            {
                annotationTypeView.IsVisible = true;
            }
            this.Name = "EraserEditToolbar";
        }
    }
}
