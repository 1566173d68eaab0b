using Microsoft.Maui.Controls;
using System.Linq;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that generates the header view for ink annotation edit.
    /// </summary>
    internal class InkSecondaryAnnotationToolbarView : SecondaryAnnotationToolbarView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InkSecondaryAnnotationToolbarView"/> class.
        /// </summary>
        /// <param name="pdfViewer">Specifies the pdfviewer instance.</param>
        public InkSecondaryAnnotationToolbarView(SfPdfViewer pdfViewer) : base(pdfViewer)
        {
            // Only the AnnotationType control is made visible here; other items keep the
            // visibility the base constructor gave them, and a missing item is skipped.
            var annotationTypeView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "AnnotationType")?.View as View;
            if (annotationTypeView != null)
            {
                annotationTypeView.IsVisible = true;
            }
            this.Name = "InkAnnotationEditToolbar";
        }
    }
}
