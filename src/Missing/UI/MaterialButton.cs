using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a button that shows the colors of its normal, hover, pressed and disabled states.
    /// </summary>
    internal class MaterialButton : Button, ITouchListener
    {
        #region Fields

        private bool m_isPressed;

        private bool m_isHovered;

        private Color? m_normalBackgroundColor, m_hoverBackgroundColor, m_pressedBackgroundColor, m_disabledBackgroundColor;

        private Color? m_normalTextColor, m_hoverTextColor, m_pressedTextColor, m_disabledTextColor;

        private Color? m_normalBorderColor, m_hoverBorderColor, m_pressedBorderColor, m_disabledBorderColor;

        private double? m_normalBorderThickness, m_hoverBorderThickness, m_pressedBorderThickness, m_disabledBorderThickness;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialButton"/> class.
        /// </summary>
        internal MaterialButton()
        {
            this.Pressed += (s, e) => { this.m_isPressed = true; this.UpdateStateStyle(); };
            this.Released += (s, e) => { this.m_isPressed = false; this.UpdateStateStyle(); };
            this.AddTouchListener(this);
            this.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(this.IsEnabled))
                    this.UpdateStateStyle();
            };
        }

        #endregion

        #region Properties

        /// <summary>Gets or sets the background color of the normal state.</summary>
        internal Color? NormalBackgroundColor { get => m_normalBackgroundColor; set => Set(ref m_normalBackgroundColor, value); }

        /// <summary>Gets or sets the background color of the hover state.</summary>
        internal Color? HoverBackgroundColor { get => m_hoverBackgroundColor; set => Set(ref m_hoverBackgroundColor, value); }

        /// <summary>Gets or sets the background color of the pressed state.</summary>
        internal Color? PressedBackgroundColor { get => m_pressedBackgroundColor; set => Set(ref m_pressedBackgroundColor, value); }

        /// <summary>Gets or sets the background color of the disabled state.</summary>
        internal Color? DisabledBackgroundColor { get => m_disabledBackgroundColor; set => Set(ref m_disabledBackgroundColor, value); }

        /// <summary>Gets or sets the text color of the normal state.</summary>
        internal Color? NormalTextColor { get => m_normalTextColor; set => Set(ref m_normalTextColor, value); }

        /// <summary>Gets or sets the text color of the hover state.</summary>
        internal Color? HoverTextColor { get => m_hoverTextColor; set => Set(ref m_hoverTextColor, value); }

        /// <summary>Gets or sets the text color of the pressed state.</summary>
        internal Color? PressedTextColor { get => m_pressedTextColor; set => Set(ref m_pressedTextColor, value); }

        /// <summary>Gets or sets the text color of the disabled state.</summary>
        internal Color? DisabledTextColor { get => m_disabledTextColor; set => Set(ref m_disabledTextColor, value); }

        /// <summary>Gets or sets the border color of the normal state.</summary>
        internal Color? NormalBorderColor { get => m_normalBorderColor; set => Set(ref m_normalBorderColor, value); }

        /// <summary>Gets or sets the border color of the hover state.</summary>
        internal Color? HoverBorderColor { get => m_hoverBorderColor; set => Set(ref m_hoverBorderColor, value); }

        /// <summary>Gets or sets the border color of the pressed state.</summary>
        internal Color? PressedBorderColor { get => m_pressedBorderColor; set => Set(ref m_pressedBorderColor, value); }

        /// <summary>Gets or sets the border color of the disabled state.</summary>
        internal Color? DisabledBorderColor { get => m_disabledBorderColor; set => Set(ref m_disabledBorderColor, value); }

        /// <summary>Gets or sets the border thickness of the normal state.</summary>
        internal double? NormalBorderThickness { get => m_normalBorderThickness; set => Set(ref m_normalBorderThickness, value); }

        /// <summary>Gets or sets the border thickness of the hover state.</summary>
        internal double? HoverBorderThickness { get => m_hoverBorderThickness; set => Set(ref m_hoverBorderThickness, value); }

        /// <summary>Gets or sets the border thickness of the pressed state.</summary>
        internal double? PressedBorderThickness { get => m_pressedBorderThickness; set => Set(ref m_pressedBorderThickness, value); }

        /// <summary>Gets or sets the border thickness of the disabled state.</summary>
        internal double? DisabledBorderThickness { get => m_disabledBorderThickness; set => Set(ref m_disabledBorderThickness, value); }

        /// <summary>Gets or sets the font size of the button.</summary>
        internal double NormalFontSize
        {
            get => this.FontSize;
            set => this.FontSize = value;
        }

        /// <summary>Gets or sets the corner radius of the button.</summary>
        internal double NormalCornerRadius
        {
            get => this.CornerRadius;
            set => this.CornerRadius = (int)Math.Round(value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the button to its normal (or disabled) style, as when the view that holds it disappears.
        /// </summary>
        internal void ResetStyleOnDisappearing()
        {
            this.m_isPressed = false;
            this.m_isHovered = false;
            this.UpdateStateStyle();
        }

        private void Set<T>(ref T field, T value)
        {
            field = value;
            this.UpdateStateStyle();
        }

        /// <summary>
        /// Tracks whether the pointer hovers the button and shows the colors of that state.
        /// </summary>
        /// <param name="e">The pointer event.</param>
        public void OnTouch(Syncfusion.Maui.Core.Internals.PointerEventArgs e)
        {
            switch (e.Action)
            {
                case PointerActions.Moved:
                    this.m_isHovered = true;
                    break;
                case PointerActions.Exited:
                case PointerActions.Cancelled:
                    this.m_isPressed = false;
                    this.m_isHovered = false;
                    break;
                default:
                    return;
            }

            this.UpdateStateStyle();
        }

        /// <summary>
        /// Applies the colors and border of the current state; a state without its own value takes the normal one.
        /// </summary>
        private void UpdateStateStyle()
        {
            Color? background = m_normalBackgroundColor, text = m_normalTextColor, border = m_normalBorderColor;
            double? thickness = m_normalBorderThickness;
            if (!this.IsEnabled)
            {
                background = m_disabledBackgroundColor ?? background;
                text = m_disabledTextColor ?? text;
                border = m_disabledBorderColor ?? border;
                thickness = m_disabledBorderThickness ?? thickness;
            }
            else if (m_isPressed)
            {
                background = m_pressedBackgroundColor ?? background;
                text = m_pressedTextColor ?? text;
                border = m_pressedBorderColor ?? border;
                thickness = m_pressedBorderThickness ?? thickness;
            }
            else if (m_isHovered)
            {
                background = m_hoverBackgroundColor ?? background;
                text = m_hoverTextColor ?? text;
                border = m_hoverBorderColor ?? border;
                thickness = m_hoverBorderThickness ?? thickness;
            }

            if (background != null)
                this.BackgroundColor = background;
            if (text != null)
                this.TextColor = text;
            if (border != null)
                this.BorderColor = border;
            if (thickness != null)
                this.BorderWidth = thickness.Value;
        }

        #endregion
    }
}
