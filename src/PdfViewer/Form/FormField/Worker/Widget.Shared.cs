using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Widget contains the rectangular area and borders. The form field might have single or multiple widgets.
    /// </summary>
    public class Widget : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the border width.
        /// </summary>
        private float borderWidth;
        /// <summary>
        /// Occurs when the MAUI keyboard appeared.
        /// </summary>
        internal event EventHandler<AndroidKeyboardEventArgs> AndroidKeyboardAppeared;

        /// <summary>
        /// Occurs when the MAUI keyboard disappeared.
        /// </summary>
        internal event EventHandler<AndroidKeyboardEventArgs> AndroidKeyboardDisappeared;

        /// <summary>
        /// Holds the border color.
        /// </summary>
        private Color borderColor = Colors.Transparent;

        /// <summary>
        /// Holds the background color.
        /// </summary>
        private Color backgroundColor = Colors.Transparent;

        /// <summary>
        /// Holds the fore ground color.
        /// </summary>
        private Color foregroundColor = Colors.Black;

        /// <summary>
        /// Initializes a new instance of the <see cref="Widget"/> class.
        /// </summary>
        /// <param name="field">The corresponding form field.</param>
        /// <param name="bounds">The bounds of the widget.</param>
        /// <param name="index">The index value of the widget.</param>
        internal Widget(FormField field, RectF bounds, int index)
        {
            Field = field;
            // Callers pass bounds already adjusted for page rotation.
            this.Bounds = bounds;
            PageIndex = index;
        }

        /// <summary>
        /// Raises the <see cref="AndroidKeyboardAppeared" /> event.
        /// </summary>
        /// <param name="e">The <see cref="AndroidKeyboardEventArgs"/> instance containing the event data.</param>
        internal void OnKeyboardAppeared(AndroidKeyboardEventArgs e)
        {
            // Raised with this widget as sender; does nothing without subscribers.
            AndroidKeyboardAppeared?.Invoke(this, e);
        }

        /// <summary>
        /// Raises the <see cref="AndroidKeyboardDisappeared" /> event.
        /// </summary>
        /// <param name="e">The <see cref="AndroidKeyboardEventArgs"/> instance containing the event data.</param>
        internal void OnKeyboardDisappeared(AndroidKeyboardEventArgs e)
        {
            AndroidKeyboardDisappeared?.Invoke(this, e);
        }

        /// <summary>
        /// Gets the field.
        /// </summary>
        /// <value>The <see cref="FormField"/> value.</value>
        public FormField Field { get; }

        /// <summary>
        /// Gets the bounds of widget.
        /// </summary>
        /// <value>The <see cref="RectF"/> value.</value>
        internal RectF Bounds { get; set; }

        /// <summary>
        /// Gets the page index of the widget.
        /// </summary>
        /// <value>Represents the widget page index.</value>
        internal int PageIndex { get; set; }

        /// <summary>
        /// Gets or sets the width of the border.
        /// </summary>
        /// <value>The width of the border.</value>
        public float BorderWidth
        {
            get
            {
                return borderWidth;
            }

            set
            {
                // Exact float comparison; only a differing value raises PropertyChanged.
                if (borderWidth != value)
                {
                    float oldValue = borderWidth;
                    borderWidth = value;
                    OnPropertyChanged("BorderWidth");
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        /// <value>The border color.</value>
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }

            set
            {
                if (borderColor != value)
                {
                    Color oldValue = borderColor;
                    borderColor = value;
                    OnPropertyChanged("BorderColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        /// <value>The background color.</value>
        public Color BackgroundColor
        {
            get
            {
                return backgroundColor;
            }

            set
            {
                if (backgroundColor != value)
                {
                    Color oldValue = backgroundColor;
                    backgroundColor = value;
                    OnPropertyChanged("BackgroundColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        /// <value>The foreground color.</value>
        public Color ForegroundColor
        {
            get
            {
                return foregroundColor;
            }

            set
            {
                if (foregroundColor != value)
                {
                    Color oldValue = foregroundColor;
                    foregroundColor = value;
                    OnPropertyChanged("ForegroundColor");
                }
            }
        }

        /// <summary>
        /// Raised only by the public setters, with the property name; the Set methods never raise
        /// it.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Sets the background color.
        /// </summary>
        /// <param name="color">The color value.</param>
        internal void SetBackgroundColor(Color color)
        {
            // Writes the backing field without raising PropertyChanged, so bound views are not
            // notified. The form field constructors use these methods while building widgets.
            backgroundColor = color;
        }

        /// <summary>
        /// Sets the border color.
        /// </summary>
        /// <param name="color">The color value.</param>
        internal void SetBorderColor(Color color)
        {
            // Writes the backing field without notification, like SetBackgroundColor.
            borderColor = color;
        }

        /// <summary>
        /// Sets the border width.
        /// </summary>
        /// <param name="width">The width value.</param>
        internal void SetBorderWidth(float width)
        {
            // Writes the backing field without notification; the BorderWidth setter is the
            // notifying path.
            borderWidth = width;
        }

        /// <summary>
        /// Sets the foreground color.
        /// </summary>
        /// <param name="color">The foreground value.</param>
        internal void SetForegroundColor(Color color)
        {
            // Writes the backing field without notification, like SetBackgroundColor.
            foregroundColor = color;
        }

        internal void OnPropertyChanged(string prop)
        {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(prop);
            PropertyChanged?.Invoke(this, e);
        }
    }
}
