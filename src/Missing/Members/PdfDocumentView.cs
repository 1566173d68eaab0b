namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="PdfDocumentView"/> that the PDF viewer uses.
    /// </summary>
    internal partial class PdfDocumentView
    {
        /// <summary>
        /// Gets the scroll offset of the viewport, as the viewport manager keeps it.
        /// </summary>
        internal Point ScrollOffset => new(m_viewportManager?.HorizontalOffset ?? 0, m_viewportManager?.VerticalOffset ?? 0);

        /// <summary>
        /// Queues a re-render of the pages in view: rendered pages are refreshed, the others rendered.
        /// </summary>
        internal void UpdateVisiblePages()
        {
            if (m_blankPageViewIndexes == null)
                return;

            foreach (int pageIndex in m_blankPageViewIndexes.ToList())
            {
                if (m_renderedPages != null && m_renderedPages.Contains(pageIndex))
                    RefreshContent(pageIndex);
                else
                    RenderPage(pageIndex);
            }
        }
    }
}
