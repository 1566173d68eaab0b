// Stand-in for MAUI (Microsoft.Maui.Controls.Shapes): Shape, Ellipse, Rectangle, RoundRectangle, Line, Path.
using Microsoft.Maui.Graphics;
namespace Microsoft.Maui.Controls.Shapes
{
    /// <summary>
    /// Base class of the shape views.
    /// </summary>
    public abstract class Shape : View
    {
        /// <summary>Bindable property for <see cref="Fill"/>.</summary>
        public static readonly BindableProperty FillProperty = BindableProperty.Create(nameof(Fill), typeof(Brush), typeof(Shape), null);

        /// <summary>Bindable property for <see cref="Stroke"/>.</summary>
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(Shape), null);

        /// <summary>Bindable property for <see cref="StrokeThickness"/>.</summary>
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(Shape), 1.0);

        /// <summary>Gets or sets the brush that paints the inside.</summary>
        public Brush? Fill
        {
            get => (Brush?)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }

        /// <summary>Gets or sets the brush that paints the outline.</summary>
        public Brush? Stroke
        {
            get => (Brush?)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        /// <summary>Gets or sets the outline width.</summary>
        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }
    }

    /// <summary>An ellipse.</summary>
    public class Ellipse : Shape
    {
    }

    /// <summary>A rectangle.</summary>
    public class Rectangle : Shape
    {
    }

    /// <summary>A rectangle with rounded corners (also a border's stroke shape).</summary>
    public class RoundRectangle : Shape
    {
        /// <summary>Bindable property for <see cref="CornerRadius"/>.</summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(RoundRectangle), new CornerRadius());

        /// <summary>Gets or sets the corner radii.</summary>
        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }

    /// <summary>A straight line.</summary>
    public class Line : Shape
    {
    }

    /// <summary>
    /// A shape drawn from a <see cref="Geometry"/>.
    /// </summary>
    public class Path : Shape
    {
        /// <summary>Bindable property for <see cref="Data"/>.</summary>
        public static readonly BindableProperty DataProperty = BindableProperty.Create(nameof(Data), typeof(Geometry), typeof(Path), null,
            propertyChanged: (b, o, n) => ((Path)b).InvalidateMeasure());

        /// <summary>Gets or sets the geometry.</summary>
        public Geometry? Data
        {
            get => (Geometry?)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
        {
            if (Data == null)
                return base.MeasureOverride(widthConstraint, heightConstraint);
            Rect bounds = Data.GetBounds();
            double stroke = Stroke == null ? 0 : StrokeThickness;
            return new Size(Math.Max(0, bounds.Right) + stroke, Math.Max(0, bounds.Bottom) + stroke);
        }
    }
}
