using Microsoft.Maui.Controls;
using System.Linq;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that generates the header view for polygon annotation edit.
    /// </summary>
    internal class PolygonSecondaryAnnotationToolbarView : SecondaryAnnotationToolbarView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonSecondaryAnnotationToolbarView"/> class.
        /// </summary>
        /// <param name="pdfViewer">Specifies the pdfviewer instance.</param>
        public PolygonSecondaryAnnotationToolbarView(SfPdfViewer pdfViewer) : base(pdfViewer)
        {
            // Like the circle and rectangle toolbars, this one shows FillColor as well as
            // AnnotationType; each lookup gives null and is skipped if the named item or its View
            // is absent.
            var fillColorView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "FillColor")?.View as View;
            if (fillColorView != null)
            {
                fillColorView.IsVisible = true;
            }
            var annotationTypeView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "AnnotationType")?.View as View;
            if (annotationTypeView != null)
            {
                annotationTypeView.IsVisible = true;
            }
            this.Name = "PolygonAnnotationEditToolbar";
        }
    }
}
