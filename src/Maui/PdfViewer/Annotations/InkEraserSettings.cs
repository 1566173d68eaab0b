using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that holds the property related to ink annotation eraser.
    /// </summary>
    public class InkEraserSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the thickness of the ink annotation eraser.
        /// </summary>
        private float thickness;

        /// <summary>
        /// Gets or sets the thickness of the ink annotation eraser to erase the added ink annotation
        /// below the eraser.
        /// </summary>
        public float Thickness
        {
            get
            {
                return thickness;
            }

            set
            {
                // Raises PropertyChanged only on an actual change; any value, including zero or a
                // negative, is stored.
                if (thickness != value)
                {
                    thickness = value;
                    OnPropertyChanged(nameof(Thickness));
                }
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Called when the property is changed.
        /// </summary>
        /// <param name="name">Specifies to see the changed property name.</param>
        internal void OnPropertyChanged(string name)
        {
            // With no subscribers this does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
