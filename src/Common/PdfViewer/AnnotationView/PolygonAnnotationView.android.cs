namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view for an annotation that draws a polygon on the PDF document.
    /// </summary>
    internal class PolygonAnnotationView : ShapeAnnotationView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonAnnotationView" /> class.
        /// The view displays the given annotation and is contained within the specified parent view.
        /// </summary>
        /// <param name="polygonAnnotation">The polygon annotation to be displayed.</param>
        /// <param name="annotationSettings">The settings used for the annotation.</param>
        internal PolygonAnnotationView(PolygonAnnotation polygonAnnotation, AnnotationSettings annotationSettings) : base(polygonAnnotation, Core.Annotations.ShapeType.Polygon, annotationSettings)
        {
        }

        #endregion
    }
}
