/*
 * Draws a free text annotation's view and, when it is selected, a dashed selection rectangle with
 * eight round resize handles on top of what the base interactive view draws. OnDraw runs the base
 * drawing first and calls DrawSelectionBorder only while IsSelected is true, so the border always
 * sits on top. The sizes of the border and the handles are derived from OriginalScale,
 * SelectionBorderThickness, SelectionBorderMargin and BubbleSize.
 */
using Microsoft.Maui.Graphics;

using Syncfusion.Maui.Core.Annotations;


namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a text annotation view.
    /// </summary>
    internal class FreeTextView : InteractiveGraphicsView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeTextView"/> class.
        /// </summary>
        internal FreeTextView()
        {
            // Touches pass through this view to whatever lies beneath it instead of being handled
            // here.
            InputTransparent = true;
        }

        /// <summary>
        /// Called when the graphics view has been drawn.
        /// </summary>
        /// <param name="canvas">The graphics object to draw on.</param>
        /// <param name="dirtyRect">The rectangle to redraw.</param>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            base.OnDraw(canvas, dirtyRect);
            if (IsSelected)
                DrawSelectionBorder(canvas);
        }

        /// <summary>
        /// Method to draw the selection border.
        /// </summary>
        /// <param name="canvas">The graphics object to draw on.</param>
        protected override void DrawSelectionBorder(ICanvas canvas)
        {
            float reciprocalZoomFactor = 1;
            // The divisor is never below 1, so a scale under 1 leaves widths undivided;
            // OriginalScale 2 gives 2, while OriginalScale 0.5 gives 1.
            reciprocalZoomFactor = OriginalScale > 1 ? OriginalScale : 1;
            canvas.Alpha = 1;
            canvas.StrokeColor = SelectorColor;

            var borderWidth = AnnotationConstants.SelectionBorderThickness / reciprocalZoomFactor;
            // For scales of 1 or more the division and multiplication cancel, and the stroke
            // equals SelectionBorderThickness; at scale 0.5 it is half of it.
            canvas.StrokeSize = borderWidth * OriginalScale;
            var margin = AnnotationConstants.SelectionBorderMargin;
            float x, y;
            // Both branches give the same inset, the margin less the border width, applied on
            // every side.
            if (OriginalScale >= 1)
            {
                x = margin -  borderWidth;
                y = margin -  borderWidth;
            }
            else
            {
                x = margin -  borderWidth;
                y = margin -  borderWidth;
            }

            // Subtracting the inset twice keeps the rectangle centred in the view; a view narrower
            // than twice the inset gives a negative width.
            float rectWidth = (float)(Width - 2 * x);
            float rectHeight = (float)(Height - 2 * y);

            RectF rect = new RectF(x, y, rectWidth, rectHeight);
            // The selection rectangle is dashed 2 on and 2 off; the pattern is cleared below so
            // that the handles are outlined solid.
            canvas.StrokeDashPattern = new float[] { 2, 2 };
            canvas.DrawRectangle(rect.X, rect.Y, rect.Width, rect.Height);
            canvas.FillColor = SelectorColor;
            // Handle outlines are white and thin, 2 divided by the scale divisor, so at
            // OriginalScale 2 they are 1 wide.
            canvas.StrokeSize = 2 / reciprocalZoomFactor;
            canvas.StrokeColor = Colors.White;
            canvas.StrokeDashPattern = null;

            float bubbleSize;
            if (OriginalScale >= 1)
            {
                bubbleSize = BubbleSize;
            }
            else
                bubbleSize = BubbleSize / reciprocalZoomFactor;

            // Draw the selection ticks for the shape annotation
            canvas.FillEllipse(rect.X - bubbleSize / 2, rect.Y - bubbleSize / 2, bubbleSize, bubbleSize);
            // Each handle is filled with the selector color and then outlined in white, centred on
            // its point by an offset of half the bubble size.
            canvas.DrawEllipse(rect.X - bubbleSize / 2, rect.Y - bubbleSize / 2, bubbleSize, bubbleSize);
           
            canvas.FillEllipse(rect.Right - bubbleSize / 2, rect.Y - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.DrawEllipse(rect.Right - bubbleSize / 2, rect.Y - bubbleSize / 2, bubbleSize, bubbleSize);

            canvas.FillEllipse(rect.X - bubbleSize / 2, rect.Bottom - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.DrawEllipse(rect.X - bubbleSize / 2, rect.Bottom - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.FillEllipse(rect.Right - bubbleSize / 2, rect.Bottom - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.DrawEllipse(rect.Right - bubbleSize / 2, rect.Bottom - bubbleSize / 2, bubbleSize, bubbleSize);

            // The last four handles sit at the midpoints of the left, top, bottom and right edges,
            // which makes eight in all with the corners.
            canvas.FillEllipse(rect.X - bubbleSize / 2, rect.Center.Y - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.DrawEllipse(rect.X - bubbleSize / 2, rect.Center.Y - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.FillEllipse(rect.Center.X - bubbleSize / 2, rect.Y - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.DrawEllipse(rect.Center.X - bubbleSize / 2, rect.Y - bubbleSize/ 2, bubbleSize, bubbleSize);
           
            canvas.FillEllipse(rect.Center.X - bubbleSize / 2, rect.Bottom - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.DrawEllipse(rect.Center.X - bubbleSize / 2, rect.Bottom - bubbleSize / 2, bubbleSize, bubbleSize);
           
            canvas.FillEllipse(rect.Right - bubbleSize / 2, rect.Center.Y - bubbleSize / 2, bubbleSize, bubbleSize);
            canvas.DrawEllipse(rect.Right - bubbleSize / 2, rect.Center.Y - bubbleSize / 2, bubbleSize, bubbleSize);
        }
    }
}
