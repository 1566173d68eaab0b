using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the annotation properties for an instance of the selected annotation
    /// </summary>
    internal class SecondaryAnnotationToolbarViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the FillColor of the selected PdfAnnotation
        /// </summary>
        private Color? fillColor = null;

        /// <summary>
        /// Holds the Color of the selected PdfAnnotation
        /// </summary>
        private Color? color = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecondaryAnnotationToolbarViewModel"/> class.
        /// </summary>
        public SecondaryAnnotationToolbarViewModel()
        {
            // Both colors start as Transparent rather than null, so a new instance has a color
            // before any annotation is chosen.
            fillColor = Colors.Transparent;
            color = Colors.Transparent;
        }

        /// <summary>
        /// Gets or sets the FillColor of selected PdfAnnotation
        /// </summary>
        public Color? FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                // Only a value that differs under != is stored and announced, so assigning the
                // same color again raises no PropertyChanged.
                if (fillColor != value)
                {
                    fillColor = value;
                    // The event name must match the property name exactly, or bindings to
                    // FillColor won't refresh.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FillColor"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the Color of selected PdfAnnotation
        /// </summary>
        public Color? Color
        {
            get
            {
                return color;
            }
            set
            {
                if (color != value)
                {
                    color = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Color"));
                }
            }
        }

        /// <summary>
        /// Event raised when particular class property has changed
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
