namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="PrimaryToolbarViewDesktop"/> that the PDF viewer uses.
    /// </summary>
    internal partial class PrimaryToolbarViewDesktop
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
