// Stand-in for MAUI (Microsoft.Maui.Controls): Brush, SolidColorBrush, LinearGradientBrush, GradientStop, Shadow.
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Paints an area.
    /// </summary>
    public abstract class Brush : Element
    {
        /// <summary>Gets a transparent brush.</summary>
        public static Brush Transparent => new SolidColorBrush(Colors.Transparent);

        /// <summary>Converts a color to a solid brush.</summary>
        public static implicit operator Brush(Color color) => new SolidColorBrush(color);
    }

    /// <summary>
    /// Paints an area with one color.
    /// </summary>
    public class SolidColorBrush : Brush
    {
        /// <summary>Initializes a solid brush of the color.</summary>
        public SolidColorBrush(Color color)
        {
            // Color is a plain property in this stub, so changing it raises no property change; in
            // MAUI it is a bindable property.
            Color = color;
        }

        /// <summary>Gets or sets the color.</summary>
        public Color Color { get; set; }
    }

    /// <summary>
    /// Paints an area with a linear gradient.
    /// </summary>
    public class LinearGradientBrush : Brush
    {
        /// <summary>Gets or sets the gradient stops.</summary>
        public GradientStopCollection GradientStops { get; set; } = new GradientStopCollection();

        /// <summary>Gets or sets the start point (relative).</summary>
        public Point StartPoint { get; set; }

        /// <summary>Gets or sets the end point (relative).</summary>
        public Point EndPoint { get; set; } = new Point(1, 1);
    }

    /// <summary>
    /// A color at an offset of a gradient.
    /// </summary>
    public class GradientStop : Element
    {
        /// <summary>Gets or sets the color.</summary>
        public Color Color { get; set; } = Colors.Transparent;

        /// <summary>Gets or sets the offset (0 to 1).</summary>
        public float Offset { get; set; }
    }

    /// <summary>
    /// The gradient stops of a gradient brush.
    /// </summary>
    public class GradientStopCollection : ObservableCollection<GradientStop>
    {
    }

    /// <summary>
    /// A shadow drawn behind a view.
    /// </summary>
    public class Shadow : Element
    {
        /// <summary>Gets or sets the brush.</summary>
        public Brush? Brush { get; set; }

        /// <summary>Gets or sets the offset.</summary>
        public Point Offset { get; set; }

        /// <summary>Gets or sets the blur radius.</summary>
        public float Radius { get; set; } = 10;

        /// <summary>Gets or sets the opacity.</summary>
        public float Opacity { get; set; } = 1;
    }
}
