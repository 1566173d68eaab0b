// Stand-in for Syncfusion.Maui.Core (SfTextInputLayout, LabelStyle, ContainerType, TooltipPosition).
namespace Syncfusion.Maui.Core
{
    /// <summary>How the input container of a text input layout is drawn.</summary>
    public enum ContainerType
    {
        /// <summary>A filled box.</summary>
        Filled,

        /// <summary>An outlined box.</summary>
        Outlined,

        /// <summary>No box, only an underline.</summary>
        None,
    }

    /// <summary>Where a tooltip is shown beside its target.</summary>
    public enum TooltipPosition
    {
        /// <summary>Left of the target.</summary>
        Left,

        /// <summary>Above the target.</summary>
        Top,

        /// <summary>Right of the target.</summary>
        Right,

        /// <summary>Below the target.</summary>
        Bottom,

        /// <summary>Below the target, aligned to its left edge.</summary>
        BelowLeft,
    }

    /// <summary>The text style of a label part of a control.</summary>
    public class LabelStyle
    {
        /// <summary>Gets or sets the font size.</summary>
        public double FontSize { get; set; }

        /// <summary>Gets or sets the text colour.</summary>
        public Color? TextColor { get; set; }
    }

    /// <summary>
    /// Frames an input view (and an optional trailing view) and follows its state: it goes to the visual state
    /// "Error" while HasError is set, else "Focused" while the input has focus, else "Normal".
    /// </summary>
    public class SfTextInputLayout : SfView
    {
        /// <summary>Identifies the <see cref="Stroke"/> property.</summary>
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(SfTextInputLayout), Colors.Gray);

        View? content;
        View? trailingView;
        bool hasError;

        /// <summary>Initializes a new instance.</summary>
        public SfTextInputLayout()
        {
            this.Loaded += (s, e) => this.UpdateState();
        }

        /// <summary>Gets or sets the input view.</summary>
        public View? Content
        {
            get => this.content;
            set => this.content = this.Replace(this.content, value, true);
        }

        /// <summary>Gets or sets the view shown after the input.</summary>
        public View? TrailingView
        {
            get => this.trailingView;
            set => this.trailingView = this.Replace(this.trailingView, value, false);
        }

        /// <summary>Gets or sets the padding around the input view.</summary>
        public Thickness InputViewPadding { get; set; }

        /// <summary>Gets or sets whether the hint is shown.</summary>
        public bool ShowHint { get; set; } = true;

        /// <summary>Gets or sets the background of the input container.</summary>
        public Brush? ContainerBackground { get; set; }

        /// <summary>Gets or sets the stroke thickness while focused.</summary>
        public double FocusedStrokeThickness { get; set; } = 2;

        /// <summary>Gets or sets the stroke thickness while not focused.</summary>
        public double UnfocusedStrokeThickness { get; set; } = 1;

        /// <summary>Gets or sets the stroke colour.</summary>
        public Color Stroke
        {
            get => (Color)this.GetValue(StrokeProperty);
            set => this.SetValue(StrokeProperty, value);
        }

        /// <summary>Gets or sets the container type.</summary>
        public ContainerType ContainerType { get; set; } = ContainerType.Filled;

        /// <summary>Gets or sets whether space is kept for the helper and error labels.</summary>
        public bool ReserveSpaceForAssistiveLabels { get; set; } = true;

        /// <summary>Gets or sets whether the input is in error.</summary>
        public bool HasError
        {
            get => this.hasError;
            set
            {
                this.hasError = value;
                this.UpdateState();
            }
        }

        /// <summary>Gets or sets the error text.</summary>
        public string? ErrorText { get; set; }

        /// <summary>Gets or sets the style of the error label.</summary>
        public LabelStyle? ErrorLabelStyle { get; set; }

        /// <summary>Gets or sets whether a password can be shown.</summary>
        public bool EnablePasswordVisibilityToggle { get; set; }

        /// <summary>Gets or sets the corner radius of the outline.</summary>
        public double OutlineCornerRadius { get; set; }

        /// <summary>Focuses the input view.</summary>
        public new bool Focus()
        {
            return this.content?.Focus() ?? base.Focus();
        }

        View? Replace(View? oldView, View? newView, bool isInput)
        {
            if (oldView == newView)
                return newView;
            if (oldView != null)
            {
                this.Children.Remove(oldView);
                if (isInput)
                {
                    oldView.Focused -= this.OnInputFocusChanged;
                    oldView.Unfocused -= this.OnInputFocusChanged;
                }
            }

            if (newView != null)
            {
                this.Children.Add(newView);
                if (isInput)
                {
                    newView.Focused += this.OnInputFocusChanged;
                    newView.Unfocused += this.OnInputFocusChanged;
                }
            }

            return newView;
        }

        void OnInputFocusChanged(object? sender, FocusEventArgs e)
        {
            this.UpdateState();
        }

        void UpdateState()
        {
            VisualStateManager.GoToState(this, this.hasError ? "Error" : this.content?.IsFocused == true ? "Focused" : "Normal");
        }

        /// <summary>Measures the input inside the padding and the trailing view beside it.</summary>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            var padding = this.InputViewPadding;
            var trailing = (this.trailingView as IView)?.Measure(widthConstraint, heightConstraint) ?? Size.Zero;
            var input = (this.content as IView)?.Measure(Math.Max(0, widthConstraint - trailing.Width - padding.HorizontalThickness), heightConstraint) ?? Size.Zero;
            return new Size(Math.Min(input.Width + trailing.Width + padding.HorizontalThickness, widthConstraint),
                Math.Min(Math.Max(input.Height + padding.VerticalThickness, trailing.Height), heightConstraint));
        }

        /// <summary>Places the input in the padded area and the trailing view at its end.</summary>
        protected override Size ArrangeContent(Rect bounds)
        {
            var padding = this.InputViewPadding;
            double trailingWidth = (this.trailingView as IView)?.DesiredSize.Width ?? 0;
            (this.content as IView)?.Arrange(new Rect(bounds.X + padding.Left, bounds.Y + padding.Top,
                Math.Max(0, bounds.Width - trailingWidth - padding.HorizontalThickness), Math.Max(0, bounds.Height - padding.VerticalThickness)));
            (this.trailingView as IView)?.Arrange(new Rect(bounds.Right - trailingWidth, bounds.Y, trailingWidth, bounds.Height));
            return bounds.Size;
        }
    }
}
