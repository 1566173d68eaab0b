namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="FileOperationListView"/> that its other part uses.
    /// </summary>
    internal partial class FileOperationListView
    {
        #region Theme colors

        internal Color FileOperationListViewBackgroundColor => (Color)GetValue(FileOperationListViewBackgroundColorProperty);
        internal Color FileOperationListViewTextColor => (Color)GetValue(FileOperationListViewTextColorProperty);

        #endregion
    }
}
