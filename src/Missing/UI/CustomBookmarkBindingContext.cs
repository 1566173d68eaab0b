using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a custom bookmark as an item of the custom bookmark list of the outline view.
    /// </summary>
    internal class CustomBookmarkBindingContext : INotifyPropertyChanged
    {
        private bool m_isAllowEdit;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomBookmarkBindingContext"/> class.
        /// </summary>
        /// <param name="bookmark">The custom bookmark.</param>
        internal CustomBookmarkBindingContext(Bookmark bookmark)
        {
            this.Bookmark = bookmark;
            bookmark.PropertyChanged += this.Bookmark_PropertyChanged;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets the custom bookmark.
        /// </summary>
        public Bookmark? Bookmark { get; }

        /// <summary>
        /// Gets or sets the name of the custom bookmark.
        /// </summary>
        public string BookmarkName
        {
            get => this.Bookmark?.Name ?? string.Empty;
            set
            {
                if (this.Bookmark != null)
                    this.Bookmark.Name = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the name is being edited.
        /// </summary>
        public bool IsAllowEdit
        {
            get => this.m_isAllowEdit;
            set
            {
                if (this.m_isAllowEdit != value)
                {
                    this.m_isAllowEdit = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsAllowEdit)));
                }
            }
        }

        private void Bookmark_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Syncfusion.Maui.PdfViewer.Bookmark.Name))
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.BookmarkName)));
        }
    }
}
