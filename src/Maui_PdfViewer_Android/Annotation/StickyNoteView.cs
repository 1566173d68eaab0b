/*
 * Draws a sticky note annotation view that scales with zoom, adding a rounded selection border
 * over the base drawing when the note is selected or focused. OnDraw draws the base content, then
 * the border, then calls ViewUtils.PreserveQualityOnZoom with twice
 * AnnotationConstants.ZoomFactor.
 */
namespace Syncfusion.Maui.PdfViewer
{
    using Syncfusion.Maui.Core;
    using Syncfusion.Maui.Core.Annotations;
    using Microsoft.Maui.Graphics;

    /// <summary>
    /// Represents the sticky note view.
    /// </summary>
#nullable disable
    internal class StickyNoteView : Syncfusion.Maui.Core.Annotations.InteractiveGraphicsView
    {
        /// <summary>
        /// Set from outside the view; along with IsSelected, it decides whether OnDraw draws the
        /// border.
        /// </summary>
        internal bool IsFocused { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="StickyNoteView" /> class.
        /// </summary>
        internal StickyNoteView()
        {
            base.CanScaleViewWithZoom = true;
        }

        /// <inheritdoc/>
        protected override void OnDraw(Microsoft.Maui.Graphics.ICanvas canvas, Microsoft.Maui.Graphics.RectF dirtyRect)
        {
            base.OnDraw(canvas, dirtyRect);

            if (this.IsSelected || this.IsFocused)
            {
                this.DrawSelectionBorder(canvas);
            }
            ViewUtils.PreserveQualityOnZoom(this, 2 * AnnotationConstants.ZoomFactor);
        }

        /// <inheritdoc/>
        protected override void DrawSelectionBorder(Microsoft.Maui.Graphics.ICanvas canvas)
        {
            float resolution = 1;

            canvas.Alpha = 1;
            canvas.StrokeColor = SelectorColor;

            float strokeSize = AnnotationConstants.SelectionBorderThickness / resolution;
            canvas.StrokeSize = strokeSize;

            float position = AnnotationConstants.SelectionBorderThickness;
            // The rectangle is inset by the border thickness on every side. For a 30-wide view
            // with a thickness of 2, it runs from 2 to 28 and is 26 wide. The stroke stays at the
            // base thickness because resolution is fixed at 1.
            float width = (float)(this.Width - 2 * position);
            float height = (float)(this.Height - 2 * position);

            canvas.DrawRoundedRectangle(position, position, width, height, StickyNoteViewConstants.CornerRadius);
        }
    }
#nullable restore
}
