namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Applies the values chosen in the annotation toolbars to the selected annotation or to the settings of the current annotation mode.
    /// </summary>
    internal class AnnotationToolbarHelper
    {
        private readonly SfPdfViewer m_pdfViewer;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationToolbarHelper"/> class.
        /// </summary>
        /// <param name="pdfViewer">The PDF viewer whose annotations the toolbars edit.</param>
        internal AnnotationToolbarHelper(SfPdfViewer pdfViewer)
        {
            this.m_pdfViewer = pdfViewer;
        }

        /// <summary>
        /// Sets the opacity chosen with the slider of the color palette.
        /// </summary>
        /// <param name="opacity">The opacity, from 0 to 1.</param>
        internal void OnSelectedSliderOpacityValueChanged(float opacity)
        {
            SfPdfViewer pdfViewer = this.m_pdfViewer;
            if (pdfViewer.SelectedAnnotation is not null)
            {
                pdfViewer.SelectedAnnotation.Opacity = opacity;
                return;
            }

            switch (pdfViewer.AnnotationMode)
            {
                case AnnotationMode.Square:
                    pdfViewer.AnnotationSettings.Square.Opacity = opacity;
                    break;
                case AnnotationMode.Circle:
                    pdfViewer.AnnotationSettings.Circle.Opacity = opacity;
                    break;
                case AnnotationMode.Line:
                    pdfViewer.AnnotationSettings.Line.Opacity = opacity;
                    break;
                case AnnotationMode.Arrow:
                    pdfViewer.AnnotationSettings.Arrow.Opacity = opacity;
                    break;
                case AnnotationMode.Polygon:
                    pdfViewer.AnnotationSettings.Polygon.Opacity = opacity;
                    break;
                case AnnotationMode.Polyline:
                    pdfViewer.AnnotationSettings.Polyline.Opacity = opacity;
                    break;
                case AnnotationMode.Ink:
                    pdfViewer.AnnotationSettings.Ink.Opacity = opacity;
                    break;
                case AnnotationMode.FreeText:
                    pdfViewer.AnnotationSettings.FreeText.Opacity = opacity;
                    break;
                case AnnotationMode.Highlight:
                    pdfViewer.AnnotationSettings.Highlight.Opacity = opacity;
                    break;
                case AnnotationMode.Underline:
                    pdfViewer.AnnotationSettings.Underline.Opacity = opacity;
                    break;
                case AnnotationMode.StrikeOut:
                    pdfViewer.AnnotationSettings.StrikeOut.Opacity = opacity;
                    break;
                case AnnotationMode.Squiggly:
                    pdfViewer.AnnotationSettings.Squiggly.Opacity = opacity;
                    break;
                case AnnotationMode.StickyNote:
                    pdfViewer.AnnotationSettings.StickyNote.Opacity = opacity;
                    break;
            }
        }
    }
}
