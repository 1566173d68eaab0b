namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Holds the constants of the sticky note view.
    /// </summary>
    internal static class StickyNoteViewConstants
    {
        /// <summary>
        /// The corner radius of the selection border drawn around a sticky note.
        /// </summary>
        internal const float CornerRadius = 4f;
    }
}
