namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the event arguments for the <see cref="TextSearchManager.SearchProgressChanged"/> event.
    /// </summary>
    public class TextSearchProgressEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSearchProgressEventArgs"/> class.
        /// </summary>
        internal TextSearchProgressEventArgs(TextSearchResult result)
        {
            // TotalPagesSearched is not set here and stays 0 until the search assigns it.
            this.SearchResult = result;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the search result information.
        /// </summary>
        public TextSearchResult SearchResult { get; internal set; }

        /// <summary>
        /// Gets the total pages searched.
        /// </summary>
        public int TotalPagesSearched { get; internal set; }

        #endregion
    }
}
