// Stand-in for Syncfusion.Pdf.Interactive.PdfLoadedRubberStampAnnotationExtension (Syncfusion.Pdf): the images that the normal appearance of a rubber stamp draws, read with PDFsharp and decoded to PNG with SkiaSharp.
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using SkiaSharp;
using Syncfusion.Pdf.Primitives;
using SharpArray = PdfSharp.Pdf.PdfArray;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;

namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// Reads the images of a rubber stamp annotation's appearance.
    /// </summary>
    public static class PdfLoadedRubberStampAnnotationExtension
    {
        /// <summary>
        /// Gets the images that the normal appearance of the stamp draws, directly or inside form XObjects, each as a PNG
        /// stream; images whose filter cannot be decoded here (JPX, CCITT, JBIG2, run length) are left out.
        /// </summary>
        public static Stream[] GetImages(this PdfLoadedRubberStampAnnotation annotation)
        {
            var images = new List<Stream>();
            if (annotation.Dict.Elements.GetDictionary("/AP")?.Elements["/N"].Resolve() is SharpDictionary normal && normal.Stream != null)
                Collect(normal, images, new HashSet<SharpDictionary>());
            return images.ToArray();
        }

        /// <summary>
        /// Adds the images that a form's content draws with Do, and those of the forms it draws.
        /// </summary>
        private static void Collect(SharpDictionary form, List<Stream> images, HashSet<SharpDictionary> visited)
        {
            if (!visited.Add(form))
                return;
            var xobjects = form.Elements.GetDictionary("/Resources")?.Elements.GetDictionary("/XObject");
            foreach (var item in ContentReader.ReadContent(form.Stream.UnfilteredValue))
            {
                if (item is not COperator { OpCode.Name: "Do" } op || op.Operands.Count != 1 || op.Operands[0] is not CName name
                    || xobjects?.Elements[name.Name].Resolve() is not SharpDictionary xobject || xobject.Stream == null)
                    continue;
                if (xobject.Elements.GetName("/Subtype") == "/Form")
                    Collect(xobject, images, visited);
                else if (xobject.Elements.GetName("/Subtype") == "/Image" && Png(xobject) is Stream png)
                    images.Add(png);
            }
        }

        /// <summary>
        /// Decodes an image XObject, with its soft mask as alpha, to a PNG stream; null when its data cannot be decoded.
        /// </summary>
        private static Stream? Png(SharpDictionary image)
        {
            byte[]? rgba = Pixels(image, out int width, out int height);
            if (rgba == null)
                return null;
            if (image.Elements["/SMask"].Resolve() is SharpDictionary mask && Pixels(mask, out int maskWidth, out int maskHeight) is byte[] alpha)
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                        rgba[(((y * width) + x) * 4) + 3] = alpha[((((y * maskHeight) / height * maskWidth) + (x * maskWidth / width)) * 4)];
                }
            }

            using var decoded = SKImage.FromPixelCopy(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul), rgba);
            return new MemoryStream(decoded.Encode(SKEncodedImageFormat.Png, 100).ToArray());
        }

        /// <summary>
        /// Reads the pixels of an image XObject (or a stencil mask, as gray) as RGBA: JPEG data through SkiaSharp, other samples
        /// by their colour space (gray, RGB, CMYK, ICC based by its component count, indexed) and bits per component.
        /// </summary>
        private static byte[]? Pixels(SharpDictionary image, out int width, out int height)
        {
            width = image.Elements.GetInteger("/Width");
            height = image.Elements.GetInteger("/Height");
            byte[] data;
            try
            {
                data = image.Stream.UnfilteredValue;
            }
            catch (NotImplementedException)
            {
                return null;
            }

            var filter = image.Elements["/Filter"].Resolve();
            if ((filter as SharpArray)?.Elements.LastOrDefault()?.ToString() == "/DCTDecode" || filter?.ToString() == "/DCTDecode")
            {
                using var codec = SKCodec.Create(new MemoryStream(data));
                if (codec == null)
                    return null;
                width = codec.Info.Width;
                height = codec.Info.Height;
                codec.GetPixels(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul), out byte[] pixels);
                return pixels;
            }

            int bits = Math.Max(1, image.Elements.GetInteger("/BitsPerComponent"));
            var space = image.Elements["/ColorSpace"].Resolve();
            byte[]? lookup = null;
            if (space is SharpArray { Elements.Count: 4 } indexed && indexed.Elements[0].ToString() == "/Indexed")
            {
                var table = indexed.Elements[3].Resolve();
                lookup = table is SharpDictionary stream ? stream.Stream.UnfilteredValue : System.Text.Encoding.Latin1.GetBytes(table.Text() ?? string.Empty);
                space = indexed.Elements[1].Resolve();
            }

            int colors = space switch
            {
                SharpArray { Elements.Count: > 1 } icc when icc.Elements[0].ToString() == "/ICCBased" => (icc.Elements[1].Resolve() as SharpDictionary)?.Elements.GetInteger("/N") ?? 3,
                SharpArray array when array.Elements.Count > 0 => array.Elements[0].ToString() is "/CalGray" ? 1 : array.Elements[0].ToString() is "/CalRGB" or "/Lab" ? 3 : 4,
                _ => space?.ToString() is "/DeviceGray" or "/G" or null ? 1 : space.ToString() is "/DeviceCMYK" or "/CMYK" ? 4 : 3,
            };
            int components = lookup != null ? 1 : colors;
            int stride = ((width * components * bits) + 7) / 8;
            if (data.Length < stride * height)
                return null;
            var rgba = new byte[width * height * 4];
            var color = new int[4];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    for (int c = 0; c < components; c++)
                    {
                        int index = (x * components) + c, sample;
                        if (bits >= 8)
                            sample = data[(y * stride) + (index * (bits / 8))];
                        else
                            sample = (data[(y * stride) + (index * bits / 8)] >> (8 - bits - (index * bits % 8))) & ((1 << bits) - 1);
                        color[c] = lookup != null || bits >= 8 ? sample : sample * 255 / ((1 << bits) - 1);
                    }

                    int entry = color[0] * colors;
                    for (int c = 0; lookup != null && c < colors; c++)
                        color[c] = entry + c < lookup.Length ? lookup[entry + c] : 0;
                    int at = ((y * width) + x) * 4;
                    for (int c = 0; c < 3; c++)
                        rgba[at + c] = (byte)(colors == 1 ? color[0] : colors == 4 ? 255 - Math.Min(255, color[c] + color[3]) : color[c]);
                    rgba[at + 3] = 255;
                }
            }

            return rgba;
        }
    }
}
