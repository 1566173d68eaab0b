/*
 * Draws a text markup annotation view and, only while it is selected, a square-cornered selection
 * rectangle over the area returned by GetSelectionBounds.
 */
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Annotations;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represent the textmarkup view class.
    /// </summary>
#nullable disable
    internal class TextMarkupView : Syncfusion.Maui.Core.Annotations.InteractiveGraphicsView
    {
        #region Overrides

        protected override void OnDraw(Microsoft.Maui.Graphics.ICanvas canvas, Microsoft.Maui.Graphics.RectF dirtyRect)
        {
            base.OnDraw(canvas, dirtyRect);
            if (this.IsSelected)
            {
                this.DrawSelectionBorder(canvas);
            }
        }

        protected override void DrawSelectionBorder(Microsoft.Maui.Graphics.ICanvas canvas)
        {
            double resolution = 1;
            // The stroke grows with zoom but never drops below the base thickness. If the
            // thickness were 1, zoom 2.5 gives a 2.5 stroke while zoom 0.5 keeps it at 1.
            if (AnnotationConstants.ZoomFactor >= 1)
            {
                resolution = AnnotationConstants.ZoomFactor;
            }

            // Alpha is reset to 1 so the border is drawn opaque whatever alpha is left on the
            // canvas.
            canvas.Alpha = 1;
            canvas.StrokeColor = SelectorColor;
            float strokeSize = (float)(AnnotationConstants.SelectionBorderThickness * resolution);
            canvas.StrokeSize = strokeSize;
            var selectionbounds = this.GetSelectionBounds();
            canvas.DrawRectangle(selectionbounds.X, selectionbounds.Y, selectionbounds.Width, selectionbounds.Height);
        }
        #endregion
    }

#nullable restore
}
