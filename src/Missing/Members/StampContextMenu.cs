namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="StampContextMenu"/> that the PDF viewer uses.
    /// </summary>
    internal partial class StampContextMenu
    {
        /// <summary>
        /// Releases the toolbars of this view.
        /// </summary>
        internal void DisposeItem()
        {
            DisposeToolbars();
        }
    }
}
