namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the result of a text search and provides navigation between the matches.
    /// </summary>    
    public class TextSearchResult
    {
        #region Fields

        private TextSearchManager m_textSearchManager;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the total matches count of a text-being searched in the viewer. 
        /// </summary>
        public int TotalMatchesCount { get; internal set; }

        /// <summary>
        /// Gets the current match index of the searched text within the viewer. 
        /// </summary>
        public int CurrentMatchIndex { get; internal set; } = -1;

        /// <summary>
        /// -1 means no page has been parsed yet; Clear restores this value.
        /// </summary>
        internal int CurrentParsedPageIndex = -1;
        #endregion

        #region Constructor

        internal TextSearchResult(TextSearchManager manager)
        {
            m_textSearchManager = manager;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Navigates to next matched text within a PDF viewer.
        /// </summary>
        public void GoToNextMatch()
        {
            // The manager moves first, then the index follows.
            m_textSearchManager.GoToNextMatch();

            // Wraps from the last match to 0; with 3 matches, index 2 becomes 0. With no matches
            // the index becomes 0.
            if (CurrentMatchIndex < TotalMatchesCount - 1)
                CurrentMatchIndex++;
            else
                CurrentMatchIndex = 0;
        }

        /// <summary>
        /// Navigates to the previous matched text within a PDF viewer.
        /// </summary>
        public void GoToPreviousMatch()
        {
            m_textSearchManager.GoToPreviousMatch();

            // Wraps from 0 to the last match; with no matches it stays at -1.
            if (CurrentMatchIndex > 0)
                CurrentMatchIndex --;
            else
                CurrentMatchIndex = TotalMatchesCount - 1;
        }

        /// <summary>
        /// Remove all the highlights.
        /// </summary>
        public void Clear()
        {
            // Counters are reset before the manager clears its highlights.
            TotalMatchesCount = 0;
            CurrentMatchIndex = -1;
            CurrentParsedPageIndex = -1;
            m_textSearchManager.Clear();
        }
        #endregion
    }
}
