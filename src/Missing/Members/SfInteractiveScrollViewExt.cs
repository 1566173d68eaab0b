using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="SfInteractiveScrollViewExt"/> that the PDF viewer uses.
    /// </summary>
    internal partial class SfInteractiveScrollViewExt
    {
        /// <summary>
        /// The listener of the double tap zoom and pan mode; created once the view has a handler.
        /// </summary>
        internal PanZoomListener? m_panZoomListener;

        /// <inheritdoc/>
        protected override void OnHandlerChanged()
        {
            base.OnHandlerChanged();
            if (Handler != null && m_panZoomListener == null)
            {
                m_panZoomListener = new PanZoomListener(this);
                this.AddGestureListener(m_panZoomListener);
            }
        }

        /// <summary>
        /// Scrolls to the offset once the pending layout work has run.
        /// </summary>
        /// <param name="offset">The horizontal and vertical scroll offset.</param>
        internal void SetScrollRequest(Point offset)
        {
            DispatcherUtils.Dispatch(this, () => ScrollTo(offset.X, offset.Y, false));
        }
    }
}
