// Stand-in for MAUI (Microsoft.Maui.Controls): Label and the plain text measure the controls share.
using Microsoft.Maui.Graphics;
namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// A view that shows text.
    /// </summary>
    public class Label : View, IText
    {
        /// <summary>Bindable property for <see cref="Text"/>.</summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Label), null,
            propertyChanged: (b, o, n) => ((Label)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="TextColor"/>.</summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Label), null);

        /// <summary>Bindable property for <see cref="FontSize"/>.</summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Label), TextMeasure.DefaultFontSize,
            propertyChanged: (b, o, n) => ((Label)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="FontFamily"/>.</summary>
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(Label), null);

        /// <summary>Bindable property for <see cref="FontAttributes"/>.</summary>
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(Label), FontAttributes.None);

        /// <summary>Bindable property for <see cref="Padding"/>.</summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Label), new Thickness(),
            propertyChanged: (b, o, n) => ((Label)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="CharacterSpacing"/>.</summary>
        public static readonly BindableProperty CharacterSpacingProperty = BindableProperty.Create(nameof(CharacterSpacing), typeof(double), typeof(Label), 0.0,
            propertyChanged: (b, o, n) => ((Label)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="LineHeight"/>.</summary>
        public static readonly BindableProperty LineHeightProperty = BindableProperty.Create(nameof(LineHeight), typeof(double), typeof(Label), -1.0,
            propertyChanged: (b, o, n) => ((Label)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="LineBreakMode"/>.</summary>
        public static readonly BindableProperty LineBreakModeProperty = BindableProperty.Create(nameof(LineBreakMode), typeof(LineBreakMode), typeof(Label), LineBreakMode.WordWrap,
            propertyChanged: (b, o, n) => ((Label)b).InvalidateMeasure());

        /// <summary>Gets or sets the text.</summary>
        public string? Text
        {
            get => (string?)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        string IText.Text => Text ?? string.Empty;

        /// <summary>Gets or sets the text color.</summary>
        public Color? TextColor
        {
            get => (Color?)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        /// <summary>Gets or sets the font size.</summary>
        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        /// <summary>Gets or sets the font family.</summary>
        public string? FontFamily
        {
            get => (string?)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        /// <summary>Gets or sets bold/italic.</summary>
        public FontAttributes FontAttributes
        {
            get => (FontAttributes)GetValue(FontAttributesProperty);
            set => SetValue(FontAttributesProperty, value);
        }

        /// <summary>Gets or sets whether the font follows the system text size.</summary>
        public bool FontAutoScalingEnabled { get; set; } = true;

        /// <summary>Gets or sets the horizontal text alignment.</summary>
        public TextAlignment HorizontalTextAlignment { get; set; }

        /// <summary>Gets or sets the vertical text alignment.</summary>
        public TextAlignment VerticalTextAlignment { get; set; }

        /// <summary>Gets or sets the space around the text.</summary>
        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        /// <summary>Gets or sets extra space between characters.</summary>
        public double CharacterSpacing
        {
            get => (double)GetValue(CharacterSpacingProperty);
            set => SetValue(CharacterSpacingProperty, value);
        }

        /// <summary>Gets or sets the line height multiplier (-1 for the font's own).</summary>
        public double LineHeight
        {
            get => (double)GetValue(LineHeightProperty);
            set => SetValue(LineHeightProperty, value);
        }

        /// <summary>Gets or sets how lines wrap or truncate.</summary>
        public LineBreakMode LineBreakMode
        {
            get => (LineBreakMode)GetValue(LineBreakModeProperty);
            set => SetValue(LineBreakModeProperty, value);
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            return TextMeasure.Measure(Text, FontSize, CharacterSpacing, LineHeight, Padding, widthConstraint,
                LineBreakMode is LineBreakMode.WordWrap or LineBreakMode.CharacterWrap);
        }
    }

    /// <summary>
    /// Measures text with average glyph widths, as the host renders nothing.
    /// </summary>
    static class TextMeasure
    {
        internal const double DefaultFontSize = 14;

        /// <summary>Measures <paramref name="text"/> (wrapping at words to <paramref name="maxWidth"/> if asked).</summary>
        internal static Size Measure(string? text, double fontSize, double characterSpacing, double lineHeight, Thickness padding, double maxWidth, bool wrap)
        {
            fontSize = fontSize > 0 ? fontSize : DefaultFontSize;
            double charWidth = fontSize * 0.55 + characterSpacing * fontSize / 1000;
            double available = Math.Max(charWidth, maxWidth - padding.Left - padding.Right);
            double width = 0;
            int lines = 0;
            foreach (string line in (text ?? string.Empty).Split('\n'))
            {
                double lineWidth = 0;
                lines++;
                foreach (string word in line.Split(' '))
                {
                    double wordWidth = word.Length * charWidth;
                    double next = lineWidth == 0 ? wordWidth : lineWidth + charWidth + wordWidth;
                    if (wrap && lineWidth > 0 && next > available)
                    {
                        width = Math.Max(width, lineWidth);
                        lines++;
                        lineWidth = wordWidth;
                    }
                    else
                    {
                        lineWidth = next;
                    }
                }

                width = Math.Max(width, lineWidth);
            }

            double lineSpacing = fontSize * 1.2 * (lineHeight > 0 ? lineHeight : 1);
            return new Size(width + padding.Left + padding.Right, lines * lineSpacing + padding.Top + padding.Bottom);
        }
    }
}
