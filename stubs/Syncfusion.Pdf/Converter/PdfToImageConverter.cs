// Stand-in for Syncfusion.Maui.PdfToImageConverter (Syncfusion.Maui.PdfToImageConverter): page images rendered by PDFium through PDFtoImage, as PNG streams.
using PDFtoImage;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace Syncfusion.Maui.PdfToImageConverter
{
    /// <summary>
    /// Renders the page content of a PDF document to images; annotations and form fields are left to the viewer's own views
    /// (what must show in the image is flattened into the content before).
    /// </summary>
    public class PdfToImageConverter : IDisposable
    {
        private static readonly object RenderLock = new object();
        private byte[]? document;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfToImageConverter"/> class from a PDF stream (read from its start).
        /// </summary>
        public PdfToImageConverter(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            document = memory.ToArray();
        }

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        public int PageCount
        {
            get
            {
                lock (RenderLock)
                    return Conversion.GetPageCount(Document);
            }
        }

        /// <summary>
        /// Renders a whole page into an image of the given size times the scale.
        /// </summary>
        public Stream? Convert(int pageIndex, Size size, float scale)
        {
            int width = Math.Max(1, (int)Math.Round(size.Width * scale)), height = Math.Max(1, (int)Math.Round(size.Height * scale));
            return Render(pageIndex, new RenderOptions(Width: width, Height: height, WithAnnotations: false, WithFormFill: false));
        }

        /// <summary>
        /// Renders a region of a page (in points of the displayed page) at the given scale.
        /// </summary>
        public Stream? Convert(int pageIndex, Rect region, float scale)
        {
            var bounds = new System.Drawing.RectangleF((float)region.X, (float)region.Y, (float)region.Width, (float)region.Height);
            return Render(pageIndex, new RenderOptions(Dpi: Math.Max(1, (int)Math.Round(72 * scale)), WithAnnotations: false, WithFormFill: false, Bounds: bounds, DpiRelativeToBounds: true));
        }

        /// <summary>
        /// Renders a whole page into an image of the given size times the scale, off the calling thread.
        /// </summary>
        public Task<Stream?> ConvertAsync(int pageIndex, Size size, float scale, CancellationToken cancellationToken = default)
        {
            return Task.Run(() => cancellationToken.IsCancellationRequested ? null : Convert(pageIndex, size, scale));
        }

        /// <summary>
        /// Renders a region of a page at the given scale, off the calling thread.
        /// </summary>
        public Task<Stream?> ConvertAsync(int pageIndex, Rect region, float scale, CancellationToken cancellationToken = default)
        {
            return Task.Run(() => cancellationToken.IsCancellationRequested ? null : Convert(pageIndex, region, scale));
        }

        /// <summary>
        /// Releases the document.
        /// </summary>
        public void Dispose()
        {
            document = null;
            GC.SuppressFinalize(this);
        }

        private byte[] Document => document ?? throw new ObjectDisposedException(nameof(PdfToImageConverter));

        private Stream? Render(int pageIndex, RenderOptions options)
        {
            lock (RenderLock)
            {
                if (document == null || pageIndex < 0)
                    return null;
                var stream = new MemoryStream();
                Conversion.SavePng(stream, document, pageIndex, null, options);
                stream.Position = 0;
                return stream;
            }
        }
    }
}
