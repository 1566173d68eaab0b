// Stand-in for Syncfusion.Maui.Sliders (SfSlider and its styles): a value between Minimum and Maximum set by dragging.
using Microsoft.Maui.StandIn;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Sliders
{
    /// <summary>Where the slider's tooltip is shown.</summary>
    public enum SliderTooltipPosition
    {
        /// <summary>Left of the thumb.</summary>
        Left,
    }

    /// <summary>The tooltip showing the slider's value.</summary>
    public class SliderTooltip
    {
        /// <summary>Gets or sets whether the tooltip is always shown.</summary>
        public bool ShowAlways { get; set; }

        /// <summary>Gets or sets where the tooltip is shown.</summary>
        public SliderTooltipPosition Position { get; set; }

        /// <summary>Gets or sets the font size.</summary>
        public double FontSize { get; set; } = 14;

        /// <summary>Gets or sets the format of the value.</summary>
        public string NumberFormat { get; set; } = "0.##";

        /// <summary>Gets or sets the background colour.</summary>
        public Color? Fill { get; set; }
    }

    /// <summary>The track's colours.</summary>
    public class SliderTrackStyle
    {
        /// <summary>Gets or sets the colour of the part below the value.</summary>
        public Color? ActiveFill { get; set; }

        /// <summary>Gets or sets the colour of the part above the value.</summary>
        public Color? InactiveFill { get; set; }
    }

    /// <summary>The thumb's colour.</summary>
    public class SliderThumbStyle
    {
        /// <summary>Gets or sets the thumb colour.</summary>
        public Color? Fill { get; set; }
    }

    /// <summary>The thumb overlay's size.</summary>
    public class SliderThumbOverlayStyle
    {
        /// <summary>Gets or sets the overlay radius.</summary>
        public double Radius { get; set; } = 24;
    }

    /// <summary>
    /// A horizontal slider: pressing or dragging at a point sets Value from its position along the track
    /// (kept between Minimum and Maximum); releasing (or tapping) raises ValueChangeEnd.
    /// </summary>
    public class SfSlider : SfView
    {
        /// <summary>Identifies the <see cref="Value"/> property.</summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(SfSlider), 0d,
            coerceValue: (bindable, value) => ((SfSlider)bindable).Clamp((double)value));

        bool dragging;

        /// <summary>Raised when the user ends changing the value.</summary>
        public event EventHandler<EventArgs>? ValueChangeEnd;

        /// <summary>Gets or sets the value.</summary>
        public double Value
        {
            get => (double)this.GetValue(ValueProperty);
            set => this.SetValue(ValueProperty, value);
        }

        /// <summary>Gets or sets the smallest value.</summary>
        public double Minimum { get; set; }

        /// <summary>Gets or sets the largest value.</summary>
        public double Maximum { get; set; } = 1;

        /// <summary>Gets or sets the step between labels and ticks.</summary>
        public double Interval { get; set; }

        /// <summary>Gets or sets the tooltip.</summary>
        public SliderTooltip Tooltip { get; set; } = new SliderTooltip();

        /// <summary>Gets the track style.</summary>
        public SliderTrackStyle TrackStyle { get; } = new SliderTrackStyle();

        /// <summary>Gets the thumb style.</summary>
        public SliderThumbStyle ThumbStyle { get; } = new SliderThumbStyle();

        /// <summary>Gets the thumb overlay style.</summary>
        public SliderThumbOverlayStyle ThumbOverlayStyle { get; } = new SliderThumbOverlayStyle();

        /// <summary>Releases the slider's children.</summary>
        public void Dispose()
        {
            this.Clear();
        }

        internal override bool OnInput(HostInput input, Point point)
        {
            bool handled = base.OnInput(input, point);
            switch (input.Kind)
            {
                case HostInputKind.Pressed:
                    this.dragging = true;
                    this.SetValueAt(point.X);
                    return true;
                case HostInputKind.Moved when this.dragging:
                    this.SetValueAt(point.X);
                    return true;
                case HostInputKind.Released when this.dragging:
                case HostInputKind.Tap:
                    this.dragging = false;
                    this.SetValueAt(point.X);
                    this.ValueChangeEnd?.Invoke(this, EventArgs.Empty);
                    return true;
                case HostInputKind.Cancelled:
                    this.dragging = false;
                    return true;
            }

            return handled;
        }

        /// <summary>
        /// A slider wants the width it is offered (a default track length when unbounded) and the height of its thumb overlay.
        /// </summary>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            return new Size(double.IsInfinity(widthConstraint) ? 200 : widthConstraint, Math.Min(2 * this.ThumbOverlayStyle.Radius, heightConstraint));
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            float y = dirtyRect.Center.Y;
            float x = dirtyRect.Left + (float)(this.Fraction() * dirtyRect.Width);
            canvas.StrokeColor = this.TrackStyle.ActiveFill ?? Colors.Blue;
            canvas.DrawLine(dirtyRect.Left, y, x, y);
            canvas.StrokeColor = this.TrackStyle.InactiveFill ?? Colors.LightGray;
            canvas.DrawLine(x, y, dirtyRect.Right, y);
            canvas.FillColor = this.ThumbStyle.Fill ?? Colors.Blue;
            canvas.FillCircle(x, y, 10);
        }

        double Fraction()
        {
            return this.Maximum > this.Minimum ? (this.Value - this.Minimum) / (this.Maximum - this.Minimum) : 0;
        }

        void SetValueAt(double x)
        {
            if (this.Width > 0)
                this.Value = this.Minimum + (Math.Clamp(x / this.Width, 0, 1) * (this.Maximum - this.Minimum));
            this.InvalidateDrawable();
        }

        double Clamp(double value)
        {
            return this.Maximum >= this.Minimum ? Math.Clamp(value, this.Minimum, this.Maximum) : value;
        }
    }
}
