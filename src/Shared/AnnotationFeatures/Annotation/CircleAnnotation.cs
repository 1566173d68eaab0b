namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the circle annotation.
    /// </summary>
#pragma warning disable CA1711
    public class CircleAnnotation : ShapeAnnotation
#pragma warning restore CA1711
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CircleAnnotation"/> class.
        /// </summary>
        /// <param name="bounds">The bounds.</param>
        /// <param name="pageNumber">The page number.</param>
        public CircleAnnotation(Microsoft.Maui.Graphics.RectF bounds, int pageNumber)
        {
            // The public constructor sets both the bounds and the page number.
            SetBounds(bounds);
            PageNumber = pageNumber;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CircleAnnotation"/> class.
        /// </summary>
        /// <param name="bounds">The bounds.</param>
        internal CircleAnnotation(Microsoft.Maui.Graphics.RectF bounds)
        {
            // This constructor does not assign PageNumber, so it keeps its default until a caller
            // sets it.
            this.SetBounds(bounds);
        }
    }
}
