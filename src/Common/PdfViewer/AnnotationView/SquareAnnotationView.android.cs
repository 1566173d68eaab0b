namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view for an annotation that draws a square on the PDF document.
    /// </summary>
    internal class SquareAnnotationView : ShapeAnnotationView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SquareAnnotationView" /> class.
        /// The view displays the given annotation and is contained within the specified parent view.
        /// </summary>
        /// <param name="squareAnnotation">The square annotation to be displayed.</param>
        /// <param name="annotationSettings">The settings used for the annotation.</param>
        internal SquareAnnotationView(SquareAnnotation squareAnnotation, AnnotationSettings annotationSettings) : base(squareAnnotation, Core.Annotations.ShapeType.Rectangle, annotationSettings)
        {
        }

        #endregion
    }
}
