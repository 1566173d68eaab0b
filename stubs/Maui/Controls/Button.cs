// Stand-in for MAUI (Microsoft.Maui.Controls): Button, which clicks (and runs its Command) when the host delivers a tap.
using System.Windows.Input;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// A button that shows text and raises <see cref="Clicked"/> and runs <see cref="Command"/> when tapped.
    /// </summary>
    public class Button : View, IText
    {
        static readonly BindablePropertyKey IsPressedPropertyKey = BindableProperty.CreateReadOnly(nameof(IsPressed), typeof(bool), typeof(Button), false);

        /// <summary>Bindable property for <see cref="IsPressed"/>.</summary>
        public static readonly BindableProperty IsPressedProperty = IsPressedPropertyKey.BindableProperty;

        /// <summary>Bindable property for <see cref="Text"/>.</summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Button), null,
            propertyChanged: (b, o, n) => ((Button)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="TextColor"/>.</summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Button), null);

        /// <summary>Bindable property for <see cref="FontSize"/>.</summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Button), TextMeasure.DefaultFontSize,
            propertyChanged: (b, o, n) => ((Button)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="Padding"/>.</summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Button), new Thickness(14, 10),
            propertyChanged: (b, o, n) => ((Button)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="BorderWidth"/>.</summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(Button), -1.0);

        /// <summary>Bindable property for <see cref="Command"/>.</summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(Button), null,
            propertyChanged: (b, o, n) => ((Button)b).OnCommandChanged((ICommand?)o, (ICommand?)n));

        /// <summary>Bindable property for <see cref="CommandParameter"/>.</summary>
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(Button), null,
            propertyChanged: (b, o, n) => ((Button)b).UpdateCommandEnabled());

        bool m_disabledByCommand;

        /// <summary>Raised when the button is tapped.</summary>
        public event EventHandler? Clicked;

        /// <summary>Raised when a touch goes down on the button.</summary>
        public event EventHandler? Pressed;

        /// <summary>Raised when the touch is lifted.</summary>
        public event EventHandler? Released;

        /// <summary>Gets whether a touch is down on the button.</summary>
        public bool IsPressed => (bool)GetValue(IsPressedProperty);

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

        /// <summary>Gets or sets bold/italic.</summary>
        public FontAttributes FontAttributes { get; set; }

        /// <summary>Gets or sets the border color.</summary>
        public Color? BorderColor { get; set; }

        /// <summary>Gets or sets whether the font follows the system text size.</summary>
        public bool FontAutoScalingEnabled { get; set; } = true;

        /// <summary>Gets or sets how the text wraps or truncates.</summary>
        public LineBreakMode LineBreakMode { get; set; } = LineBreakMode.NoWrap;

        /// <summary>Gets or sets the corner radius.</summary>
        public int CornerRadius { get; set; } = -1;

        /// <summary>Gets or sets the border width.</summary>
        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        /// <summary>Gets or sets the space around the text.</summary>
        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        /// <summary>Gets or sets the command run on click.</summary>
        public ICommand? Command
        {
            get => (ICommand?)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>Gets or sets the command parameter.</summary>
        public object? CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        void OnCommandChanged(ICommand? oldCommand, ICommand? newCommand)
        {
            if (oldCommand != null)
                oldCommand.CanExecuteChanged -= OnCanExecuteChanged;
            if (newCommand != null)
                newCommand.CanExecuteChanged += OnCanExecuteChanged;
            UpdateCommandEnabled();
        }

        void OnCanExecuteChanged(object? sender, EventArgs e) => UpdateCommandEnabled();

        /// <summary>Disables the button while its command cannot execute, as MAUI does.</summary>
        void UpdateCommandEnabled()
        {
            bool canExecute = Command?.CanExecute(CommandParameter) ?? true;
            if (!canExecute && IsEnabled)
            {
                m_disabledByCommand = true;
                IsEnabled = false;
            }
            else if (canExecute && m_disabledByCommand)
            {
                m_disabledByCommand = false;
                IsEnabled = true;
            }
        }

        /// <inheritdoc/>
        protected internal override bool OnHostInput(HostInput input)
        {
            switch (input.Kind)
            {
                case HostInputKind.Pressed:
                    SendPressed();
                    return true;
                case HostInputKind.Released:
                    SendReleased();
                    return true;
                case HostInputKind.Cancelled:
                    SetValue(IsPressedPropertyKey, false);
                    return true;
                case HostInputKind.Tap:
                    if (!IsPressed)
                        SendPressed();
                    SendReleased();
                    SendClicked();
                    return true;
            }

            return base.OnHostInput(input);
        }

        void SendPressed()
        {
            if (!IsEnabled)
                return;
            SetValue(IsPressedPropertyKey, true);
            Pressed?.Invoke(this, EventArgs.Empty);
        }

        void SendReleased()
        {
            if (!IsPressed)
                return;
            SetValue(IsPressedPropertyKey, false);
            Released?.Invoke(this, EventArgs.Empty);
        }

        void SendClicked()
        {
            if (!IsEnabled)
                return;
            ICommand? command = Command;
            object? parameter = CommandParameter;
            if (command != null && !command.CanExecute(parameter))
                return;
            Clicked?.Invoke(this, EventArgs.Empty);
            command?.Execute(parameter);
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            return TextMeasure.Measure(Text, FontSize, 0, -1, Padding, widthConstraint, LineBreakMode is LineBreakMode.WordWrap or LineBreakMode.CharacterWrap);
        }
    }
}
