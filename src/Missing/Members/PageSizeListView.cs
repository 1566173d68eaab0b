/*
 * Exposes the page size list's theme colors as reads of their bindable properties, and releases
 * the view's two list views and its viewer reference when the view is torn down.
 */
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="PageSizeListView"/> that its other part uses.
    /// </summary>
    internal partial class PageSizeListView
    {
        #region Theme colors

        /// <summary>
        /// Each getter reads the bindable value on every access and casts it, so a stored value
        /// that is not a Color throws an InvalidCastException.
        /// </summary>
        internal Color PageSizeListViewBackgroundColor => (Color)GetValue(PageSizeListViewBackgroundColorProperty);
        internal Color PageSizeListViewTextColor => (Color)GetValue(PageSizeListViewTextColorProperty);
        internal Color PageSizeListViewHoverColor => (Color)GetValue(PageSizeListViewHoverColorProperty);
        internal Color PageSizeListViewPressedColor => (Color)GetValue(PageSizeListViewPressedColorProperty);

        #endregion

        #region Methods

        /// <summary>
        /// Releases the list view of this view.
        /// </summary>
        internal void DisposeItem()
        {
            // Each list view is disposed and then set to null, so a repeated call skips it;
            // pdfViewer is cleared in every case.
            if (this.listView != null)
            {
                this.listView.Dispose();
                this.listView = null;
            }

            if (this.zoomListView != null)
            {
                this.zoomListView.Dispose();
                this.zoomListView = null;
            }

            this.pdfViewer = null;
        }

        #endregion
    }
}
