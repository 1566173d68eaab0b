namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view for an annotation that draws a line on the PDF document.
    /// </summary>
    internal class LineAnnotationView : ShapeAnnotationView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LineAnnotationView" /> class. 
        /// The view displays the given annotation and is contained within the specified parent view.
        /// </summary>
        /// <param name="lineAnnotation">The line annotation to be displayed.</param>
        /// <param name="shapeType">The type of shape to be drawn.</param>
        /// <param name="annotationSettings">The settings used for the annotation.</param>
        internal LineAnnotationView(LineAnnotation lineAnnotation, Syncfusion.Maui.Core.Annotations.ShapeType shapeType, AnnotationSettings annotationSettings) : base(lineAnnotation, shapeType, annotationSettings)
        {
        }

        #endregion
    }
}
