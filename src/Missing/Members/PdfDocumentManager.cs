namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="PdfDocumentManager"/> that the PDF viewer uses.
    /// </summary>
    internal partial class PdfDocumentManager
    {
        /// <summary>
        /// Gets or sets the page layout mode the loaded document is shown in.
        /// </summary>
        internal PageLayoutMode PageLayoutMode { get; set; } = PageLayoutMode.Continuous;
    }
}
