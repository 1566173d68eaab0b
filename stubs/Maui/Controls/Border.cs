// Stand-in for MAUI (Microsoft.Maui.Controls): Border, a view that holds one content inside its stroke and padding.
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Draws a stroke (of <see cref="StrokeShape"/>) around its <see cref="Content"/>.
    /// </summary>
    public class Border : View, ICrossPlatformLayout
    {
        /// <summary>Bindable property for <see cref="Content"/>.</summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Border), null,
            propertyChanged: (b, o, n) => ((Border)b).OnContentChanged((View?)o, (View?)n));

        /// <summary>Bindable property for <see cref="Padding"/>.</summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Border), Thickness.Zero,
            propertyChanged: (b, o, n) => ((Border)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="Stroke"/>.</summary>
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(Border), null);

        /// <summary>Bindable property for <see cref="StrokeThickness"/>.</summary>
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(Border), 1.0,
            propertyChanged: (b, o, n) => ((Border)b).InvalidateMeasure());

        /// <summary>Bindable property for <see cref="StrokeShape"/>.</summary>
        public static readonly BindableProperty StrokeShapeProperty = BindableProperty.Create(nameof(StrokeShape), typeof(Shape), typeof(Border), null);

        /// <summary>Gets or sets the content.</summary>
        public View? Content
        {
            get => (View?)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        /// <summary>Gets or sets the space between the stroke and the content.</summary>
        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        /// <summary>Gets or sets the stroke brush.</summary>
        public Brush? Stroke
        {
            get => (Brush?)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        /// <summary>Gets or sets the stroke width.</summary>
        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }

        /// <summary>Gets or sets the shape of the stroke.</summary>
        public Shape? StrokeShape
        {
            get => (Shape?)GetValue(StrokeShapeProperty);
            set => SetValue(StrokeShapeProperty, value);
        }

        /// <summary>Releases the border: its content is removed and its handler disconnected.</summary>
        public void Dispose()
        {
            Content = null;
            Handler?.DisconnectHandler();
        }

        Thickness Inset => new Thickness(Padding.Left + StrokeThickness, Padding.Top + StrokeThickness, Padding.Right + StrokeThickness, Padding.Bottom + StrokeThickness);

        void OnContentChanged(View? oldContent, View? newContent)
        {
            if (oldContent != null)
                RemoveLogicalChild(oldContent);
            if (newContent != null)
                AddLogicalChild(newContent);
            InvalidateMeasure();
        }

        /// <inheritdoc/>
        public Size CrossPlatformMeasure(double widthConstraint, double heightConstraint)
        {
            Thickness inset = Inset;
            Size content = Content?.Measure(Math.Max(0, widthConstraint - inset.HorizontalThickness), Math.Max(0, heightConstraint - inset.VerticalThickness)) ?? Size.Zero;
            return new Size(content.Width + inset.HorizontalThickness, content.Height + inset.VerticalThickness);
        }

        /// <inheritdoc/>
        public Size CrossPlatformArrange(Rect bounds)
        {
            Thickness inset = Inset;
            Content?.Arrange(new Rect(bounds.X + inset.Left, bounds.Y + inset.Top,
                Math.Max(0, bounds.Width - inset.HorizontalThickness), Math.Max(0, bounds.Height - inset.VerticalThickness)));
            return bounds.Size;
        }
    }
}
