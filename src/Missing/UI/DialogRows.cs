namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Specifies the rows of the grid of a dialog.
    /// </summary>
    internal enum DialogRows
    {
        /// <summary>
        /// The row of the title and the close button.
        /// </summary>
        HeaderRow = 0,
    }
}
