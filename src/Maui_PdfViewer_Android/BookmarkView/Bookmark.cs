namespace Syncfusion.Maui.PdfViewer
{
    using System.ComponentModel;
    using Microsoft.Maui.Graphics;

    /// <summary>
    /// Represents the bookmark class.
    /// </summary>
    public class Bookmark : INotifyPropertyChanged
    {
        /// <summary>
        /// Represent the page number of the bookmark.
        /// </summary>
        private int pageNumber=0;

        /// <summary>
        /// Represent the name of the bookmark.
        /// </summary>
        private string name=string.Empty;

        /// <summary>
        /// Provides notification about the property change.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="Bookmark" /> class.
        /// </summary>
        /// <param name="name">Name of the bookmark.</param>
        /// <param name="pageNumber">Page number of the bookmark.</param>
        public Bookmark(string name, int pageNumber)
        {
            // Name goes through its setter, but no handler can be attached yet during
            // construction.
            this.Name = name;
            this.PageNumber = pageNumber;
        }
        #region Public Properties

        /// <summary>
        /// Gets the page number of the bookmark.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }

            // The page number can only be set at construction and raises no change notification.
            private set
            {
                this.pageNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the bookmark.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // PropertyChanged fires only when the name actually changes.
                if (this.name != value)
                {
                    this.name = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Name)));
                }
            }
        }

        #endregion
    }
}
