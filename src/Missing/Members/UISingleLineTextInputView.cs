namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="UISingleLineTextInputView"/> that the text box widget uses.
    /// </summary>
    internal partial class UISingleLineTextInputView
    {
        /// <summary>
        /// Releases the form field of the entry.
        /// </summary>
        internal void Dispose()
        {
            textField = null;
        }
    }
}
