using Microsoft.Maui.Graphics;
using Syncfusion.Maui.PdfViewer;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a square annotation class.
    /// </summary>
    public class SquareAnnotation : ShapeAnnotation
    {
        #region Fields

        private BorderStyle borderStyle;

        #endregion

        #region Constructors

        /// <summary>Initializes the <see cref="SquareAnnotation" /> class.</summary>
        /// <param name="rect">The bounds.</param>
        /// <param name="pageNo">The page no</param>
        public SquareAnnotation(RectF rect, int pageNo)
        {
            // The rectangle is used as given. The border style stays at its default until
            // SetBorderStyleWithoutNotification is called.
            SetBounds(rect);
            this.PageNumber = pageNo;
        }

        internal SquareAnnotation(RectF rect)
        {
            SetBounds(rect);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Unlike the polygon, the bounds here do not depend on the border style, so nothing is
        /// recomputed. No events are raised.
        /// </summary>
        internal void SetBorderStyleWithoutNotification(BorderStyle borderStyle)
        {
            this.borderStyle = borderStyle;
        }

        #endregion

        #region Property

        /// <summary>
        /// Gets the border style (Solid or Dashed or Inset or Beveled or Underline) of annotation.
        /// </summary>
        public BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
        }
        #endregion
    }
}
