using System.Collections.Generic;

using Syncfusion.Pdf;


namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represent the strikeout annotation class.
    /// </summary>
    public class StrikeOutAnnotation : Annotation
    {
        #region Internal Properties

        /// <summary>
        /// Gets or sets the text bounds collection.
        /// </summary>
        internal List<Microsoft.Maui.Graphics.RectF> TextBoundsCollection { get; set; }

        /// <summary>
        /// Gets or sets the PDF rotation angle.
        /// </summary>
        internal PdfPageRotateAngle Rotation { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StrikeOutAnnotation"/> class.
        /// </summary>
        internal StrikeOutAnnotation(int pageNumber, List<Microsoft.Maui.Graphics.RectF> textBounds, Microsoft.Maui.Graphics.RectF bounds)
        {
            // The text bounds list is stored as given, not copied. Rotation is not set here and
            // keeps its default value.
            this.PageNumber = pageNumber;
            this.TextBoundsCollection = textBounds;
            // The overall bounds are set separately from the per-line text bounds.
            this.SetBounds(bounds);
        }

        #endregion
    }
}
