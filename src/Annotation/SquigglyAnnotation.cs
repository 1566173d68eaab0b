/*
 * Holds a squiggly text-markup annotation: the constructor records the page number and the
 * per-line text rectangles as given, then hands the enclosing box to SetBounds; Rotation is left
 * at its default.
 */
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf;
using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the Squiggly Annotation class.
    /// </summary>
    public class SquigglyAnnotation : Annotation
    {
        internal List<RectF> TextBoundsCollection { get; set; }

        internal PdfPageRotateAngle Rotation { get; set; }

        internal SquigglyAnnotation(int pageNumber, List<RectF> textBounds, RectF boundingBox)
        {
            this.PageNumber = pageNumber;
            this.TextBoundsCollection = textBounds;
            SetBounds(boundingBox);
        }
    }
}
