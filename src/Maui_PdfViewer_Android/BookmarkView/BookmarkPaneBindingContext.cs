using System.Collections.Generic;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that provides a mechanism for binding data to the bookmark pane.
    /// </summary>
    internal class BookmarkPaneBindingContext : System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Represents the bookmark.
        /// </summary>
        private PdfBookmark bookmark;

        /// <summary>
        /// Represents the expansion state of bookmark.
        /// </summary>
        private bool isExpanded = false;

        /// <summary>
        /// Holds child bookmarks of this bookmark.
        /// </summary>
        private IReadOnlyList<BookmarkPaneBindingContext>? children = null;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the value of a property is changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Child bookmarks of this bookmark.
        /// </summary>
        internal IReadOnlyList<BookmarkPaneBindingContext> Children
        {
            get
            {
                // Child wrappers are created on the first read and then cached. Each child wraps
                // its own children in the same lazy way, so deep trees are only built as far as
                // they are read.
                if (this.children == null && this.bookmark != null)
                {
                    this.children = new List<BookmarkPaneBindingContext>();
                    // Enumerating a PdfBookmark yields its direct children.
                    foreach (PdfBookmark child in this.bookmark)
                    {
                        ((List<BookmarkPaneBindingContext>)this.children).Add(new BookmarkPaneBindingContext(child));
                    }

                    return this.children;
                }

                return this.children;
            }
        }

        /// <summary>
        /// Gets the Page index.
        /// </summary>
        internal int PageIndex { get; private set; }
        internal Microsoft.Maui.Graphics.PointF Destination { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                // PropertyChanged fires on every set, even when the value is unchanged.
                this.isExpanded = value;
                this.OnPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Gets or sets the left margin.
        /// </summary>
        public int LeftMargin { get; set; }
        /// <summary>
        /// Gets the Title.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Gets a value indicating whether it has children.
        /// </summary>
        public bool HasChildren { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BookmarkPaneBindingContext" /> class.
        /// </summary>
        internal BookmarkPaneBindingContext(PdfBookmark bookmark)
        {
            this.bookmark = bookmark;
            this.Title = bookmark.Title;
            PdfLoadedPage? loadedPage;
            // A named destination takes precedence over a direct one. When neither exists,
            // PageIndex stays 0 and Destination stays (0,0).
            if (bookmark.NamedDestination != null && bookmark.NamedDestination.Destination != null)
            {
                loadedPage = bookmark.NamedDestination.Destination!.Page as PdfLoadedPage;
                this.PageIndex = bookmark.NamedDestination.Destination.PageIndex;
                this.Destination = new Microsoft.Maui.Graphics.PointF(bookmark.NamedDestination.Destination.Location.X, bookmark.NamedDestination.Destination.Location.Y);
            }
            else if (bookmark.Destination != null)
            {
                loadedPage = bookmark.Destination.Page as PdfLoadedPage;
                this.PageIndex = bookmark.Destination.PageIndex;
                this.Destination = new Microsoft.Maui.Graphics.PointF(bookmark.Destination.Location.X, bookmark.Destination.Location.Y);
            }
            // Taken from Count, so the pane can tell whether children exist without building the
            // Children list.
            this.HasChildren = bookmark.Count > 0;
        }

        #endregion

        /// <summary>
        /// Raises this object's <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        private void OnPropertyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
