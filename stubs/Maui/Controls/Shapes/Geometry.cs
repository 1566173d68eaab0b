// Stand-in for MAUI (Microsoft.Maui.Controls.Shapes): Geometry, PathGeometry, PathFigure, segments, PathGeometryConverter.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls.Shapes
{
    /// <summary>
    /// Describes a 2D shape.
    /// </summary>
    public abstract class Geometry : BindableObject
    {
        /// <summary>Gets the bounds of the points the geometry passes through.</summary>
        internal abstract Rect GetBounds();
    }

    /// <summary>
    /// A geometry made of figures.
    /// </summary>
    public class PathGeometry : Geometry
    {
        /// <summary>Gets or sets the figures.</summary>
        public PathFigureCollection Figures { get; set; } = new PathFigureCollection();

        /// <inheritdoc/>
        internal override Rect GetBounds()
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (PathFigure figure in Figures)
            {
                Point last = figure.StartPoint;
                Add(last);
                foreach (PathSegment segment in figure.Segments)
                {
                    if (segment is LineSegment line)
                    {
                        Add(last = line.Point);
                    }
                    else if (segment is BezierSegment bezier)
                    {
                        for (int i = 1; i <= 16; i++)
                        {
                            double t = i / 16.0, u = 1 - t;
                            Add(new Point(
                                u * u * u * last.X + 3 * u * u * t * bezier.Point1.X + 3 * u * t * t * bezier.Point2.X + t * t * t * bezier.Point3.X,
                                u * u * u * last.Y + 3 * u * u * t * bezier.Point1.Y + 3 * u * t * t * bezier.Point2.Y + t * t * t * bezier.Point3.Y));
                        }

                        last = bezier.Point3;
                    }
                }
            }

            return minX > maxX ? Rect.Zero : new Rect(minX, minY, maxX - minX, maxY - minY);

            void Add(Point p)
            {
                minX = Math.Min(minX, p.X); minY = Math.Min(minY, p.Y);
                maxX = Math.Max(maxX, p.X); maxY = Math.Max(maxY, p.Y);
            }
        }
    }

    /// <summary>The figures of a <see cref="PathGeometry"/>.</summary>
    public class PathFigureCollection : ObservableCollection<PathFigure>
    {
    }

    /// <summary>The segments of a <see cref="PathFigure"/>.</summary>
    public class PathSegmentCollection : ObservableCollection<PathSegment>
    {
    }

    /// <summary>
    /// A connected run of segments from a start point.
    /// </summary>
    public class PathFigure : BindableObject
    {
        /// <summary>Gets or sets the start point.</summary>
        public Point StartPoint { get; set; }

        /// <summary>Gets or sets whether the last point joins the start point.</summary>
        public bool IsClosed { get; set; }

        /// <summary>Gets or sets the segments.</summary>
        public PathSegmentCollection Segments { get; set; } = new PathSegmentCollection();
    }

    /// <summary>A segment of a <see cref="PathFigure"/>.</summary>
    public abstract class PathSegment : BindableObject
    {
    }

    /// <summary>A straight segment to <see cref="Point"/>.</summary>
    public class LineSegment : PathSegment
    {
        /// <summary>Gets or sets the end point.</summary>
        public Point Point { get; set; }
    }

    /// <summary>A cubic Bézier segment.</summary>
    public class BezierSegment : PathSegment
    {
        /// <summary>Gets or sets the first control point.</summary>
        public Point Point1 { get; set; }

        /// <summary>Gets or sets the second control point.</summary>
        public Point Point2 { get; set; }

        /// <summary>Gets or sets the end point.</summary>
        public Point Point3 { get; set; }
    }

    /// <summary>
    /// Converts path markup ("M1 3C1 1.9 …Z": M, L, H, V, C, Z, absolute or relative) to a <see cref="PathGeometry"/>.
    /// </summary>
    public class PathGeometryConverter : TypeConverter
    {
        /// <inheritdoc/>
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) => sourceType == typeof(string);

        /// <inheritdoc/>
        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        {
            if (value is not string data)
                return base.ConvertFrom(context, culture, value);
            var geometry = new PathGeometry();
            PathFigure? figure = null;
            Point current = Point.Zero;
            int pos = 0;
            char command = ' ';
            while (true)
            {
                SkipSeparators(data, ref pos);
                if (pos >= data.Length)
                    break;
                char c = data[pos];
                if (char.IsLetter(c))
                {
                    command = c;
                    pos++;
                }
                else if (command == ' ' || char.ToUpperInvariant(command) == 'Z')
                {
                    throw new FormatException($"Path data expects a command at {pos}.");
                }

                bool relative = char.IsLower(command);
                switch (char.ToUpperInvariant(command))
                {
                    case 'M':
                        current = ReadPoint(data, ref pos, relative, current);
                        figure = new PathFigure { StartPoint = current };
                        geometry.Figures.Add(figure);
                        command = relative ? 'l' : 'L';
                        break;
                    case 'L':
                        current = ReadPoint(data, ref pos, relative, current);
                        AddSegment(new LineSegment { Point = current });
                        break;
                    case 'H':
                        double x = ReadNumber(data, ref pos);
                        current = new Point(relative ? current.X + x : x, current.Y);
                        AddSegment(new LineSegment { Point = current });
                        break;
                    case 'V':
                        double y = ReadNumber(data, ref pos);
                        current = new Point(current.X, relative ? current.Y + y : y);
                        AddSegment(new LineSegment { Point = current });
                        break;
                    case 'C':
                        Point p1 = ReadPoint(data, ref pos, relative, current);
                        Point p2 = ReadPoint(data, ref pos, relative, current);
                        current = ReadPoint(data, ref pos, relative, current);
                        AddSegment(new BezierSegment { Point1 = p1, Point2 = p2, Point3 = current });
                        break;
                    case 'Z':
                        if (figure != null)
                        {
                            figure.IsClosed = true;
                            current = figure.StartPoint;
                            figure = null;
                        }

                        break;
                    // Only M, L, H, V, C and Z, in either case, are parsed; any other letter ends
                    // here and throws FormatException. MAUI's own path converter also reads the
                    // quadratic, smooth-curve and arc commands (Q, T, S, A), so markup that uses
                    // them works in MAUI but fails in this stub.
                    default:
                        throw new FormatException($"Path command '{command}' is not supported.");
                }
            }

            return geometry;

            void AddSegment(PathSegment segment)
            {
                if (figure == null)
                {
                    figure = new PathFigure { StartPoint = geometry.Figures.Count > 0 ? geometry.Figures[^1].StartPoint : Point.Zero };
                    geometry.Figures.Add(figure);
                }

                figure.Segments.Add(segment);
            }
        }

        static void SkipSeparators(string s, ref int pos)
        {
            while (pos < s.Length && (char.IsWhiteSpace(s[pos]) || s[pos] == ','))
                pos++;
        }

        static Point ReadPoint(string s, ref int pos, bool relative, Point current)
        {
            double x = ReadNumber(s, ref pos);
            double y = ReadNumber(s, ref pos);
            return relative ? new Point(current.X + x, current.Y + y) : new Point(x, y);
        }

        static double ReadNumber(string s, ref int pos)
        {
            SkipSeparators(s, ref pos);
            int start = pos;
            if (pos < s.Length && (s[pos] == '-' || s[pos] == '+'))
                pos++;
            bool dot = false;
            while (pos < s.Length && (char.IsDigit(s[pos]) || (s[pos] == '.' && !dot)))
            {
                dot |= s[pos] == '.';
                pos++;
            }

            if (pos < s.Length && (s[pos] == 'e' || s[pos] == 'E'))
            {
                pos++;
                if (pos < s.Length && (s[pos] == '-' || s[pos] == '+'))
                    pos++;
                while (pos < s.Length && char.IsDigit(s[pos]))
                    pos++;
            }

            if (!double.TryParse(s.AsSpan(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                throw new FormatException($"Path data expects a number at {start}.");
            return value;
        }
    }
}
