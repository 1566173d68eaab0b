namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="AnnotationsToolbarViewDesktop"/> that the PDF viewer uses.
    /// </summary>
    internal partial class AnnotationsToolbarViewDesktop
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
