namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The zoom bounds of the viewport.
    /// </summary>
    internal partial class ViewportManager
    {
        /// <summary>
        /// Gets or sets the smallest zoom factor the viewport allows.
        /// </summary>
        internal float MinimumZoomLevel { get; set; } = 1f;

        /// <summary>
        /// Gets or sets the largest zoom factor the viewport allows.
        /// </summary>
        internal float MaximumZoomLevel { get; set; } = 10f;

        /// <summary>
        /// Returns the zoom factor brought within <see cref="MinimumZoomLevel"/> and <see cref="MaximumZoomLevel"/>.
        /// </summary>
        /// <param name="zoomLevel">The requested zoom factor.</param>
        internal float ValidateBoundedZoomLevel(float zoomLevel)
        {
            return Math.Max(MinimumZoomLevel, Math.Min(Math.Max(MinimumZoomLevel, MaximumZoomLevel), zoomLevel));
        }
    }
}
