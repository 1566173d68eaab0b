using System.ComponentModel;
using System.Globalization;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Converts a flow direction to the rotation that mirrors an arrow icon for right-to-left layouts.
    /// </summary>
    internal class FlowDirectionToRotationConverter : IValueConverter
    {
        /// <inheritdoc/>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is FlowDirection flowDirection && flowDirection == FlowDirection.RightToLeft ? 180d : 0d;
        }

        /// <inheritdoc/>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is double rotation && rotation == 180d ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }
    }

    /// <summary>
    /// Converts the expanded state of an outline element to the glyph of its expander button.
    /// </summary>
    internal class OutlineElementExpandIconConverter : IValueConverter
    {
        // Glyphs of the Material icon font. The button is rotated by 180 degrees in right-to-left layouts
        // (FlowDirectionToRotationConverter), so the right arrow then points left by itself, while the down
        // arrow must be given as an up arrow to keep pointing down.
        private const string CollapsedGlyph = "\uE706";

        private const string ExpandedGlyph = "\uE704";

        private const string ExpandedRotatedGlyph = "\uE705";

        /// <summary>
        /// Gets or sets a value indicating whether the layout is right-to-left.
        /// </summary>
        internal bool IsRTL { get; set; }

        /// <inheritdoc/>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is bool isExpanded && isExpanded)
                return this.IsRTL ? ExpandedRotatedGlyph : ExpandedGlyph;
            return CollapsedGlyph;
        }

        /// <inheritdoc/>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is string glyph && glyph != CollapsedGlyph;
        }
    }

    /// <summary>
    /// Converts the indent of an outline element to the margin of its row.
    /// </summary>
    internal class OutlineElementMarginConverter : IValueConverter
    {
        /// <inheritdoc/>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            double left = value is int indent ? indent : 0;
            return new Thickness(left, 0, 0, 0);
        }

        /// <inheritdoc/>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is Thickness margin ? (int)margin.Left : 0;
        }
    }

    /// <summary>
    /// Converts whether an outline element has children to the padding of its row: a row without an expander
    /// button gets the vertical space that button would take.
    /// </summary>
    internal class OutlineElementPaddingConverter : IValueConverter
    {
        /// <inheritdoc/>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is bool hasChildren && hasChildren ? new Thickness(0) : new Thickness(0, 4, 0, 4);
        }

        /// <inheritdoc/>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is Thickness padding && padding.Top == 0 && padding.Bottom == 0;
        }
    }

    /// <summary>
    /// Holds whether a custom bookmark can be added for the current page; the add button and its disabled
    /// look are bound to <see cref="IsEnabled"/>.
    /// </summary>
    internal class OutlineElementCustomBookmarkIconConverter : IValueConverter, INotifyPropertyChanged
    {
        private bool m_isEnabled = true;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether a custom bookmark can be added for the current page.
        /// </summary>
        public bool IsEnabled
        {
            get => this.m_isEnabled;
            set
            {
                if (this.m_isEnabled != value)
                {
                    this.m_isEnabled = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsEnabled)));
                }
            }
        }

        /// <inheritdoc/>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is bool visible ? visible && this.IsEnabled : this.IsEnabled;
        }

        /// <inheritdoc/>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Converts a boolean to its inverse.
    /// </summary>
    internal class InverseBooleanConverter : IValueConverter
    {
        /// <inheritdoc/>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is bool boolean ? !boolean : value;
        }

        /// <inheritdoc/>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is bool boolean ? !boolean : value;
        }
    }
}
