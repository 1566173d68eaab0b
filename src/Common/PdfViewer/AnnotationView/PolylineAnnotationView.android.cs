namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view for an annotation that draws a polyline on the PDF document.
    /// </summary>
    internal class PolylineAnnotationView : ShapeAnnotationView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PolylineAnnotationView" /> class.
        /// The view displays the given annotation and is contained within the specified parent view.
        /// </summary>
        /// <param name="polylineAnnotation">The polyline annotation to be displayed.</param>
        /// <param name="annotationSettings">The settings used for the annotation.</param>
        internal PolylineAnnotationView(PolylineAnnotation polylineAnnotation, AnnotationSettings annotationSettings) : base(polylineAnnotation, Core.Annotations.ShapeType.Polyline, annotationSettings)
        {
        }

        #endregion
    }
}
