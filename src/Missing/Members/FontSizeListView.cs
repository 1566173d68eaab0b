namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="FontSizeListView"/> that its other part uses.
    /// </summary>
    internal partial class FontSizeListView
    {
        #region Theme colors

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
            if (this.fontListView != null)
            {
                this.fontListView.Dispose();
                this.fontListView = null;
            }

            this.pdfViewer = null;
        }

        #endregion
    }
}
