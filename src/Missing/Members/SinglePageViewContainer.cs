namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="SinglePageViewContainer"/> that the PDF viewer uses.
    /// </summary>
    internal partial class SinglePageViewContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SinglePageViewContainer"/> class.
        /// </summary>
        /// <param name="viewportWidth">The width of the viewport.</param>
        /// <param name="viewportHeight">The height of the viewport.</param>
        /// <param name="minZoomFactor">The minimum zoom factor of the pages.</param>
        /// <param name="maxZoomFactor">The maximum zoom factor of the pages.</param>
        /// <param name="viewer">The PDF viewer.</param>
        /// <param name="loadOnInitialPage">Whether the container shows the viewport's current page as soon as it is loaded.</param>
        internal SinglePageViewContainer(double viewportWidth, double viewportHeight, double minZoomFactor, double maxZoomFactor, SfPdfViewer viewer, bool loadOnInitialPage)
            : this(viewportWidth, viewportHeight, minZoomFactor, maxZoomFactor, viewer)
        {
            if (loadOnInitialPage)
                Loaded += OnLoadedShowInitialPage;
        }

        /// <summary>
        /// Gets the page view that shows the current page.
        /// </summary>
        internal SinglePageScrollView? SelectedChild => Pages.FirstOrDefault(page => page.Content is PdfPageView pageView && pageView.PageNumber == CurrentPageNumber);

        /// <summary>
        /// Shows the viewport's current page once the managers assigned along with the container are in place.
        /// </summary>
        private void OnLoadedShowInitialPage(object? sender, EventArgs e)
        {
            Loaded -= OnLoadedShowInitialPage;
            DispatcherUtils.Dispatch(this, () =>
            {
                if (m_viewportManager != null && m_viewportManager.PageCount > 0)
                    Intialize(Math.Max(1, m_viewportManager.CurrentPageNumber));
            });
        }
    }
}
