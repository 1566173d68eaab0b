namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="CustomStampListView"/> that its other part uses.
    /// </summary>
    internal partial class CustomStampListView
    {
        #region Theme colors

        internal Color CustomStampListViewBackgroundColor => (Color)GetValue(CustomStampListViewBackgroundColorProperty);
        internal Color CustomStampListViewTextColor => (Color)GetValue(CustomStampListViewTextColorProperty);

        #endregion

        #region Methods

        /// <summary>
        /// Releases the list view of this view.
        /// </summary>
        internal void DisposeItem()
        {
            if (this.customStampListView != null)
            {
                this.customStampListView.Dispose();
                this.customStampListView = null;
            }

            this.pdfViewer = null;
        }

        #endregion
    }
}
