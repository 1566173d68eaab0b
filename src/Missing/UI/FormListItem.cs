using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents an option of a list box or combo box form field in the dialog that lists the options.
    /// </summary>
    internal class FormListItem : INotifyPropertyChanged
    {
        private bool m_isChecked;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormListItem"/> class.
        /// </summary>
        /// <param name="title">The text of the option.</param>
        /// <param name="isChecked">Whether the option is selected.</param>
        internal FormListItem(string title, bool isChecked)
        {
            this.Title = title;
            this.m_isChecked = isChecked;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets the text of the option.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the option is selected.
        /// </summary>
        public bool IsChecked
        {
            get => this.m_isChecked;
            set
            {
                if (this.m_isChecked != value)
                {
                    this.m_isChecked = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsChecked)));
                }
            }
        }
    }
}
