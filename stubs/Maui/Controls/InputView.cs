// Stand-in for MAUI (Microsoft.Maui.Controls): InputView, Entry, Editor and Keyboard; text is edited by the keys the host delivers.
using Microsoft.Maui.Graphics;
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui
{
    /// <summary>
    /// The kind of soft keyboard an input view asks for.
    /// </summary>
    public class Keyboard
    {
        /// <summary>Gets the default keyboard.</summary>
        public static Keyboard Default { get; } = new Keyboard();

        /// <summary>Gets the numeric keyboard.</summary>
        public static Keyboard Numeric { get; } = new Keyboard();
    }
}

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Base class of the text input views: text with <see cref="TextChanged"/>, cursor and selection,
    /// edited by the KeyDown input the host delivers (a new text puts the cursor at its end).
    /// </summary>
    public abstract class InputView : View, IText
    {
        /// <summary>Bindable property for <see cref="Text"/>.</summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(InputView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((InputView)b).OnTextChanged((string?)o, (string?)n));

        /// <summary>Bindable property for <see cref="TextColor"/>.</summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(InputView), null);

        /// <summary>Bindable property for <see cref="FontSize"/>.</summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(InputView), TextMeasure.DefaultFontSize,
            propertyChanged: (b, o, n) => ((InputView)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="IsReadOnly"/>.</summary>
        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(InputView), false);

        /// <summary>Bindable property for <see cref="MaxLength"/>.</summary>
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(InputView), int.MaxValue);

        int m_cursorPosition;
        int m_selectionLength;

        /// <summary>Raised when the text changed.</summary>
        public event EventHandler<TextChangedEventArgs>? TextChanged;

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
        public string? FontFamily { get; set; }

        /// <summary>Gets or sets whether the font follows the system text size.</summary>
        public bool FontAutoScalingEnabled { get; set; } = true;

        /// <summary>Gets or sets the text shown while empty.</summary>
        public string? Placeholder { get; set; }

        /// <summary>Gets or sets the placeholder color.</summary>
        public Color? PlaceholderColor { get; set; }

        /// <summary>Gets or sets whether the user may not edit the text.</summary>
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>Gets or sets the longest text the user may enter.</summary>
        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        /// <summary>Gets or sets whether the keyboard predicts text.</summary>
        public bool IsTextPredictionEnabled { get; set; } = true;

        /// <summary>Gets or sets whether the keyboard checks spelling.</summary>
        public bool IsSpellCheckEnabled { get; set; } = true;

        /// <summary>Gets or sets the soft keyboard kind.</summary>
        public Keyboard Keyboard { get; set; } = Keyboard.Default;

        /// <summary>Gets or sets the horizontal text alignment.</summary>
        public TextAlignment HorizontalTextAlignment { get; set; }

        /// <summary>Gets or sets the vertical text alignment.</summary>
        public TextAlignment VerticalTextAlignment { get; set; }

        /// <summary>Gets or sets the cursor position (0 to the text length).</summary>
        public int CursorPosition
        {
            get => m_cursorPosition;
            set
            {
                m_cursorPosition = Math.Clamp(value, 0, Text?.Length ?? 0);
                SelectionLength = m_selectionLength;
            }
        }

        /// <summary>Gets or sets how many characters after the cursor are selected.</summary>
        public int SelectionLength
        {
            get => m_selectionLength;
            set => m_selectionLength = Math.Clamp(value, 0, (Text?.Length ?? 0) - m_cursorPosition);
        }

        void OnTextChanged(string? oldValue, string? newValue)
        {
            m_cursorPosition = newValue?.Length ?? 0;
            m_selectionLength = 0;
            InvalidateMeasure();
            TextChanged?.Invoke(this, new TextChangedEventArgs(oldValue, newValue));
        }

        /// <summary>Handles the Enter key; returns false to insert a line break instead.</summary>
        internal abstract bool OnEnter();

        /// <summary>Taps focus the view; keys edit the text at the cursor.</summary>
        protected internal override bool OnHostInput(HostInput input)
        {
            if (input.Kind == HostInputKind.Tap && IsEnabled)
            {
                Focus();
                return true;
            }

            if (input.Kind != HostInputKind.KeyDown || input.Key == null || !IsEnabled)
                return base.OnHostInput(input);
            string text = Text ?? string.Empty;
            switch (input.Key)
            {
                case "Enter":
                    if (!OnEnter())
                        Insert("\n");
                    return true;
                case "Backspace":
                    if (!IsReadOnly && (m_selectionLength > 0 || m_cursorPosition > 0))
                    {
                        int start = m_selectionLength > 0 ? m_cursorPosition : m_cursorPosition - 1;
                        int count = Math.Max(1, m_selectionLength);
                        m_selectionLength = 0;
                        Text = text.Remove(start, count);
                        CursorPosition = start;
                    }

                    return true;
                case "Delete":
                    if (!IsReadOnly && m_cursorPosition < text.Length)
                    {
                        int count = Math.Max(1, m_selectionLength);
                        m_selectionLength = 0;
                        int start = m_cursorPosition;
                        Text = text.Remove(start, count);
                        CursorPosition = start;
                    }

                    return true;
                case "Left":
                    m_selectionLength = 0;
                    CursorPosition = m_cursorPosition - 1;
                    return true;
                case "Right":
                    m_selectionLength = 0;
                    CursorPosition = m_cursorPosition + 1;
                    return true;
                case "Home":
                    m_selectionLength = 0;
                    CursorPosition = 0;
                    return true;
                case "End":
                    m_selectionLength = 0;
                    CursorPosition = text.Length;
                    return true;
                case "Escape":
                    Unfocus();
                    return true;
            }

            if (input.IsCtrlPressed && input.Key == "A")
            {
                CursorPosition = 0;
                SelectionLength = text.Length;
                return true;
            }

            if (input.Key.Length == 1 && !input.IsCtrlPressed && !input.IsAltPressed)
            {
                string typed = char.IsLetter(input.Key[0]) && !input.IsShiftPressed ? input.Key.ToLowerInvariant() : input.Key;
                Insert(typed);
                return true;
            }

            if (input.Key == "Space")
            {
                Insert(" ");
                return true;
            }

            return base.OnHostInput(input);
        }

        /// <summary>Replaces the selection with <paramref name="value"/> at the cursor, within MaxLength.</summary>
        void Insert(string value)
        {
            if (IsReadOnly)
                return;
            string text = Text ?? string.Empty;
            string rest = text.Remove(m_cursorPosition, m_selectionLength);
            int room = Math.Max(0, MaxLength - rest.Length);
            if (room == 0)
                return;
            if (value.Length > room)
                value = value.Substring(0, room);
            int position = m_cursorPosition;
            m_selectionLength = 0;
            Text = rest.Insert(position, value);
            CursorPosition = position + value.Length;
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            string? shown = string.IsNullOrEmpty(Text) ? Placeholder : Text;
            return TextMeasure.Measure(shown, FontSize, 0, -1, new Thickness(8, 10), widthConstraint, this is Editor);
        }
    }

    /// <summary>
    /// A single-line text input.
    /// </summary>
    public class Entry : InputView
    {
        /// <summary>Raised when the user finishes the text (Enter).</summary>
        public event EventHandler? Completed;

        /// <summary>Gets or sets whether the text is hidden.</summary>
        public bool IsPassword { get; set; }

        /// <summary>Gets or sets when the clear button shows.</summary>
        public ClearButtonVisibility ClearButtonVisibility { get; set; }

        /// <inheritdoc/>
        internal override bool OnEnter()
        {
            Completed?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <inheritdoc/>
        internal override IElementHandler CreateStandInHandler() => new Handlers.EntryHandler();
    }

    /// <summary>
    /// A multi-line text input.
    /// </summary>
    public class Editor : InputView
    {
        /// <summary>Raised when editing ends (the editor loses focus).</summary>
        public event EventHandler? Completed;

        /// <summary>Initializes an editor.</summary>
        public Editor()
        {
            Unfocused += (s, e) => Completed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Gets or sets how the editor grows with its text.</summary>
        public EditorAutoSizeOption AutoSize { get; set; }

        /// <inheritdoc/>
        internal override bool OnEnter() => false;

        /// <inheritdoc/>
        internal override IElementHandler CreateStandInHandler() => new Handlers.EditorHandler();
    }
}
