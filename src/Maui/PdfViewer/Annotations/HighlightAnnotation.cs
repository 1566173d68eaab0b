namespace Syncfusion.Maui.PdfViewer
{
    using System.Collections.Generic;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Pdf;
    /// <summary>
    /// This is used to add the highlight annotations.
    /// </summary>
    public class HighlightAnnotation : Annotation
    {
        /// <summary>
        /// Stores the bound values from the collection of annotation.
        /// </summary>
        internal List<RectF> TextBoundsCollection { get; set; }

        /// <summary>
        /// Gets or sets the rotation of the annotation
        /// </summary>
        internal PdfPageRotateAngle Rotation { get; set; }

        /// <summary>
        /// Initializes the instance of the <see cref="HighlightAnnotation"/> class.
        /// </summary>
        /// <param name="pageNumber">Specifies the zero-based index of the matched page.</param>
        /// <param name="textBoundsCollection">Specifies the text bounds collection.</param>
        /// <param name="bounds">Specifies the bounds of the page graphics.</param>
        internal HighlightAnnotation(int pageNumber, List<RectF> textBoundsCollection, RectF bounds)
        {
            this.PageNumber = pageNumber;
            // The list is stored by reference, so later changes by the caller show up in
            // TextBoundsCollection.
            this.TextBoundsCollection = textBoundsCollection;
            // Bounds are taken as given, not derived from the text bounds.
            this.SetBounds(bounds);
        }
    }
}
