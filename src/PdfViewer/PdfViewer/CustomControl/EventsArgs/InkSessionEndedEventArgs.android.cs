using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Carries the inks left unconfirmed when an ink session ends, plus a page value to skip.
    /// </summary>
    internal class InkSessionEndedEventArgs : System.EventArgs
    {

        #region Properties

        /// <summary>
        /// Gets the number of pages to be skipped. 
        /// </summary>
        internal int PageNumberToSkip { get; set; }

        /// <summary>
        /// Gets the collection of inks that are to be added to the document.
        /// </summary>
        internal List<InkAnnotation> UnconfirmedInks{ get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the InkSessionEndedEventArgs class.
        /// </summary>
        /// <param name="e">Provides the collection of Ink to add to the document.</param>
        /// <param name="i">Provides the number of pages to be skipped as pagenumber-1.</param>
        public InkSessionEndedEventArgs(List<InkAnnotation> e, int i)
        {
            // The list reference is stored, not copied, so later changes by the caller show
            // through UnconfirmedInks.
            this.UnconfirmedInks= e;
            // Stored as given with no range check; zero or negative values are kept.
            this.PageNumberToSkip= i;
        }

        #endregion
    }
}
