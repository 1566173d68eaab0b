namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="StampListView"/> that its other part uses.
    /// </summary>
    internal partial class StampListView
    {
        #region Theme colors

        internal Color StampListViewBackgroundColor => (Color)GetValue(StampListViewBackgroundColorProperty);
        internal Color StampListViewMouseHoverColor => (Color)GetValue(StampListViewMouseHoverColorProperty);
        internal Color StampListViewPressedColor => (Color)GetValue(StampListViewPressedColorProperty);

        #endregion

        #region Methods

        /// <summary>
        /// Releases the list view of this view.
        /// </summary>
        internal void DisposeItem()
        {
            if (this.standardStampListView != null)
            {
                this.standardStampListView.Dispose();
                this.standardStampListView = null;
            }

            this.pdfViewer = null;
        }

        #endregion
    }
}
