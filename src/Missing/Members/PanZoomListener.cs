using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Handles the double tap zoom of a scroll view and keeps what a pan over it does.
    /// </summary>
    internal class PanZoomListener : IDoubleTapGestureListener
    {
        private readonly SfInteractiveScrollViewExt m_scrollView;

        /// <summary>
        /// Initializes a new instance of the <see cref="PanZoomListener"/> class.
        /// </summary>
        /// <param name="scrollView">The scroll view that is zoomed.</param>
        internal PanZoomListener(SfInteractiveScrollViewExt scrollView)
        {
            m_scrollView = scrollView;
        }

        /// <summary>
        /// Gets or sets a value indicating whether a double tap zooms the scroll view.
        /// </summary>
        internal bool AllowDoubleTapZoom { get; set; } = true;

        /// <summary>
        /// Gets or sets what a pan over the scroll view does.
        /// </summary>
        internal PanMode PanMode { get; set; } = PanMode.None;

        /// <summary>
        /// Zooms in at the tapped point, or back to the minimum zoom when already zoomed in.
        /// </summary>
        public void OnDoubleTap(TapEventArgs e)
        {
            if (!AllowDoubleTapZoom || !m_scrollView.AllowZoom)
                return;

            double minZoom = m_scrollView.MinZoomFactor;
            double zoomFactor = m_scrollView.ZoomFactor > minZoom ? minZoom : Math.Min(m_scrollView.MaxZoomFactor, minZoom * 2);
            m_scrollView.ZoomTo(zoomFactor, e.TapPoint);
        }
    }
}
