// Stand-in for Syncfusion.Pdf.Graphics (Syncfusion.Pdf): colors, brushes, fonts, images and the drawing surface of an appearance.
using SkiaSharp;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    /// <summary>
    /// An ARGB color of the PDF model.
    /// </summary>
    public struct PdfColor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfColor"/> struct from components between 0 and 1.
        /// </summary>
        public PdfColor(float red, float green, float blue)
            : this(255, ToByte(red), ToByte(green), ToByte(blue))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfColor"/> struct.
        /// </summary>
        public PdfColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfColor"/> struct from a color.
        /// </summary>
        public PdfColor(Color color)
            : this(color.A, color.R, color.G, color.B)
        {
        }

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

        /// <summary>
        /// Gets whether the color is absent (fully transparent).
        /// </summary>
        internal bool IsEmpty => A == 0;

        private static byte ToByte(float value) => (byte)Math.Clamp(Math.Round(value * 255), 0, 255);

        /// <summary>
        /// Reads a color from a PDF color array (gray, RGB or CMYK).
        /// </summary>
        internal static PdfColor FromComponents(IReadOnlyList<double> c)
        {
            return c.Count switch
            {
                1 => new PdfColor((float)c[0], (float)c[0], (float)c[0]),
                3 => new PdfColor((float)c[0], (float)c[1], (float)c[2]),
                4 => new PdfColor((float)((1 - c[0]) * (1 - c[3])), (float)((1 - c[1]) * (1 - c[3])), (float)((1 - c[2]) * (1 - c[3]))),
                _ => default,
            };
        }

        /// <summary>
        /// Gets the RGB components between 0 and 1.
        /// </summary>
        internal double[] ToComponents() => new[] { R / 255.0, G / 255.0, B / 255.0 };
    }

    /// <summary>
    /// A brush.
    /// </summary>
    public abstract class PdfBrush
    {
    }

    /// <summary>
    /// A brush of one color.
    /// </summary>
    public class PdfSolidBrush : PdfBrush
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSolidBrush"/> class.
        /// </summary>
        public PdfSolidBrush(PdfColor color)
        {
            Color = color;
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public PdfColor Color { get; set; }
    }

    /// <summary>
    /// Horizontal alignment of text.
    /// </summary>
    public enum PdfTextAlignment
    {
        /// <summary>Left aligned.</summary>
        Left,

        /// <summary>Centered.</summary>
        Center,

        /// <summary>Right aligned.</summary>
        Right,
    }

    /// <summary>
    /// The standard font families of PDF.
    /// </summary>
    public enum PdfFontFamily
    {
        /// <summary>Helvetica.</summary>
        Helvetica,

        /// <summary>Courier.</summary>
        Courier,

        /// <summary>Times Roman.</summary>
        TimesRoman,

        /// <summary>Symbol.</summary>
        Symbol,

        /// <summary>Zapf Dingbats.</summary>
        ZapfDingbats,
    }

    /// <summary>
    /// A font.
    /// </summary>
    public abstract class PdfFont
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFont"/> class.
        /// </summary>
        protected PdfFont(float size)
        {
            Size = size;
        }

        /// <summary>
        /// Gets the size in points.
        /// </summary>
        public float Size { get; }
    }

    /// <summary>
    /// One of the standard 14 fonts.
    /// </summary>
    public class PdfStandardFont : PdfFont
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfStandardFont"/> class.
        /// </summary>
        public PdfStandardFont(PdfFontFamily fontFamily, double size)
            : base((float)size)
        {
            FontFamily = fontFamily;
        }

        /// <summary>
        /// Gets the family.
        /// </summary>
        internal PdfFontFamily FontFamily { get; }

        /// <summary>
        /// Gets the PDF base font name.
        /// </summary>
        internal string BaseFont => FontFamily switch
        {
            PdfFontFamily.Courier => "Courier",
            PdfFontFamily.TimesRoman => "Times-Roman",
            PdfFontFamily.Symbol => "Symbol",
            PdfFontFamily.ZapfDingbats => "ZapfDingbats",
            _ => "Helvetica",
        };

        /// <summary>
        /// Gets the family of a PDF font name such as Helv, Cour or Times-Roman.
        /// </summary>
        internal static PdfFontFamily FamilyOf(string name)
        {
            var n = name.TrimStart('/').ToLowerInvariant();
            if (n.StartsWith("cour"))
                return PdfFontFamily.Courier;
            if (n.StartsWith("ti") || n.Contains("times"))
                return PdfFontFamily.TimesRoman;
            if (n.StartsWith("sym"))
                return PdfFontFamily.Symbol;
            if (n.StartsWith("za"))
                return PdfFontFamily.ZapfDingbats;
            return PdfFontFamily.Helvetica;
        }
    }

    /// <summary>
    /// An image.
    /// </summary>
    public abstract class PdfImage
    {
    }

    /// <summary>
    /// A raster image decoded from a stream (PNG, JPEG, BMP, GIF, WEBP).
    /// </summary>
    public class PdfBitmap : PdfImage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfBitmap"/> class.
        /// </summary>
        public PdfBitmap(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            using var codec = SKCodec.Create(stream) ?? throw new ArgumentException("The stream does not hold a supported image.");
            var info = new SKImageInfo(codec.Info.Width, codec.Info.Height, SKColorType.Rgba8888, SKAlphaType.Unpremul);
            var result = codec.GetPixels(info, out byte[] pixels);
            if (result != SKCodecResult.Success && result != SKCodecResult.IncompleteInput)
                throw new ArgumentException("The image cannot be decoded: " + result);
            Width = info.Width;
            Height = info.Height;
            Rgb = new byte[Width * Height * 3];
            Alpha = new byte[Width * Height];
            bool hasAlpha = false;
            for (int i = 0; i < Width * Height; i++)
            {
                Rgb[i * 3] = pixels[i * 4];
                Rgb[(i * 3) + 1] = pixels[(i * 4) + 1];
                Rgb[(i * 3) + 2] = pixels[(i * 4) + 2];
                Alpha[i] = pixels[(i * 4) + 3];
                hasAlpha |= Alpha[i] != 255;
            }

            if (!hasAlpha)
                Alpha = null;
        }

        internal int Width { get; }

        internal int Height { get; }

        internal byte[] Rgb { get; }

        internal byte[]? Alpha { get; }
    }

    /// <summary>
    /// The drawing surface of a template; it records what is drawn.
    /// </summary>
    public class PdfGraphics
    {
        internal List<(PdfBitmap Image, RectangleF Bounds)> Images { get; } = new List<(PdfBitmap, RectangleF)>();

        /// <summary>
        /// Draws an image in the given bounds (top-left origin of the template).
        /// </summary>
        public void DrawImage(PdfImage image, RectangleF bounds)
        {
            if (image is PdfBitmap bitmap)
                Images.Add((bitmap, bounds));
        }
    }

    /// <summary>
    /// A reusable piece of page content (a form XObject).
    /// </summary>
    public class PdfTemplate
    {
        /// <summary>
        /// Gets the drawing surface.
        /// </summary>
        public PdfGraphics Graphics { get; } = new PdfGraphics();
    }

    /// <summary>
    /// The appearance of an annotation.
    /// </summary>
    public class PdfAppearance
    {
        /// <summary>
        /// Gets the normal appearance.
        /// </summary>
        public PdfTemplate Normal { get; } = new PdfTemplate();
    }
}
