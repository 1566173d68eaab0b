using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
	internal class PdfPageContentManager
    {
		#region Fields

		private readonly object m_pageSourceLock = new object();

		/// <summary>
        /// Provides the page content for a specific zoom and region.
        /// </summary>
		private Syncfusion.Maui.PdfToImageConverter.PdfToImageConverter m_pageContentProvider;

		/// <summary>
        /// Provides the current document stream.
        /// </summary>
		private Stream m_stream;

        internal double DeviceDensity = 1;

		#endregion

		#region Methods

		internal void CreateNewPageContentProvider(PdfDocumentManager documentManager, Stream stream, string password = null)
        {
			m_stream = stream;
            m_pageContentProvider = new Syncfusion.Maui.PdfToImageConverter.PdfToImageConverter(stream);

			// Validating whether the loaded document is valid or not.
			try
			{
				// Reading PageCount makes the converter parse the document, so an unreadable or
				// protected file fails here and is reported as a load failure.
				int count = m_pageContentProvider.PageCount;
			}
			catch (Exception ex)
			{
				documentManager?.UnloadCurrentDocument();
				documentManager?.InvokeDocumentLoadFailed(ex, ex.Message);
			}
        }

        internal void DestroyCurrentPageContentProvider()
        {
			// Disposes the provider before the stream it reads from. A second call does nothing
			// because both fields end up null.
			if (m_pageContentProvider != null)
				m_pageContentProvider.Dispose();

			if (m_stream != null)
			{
				m_stream!.Dispose();
				m_stream = null;
			}
			m_pageContentProvider = null;
        }

        internal Stream? GetPage(int pageIndex, Size size, double zoomFactor)
        {
            // Null means no document is loaded or it has been destroyed.
            if (m_pageContentProvider == null)
                return null;
            Stream? result;
			// Synchronous conversions share one provider, so they run one at a time under this
			// lock.
			lock (m_pageSourceLock)
			{
				result = m_pageContentProvider!.Convert(pageIndex, size, (float)(zoomFactor * DeviceDensity));
			}
			result = ValidateResult(result);
			return result;
        }

		internal async Task<Stream?> GetPageAsync(int pageIndex, Size size, double zoomFactor, CancellationToken cancellationToken = default)
		{
			if (m_pageContentProvider == null)
				return null;
			// Scale is zoom times screen density, so zoom 2 on a density-3 display renders at 6.
			Stream? result = await m_pageContentProvider.ConvertAsync(pageIndex, size, (float)(zoomFactor * DeviceDensity), cancellationToken);
			result = ValidateResult(result,cancellationToken);
			return result;
		}

		internal async Task<Stream?> GetPageRegionAsync(int pageIndex, Rect region, double zoomFactor, CancellationToken cancellationToken = default)
		{
			if (m_pageContentProvider == null)
				return null;
			// Unlike the full-page methods, the region scale is zoomFactor alone and is not
			// multiplied by DeviceDensity.
			Stream? result = await m_pageContentProvider.ConvertAsync(pageIndex, region, (float)zoomFactor, cancellationToken);
			result = ValidateResult(result, cancellationToken);
			return result;
		}

		internal Stream? GetPageRegion(int pageIndex, Rect region, double zoomFactor)
        {
            if (m_pageContentProvider == null)
                return null;
            Stream? result;
			lock (m_pageSourceLock)
			{
				result = m_pageContentProvider!.Convert(pageIndex, region, (float)zoomFactor);
			}
			result = ValidateResult(result);
			return result;
        }

		/// <summary>
		/// Validates the <paramref name="stream"/>.
		/// If <paramref name="cancellationToken"/> is requested to cancel, then the <paramref name="stream"/> will be disposed and null is returned.
		/// If the stream is valid, the position is set to the beginning of the stream.
		/// </summary>
		/// <param name="stream">The stream to validate.</param>
		/// <param name="cancellationToken">The token that provides information whether the operation should be cancelled.</param>
		/// <returns>The validated stream, or null if the operation was cancelled.</returns>
		private Stream? ValidateResult(Stream? stream, CancellationToken cancellationToken = default)
		{
			if (stream != null)
			{
				stream.Position = 0;
				// Cancellation is checked after conversion, so an image that finished late is
				// disposed instead of returned.
				if (cancellationToken.IsCancellationRequested)
				{
					stream.Dispose();
					stream = null;
				}
			}
			return stream;
		}

		#endregion
	}
}
