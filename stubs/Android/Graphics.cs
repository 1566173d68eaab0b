// Stand-in for the Android API (Android.Graphics, Android.Graphics.Drawables): colors, rectangles, bitmaps
// (created, decoded, drawn on and compressed to PNG) and drawables.
using System.Buffers.Binary;
using System.IO.Compression;

namespace Android.Graphics
{
    /// <summary>An ARGB color.</summary>
    public readonly struct Color
    {
        /// <summary>Creates a color from its ARGB value.</summary>
        public Color(int argb) => this.Argb = argb;

        /// <summary>Gets the transparent color.</summary>
        public static Color Transparent => new Color(0);

        internal int Argb { get; }
    }

    /// <summary>A rectangle in pixels.</summary>
    public sealed class Rect : Java.Lang.Object
    {
        /// <summary>Gets or sets the bottom edge.</summary>
        public int Bottom { get; set; }
    }

    /// <summary>Insets in pixels.</summary>
    public sealed class Insets : Java.Lang.Object
    {
        /// <summary>Gets the top inset.</summary>
        public int Top { get; }
    }

    /// <summary>A bitmap: ARGB pixels when created, or the encoded image it was decoded from.</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        private Bitmap(int width, int height, int[]? pixels, byte[]? png)
        {
            this.PixelWidth = width;
            this.PixelHeight = height;
            this.Pixels = pixels;
            this.Png = png;
        }

        internal int PixelWidth { get; }

        internal int PixelHeight { get; }

        internal int[]? Pixels { get; }

        internal byte[]? Png { get; }

        /// <summary>Creates a mutable bitmap of transparent pixels.</summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, new int[width * height], null);

        internal static Bitmap FromPng(byte[] png) => new Bitmap(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)), null, png);

        /// <summary>Writes the bitmap to <paramref name="stream"/> in <paramref name="format"/>; PNG is lossless, so the quality is ignored.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (this.Png != null)
            {
                stream.Write(this.Png);
                return true;
            }

            PngWriter.Write(stream, this.PixelWidth, this.PixelHeight, this.Pixels!);
            return true;
        }

        /// <summary>Pixel configurations.</summary>
        public sealed class Config : Java.Lang.Object
        {
            /// <summary>Gets the 32-bit ARGB configuration.</summary>
            public static Config Argb8888 { get; } = new Config();
        }

        /// <summary>Formats a bitmap compresses to.</summary>
        public sealed class CompressFormat : Java.Lang.Object
        {
            /// <summary>Gets the PNG format.</summary>
            public static CompressFormat Png { get; } = new CompressFormat();
        }
    }

    /// <summary>Decodes bitmaps.</summary>
    public static class BitmapFactory
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        /// <summary>Decodes the PNG image in <paramref name="stream"/>; null when it holds no PNG image.</summary>
        public static Bitmap? DecodeStream(Stream? stream)
        {
            if (stream == null)
            {
                return null;
            }

            using var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            var data = buffer.ToArray();
            return data.Length > 24 && data.AsSpan(0, 8).SequenceEqual(Signature) ? Bitmap.FromPng(data) : null;
        }
    }

    /// <summary>Draws into a bitmap.</summary>
    public sealed class Canvas : Java.Lang.Object
    {
        private readonly Bitmap bitmap;

        /// <summary>Creates a canvas that draws into <paramref name="bitmap"/>.</summary>
        public Canvas(Bitmap bitmap) => this.bitmap = bitmap;

        internal void DrawColor(int argb)
        {
            if (this.bitmap.Pixels == null)
            {
                throw new InvalidOperationException("Immutable bitmap passed to Canvas constructor");
            }

            if (argb != 0)
            {
                Array.Fill(this.bitmap.Pixels, argb);
            }
        }
    }

    internal static class PngWriter
    {
        private static readonly uint[] Crc = CreateCrcTable();

        internal static void Write(Stream stream, int width, int height, int[] argb)
        {
            stream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(stream, "IHDR", header);
            using var data = new MemoryStream();
            using (var zlib = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + (width * 4)];
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int c = argb[(y * width) + x];
                        row[1 + (x * 4)] = (byte)(c >> 16);
                        row[2 + (x * 4)] = (byte)(c >> 8);
                        row[3 + (x * 4)] = (byte)c;
                        row[4 + (x * 4)] = (byte)(c >> 24);
                    }

                    zlib.Write(row);
                }
            }

            WriteChunk(stream, "IDAT", data.ToArray());
            WriteChunk(stream, "IEND", Array.Empty<byte>());
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var buffer = new byte[12 + data.Length];
            BinaryPrimitives.WriteInt32BigEndian(buffer, data.Length);
            System.Text.Encoding.ASCII.GetBytes(type, buffer.AsSpan(4));
            data.CopyTo(buffer, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc = Crc[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }

            BinaryPrimitives.WriteUInt32BigEndian(buffer.AsSpan(8 + data.Length), crc ^ 0xFFFFFFFF);
            stream.Write(buffer);
        }

        private static uint[] CreateCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }

                table[n] = c;
            }

            return table;
        }
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>Something that can be drawn.</summary>
    public abstract class Drawable : Java.Lang.Object { }

    /// <summary>A drawable showing a bitmap.</summary>
    public sealed class BitmapDrawable : Drawable
    {
        internal BitmapDrawable(Bitmap bitmap) => this.Bitmap = bitmap;

        /// <summary>Gets the bitmap drawn.</summary>
        public Bitmap? Bitmap { get; }
    }
}
