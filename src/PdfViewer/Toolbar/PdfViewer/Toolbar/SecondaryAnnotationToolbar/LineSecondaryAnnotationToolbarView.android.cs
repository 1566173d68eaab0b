using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.Toolbar;
using System.Linq;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that generates the footer view for line annotation edit.
    /// </summary>
    internal class LineSecondaryAnnotationToolbarView : SecondaryAnnotationToolbarView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LineSecondaryAnnotationToolbarView"/> class.
        /// </summary>
        /// <param name="pdfViewer">Specifies the pdfviewer instance.</param>
        public LineSecondaryAnnotationToolbarView(SfPdfViewer pdfViewer): base(pdfViewer)
        {
            // Makes the annotation type item visible for line annotations. Nothing changes when
            // the toolbar, its items, that item or its view is absent.
            var annotationTypeView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "AnnotationType")?.View as Microsoft.Maui.Controls.View;
            if (annotationTypeView != null)
            {
                annotationTypeView.IsVisible = true;
            }
            this.Name = "LineAnnotationEditToolbar";
        }
    }
}
