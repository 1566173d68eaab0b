// Stand-in for Syncfusion.Drawing (Syncfusion.Pdf): the plain geometry and color structs the PDF API uses.
namespace Syncfusion.Drawing
{
    /// <summary>
    /// A rectangle in points.
    /// </summary>
    public struct RectangleF : IEquatable<RectangleF>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RectangleF"/> struct.
        /// </summary>
        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Gets an empty rectangle.
        /// </summary>
        public static RectangleF Empty => default;

        /// <summary>
        /// Gets or sets the x coordinate.
        /// </summary>
        public float X { get; set; }

        /// <summary>
        /// Gets or sets the y coordinate.
        /// </summary>
        public float Y { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public float Height { get; set; }

        /// <summary>
        /// Gets the top edge.
        /// </summary>
        public float Top => Y;

        /// <summary>
        /// Gets the bottom edge.
        /// </summary>
        public float Bottom => Y + Height;

        /// <inheritdoc/>
        public bool Equals(RectangleF other) => X == other.X && Y == other.Y && Width == other.Width && Height == other.Height;

        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is RectangleF other && Equals(other);

        /// <inheritdoc/>
        public override int GetHashCode() => HashCode.Combine(X, Y, Width, Height);

        /// <summary>
        /// Compares two rectangles.
        /// </summary>
        public static bool operator ==(RectangleF left, RectangleF right) => left.Equals(right);

        /// <summary>
        /// Compares two rectangles.
        /// </summary>
        public static bool operator !=(RectangleF left, RectangleF right) => !left.Equals(right);

        /// <inheritdoc/>
        public override string ToString() => $"{{X={X},Y={Y},Width={Width},Height={Height}}}";
    }

    /// <summary>
    /// A point in points.
    /// </summary>
    public struct PointF
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointF"/> struct.
        /// </summary>
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Gets or sets the x coordinate.
        /// </summary>
        public float X { get; set; }

        /// <summary>
        /// Gets or sets the y coordinate.
        /// </summary>
        public float Y { get; set; }
    }

    /// <summary>
    /// A size in points.
    /// </summary>
    public struct SizeF
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SizeF"/> struct.
        /// </summary>
        public SizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public float Height { get; set; }
    }

    /// <summary>
    /// An ARGB color.
    /// </summary>
    public struct Color
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Color"/> struct.
        /// </summary>
        public Color(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        /// <summary>
        /// Gets the fully transparent color.
        /// </summary>
        public static Color Transparent => new Color(0, 255, 255, 255);

        /// <summary>
        /// Gets the alpha component.
        /// </summary>
        public byte A { get; }

        /// <summary>
        /// Gets the red component.
        /// </summary>
        public byte R { get; }

        /// <summary>
        /// Gets the green component.
        /// </summary>
        public byte G { get; }

        /// <summary>
        /// Gets the blue component.
        /// </summary>
        public byte B { get; }
    }
}
