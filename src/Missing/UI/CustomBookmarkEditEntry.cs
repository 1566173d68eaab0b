namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the entry in which a custom bookmark is renamed in the outline view; it shows and hides the
    /// soft keyboard as the <see cref="CustomizedEntry"/> does.
    /// </summary>
    internal class CustomBookmarkEditEntry : CustomizedEntry
    {
    }
}
