namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Provides data for the events of the outline view about a bookmark.
    /// </summary>
    internal class OutlineEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutlineEventArgs"/> class.
        /// </summary>
        /// <param name="title">The title of the outline element concerned, or an empty string.</param>
        /// <param name="bookmarkName">The name of the custom bookmark concerned, or an empty string.</param>
        internal OutlineEventArgs(string title, string bookmarkName)
        {
            this.Title = title;
            this.BookmarkName = bookmarkName;
        }

        /// <summary>
        /// Gets the title of the outline element concerned.
        /// </summary>
        internal string Title { get; }

        /// <summary>
        /// Gets the name of the custom bookmark concerned.
        /// </summary>
        internal string BookmarkName { get; }
    }
}
