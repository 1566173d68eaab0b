/*
 * Shows a rendered page image stream on Android by decoding it into a bitmap for the native
 * ImageView. If no handler is attached yet, the stream is held and decoded when HandlerChanged
 * fires, then disposed. DisposeSource releases the displayed bitmap and any held stream.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using System.IO;

namespace Syncfusion.Maui.PdfViewer
{
    internal class PdfPageContentView : Image
    {
        Stream? m_currentContentStream;

        internal void SetSource(Stream e)
        {
            // A stream counts as closed when it cannot be read or cannot be written, and such
            // streams are ignored without error.
            if (e != null && !IsStreamClosed(e))
            {
                if (this.Handler != null)
                {
                    if ((this.Handler as IElementHandler)?.PlatformView is ImageView imageView)
                    {
                        Bitmap? imageBitmap = BitmapFactory.DecodeStream(e);
                        imageView.SetImageBitmap(imageBitmap);
                    }
                }
                else
                {
                    // Only the latest pending stream is kept until a handler is attached.
                    m_currentContentStream = e;
                    this.HandlerChanged += OnHandlerChanged;
                }
            }
        }

        private bool IsStreamClosed(Stream e)
        {
            return (!e.CanRead || !e.CanWrite);
        }

        private void OnHandlerChanged(object? sender, EventArgs e)
        {
            if (m_currentContentStream != null)
            {
                // Decodes the held stream through SetSource's handler branch, then releases it.
                SetSource(m_currentContentStream);
                DisposeCurrentStream();
            }

            // Unsubscribes so that the pending load runs only once.
            this.HandlerChanged -= OnHandlerChanged;
        }

        internal void DisposeSource()
        {
            if (this.Handler != null)
            {
                if ((this.Handler as IElementHandler)?.PlatformView is ImageView imageView)
                {
                    if (imageView.Drawable is BitmapDrawable bitmapDrawable)
                    {
                        // The bitmap is taken before the drawable is disposed so that both native
                        // objects are released. The view is then cleared so it no longer refers to
                        // them.
                        Bitmap? bitmap = bitmapDrawable.Bitmap;
                        bitmapDrawable.Dispose();
                        bitmap?.Dispose();
                        imageView.SetImageDrawable(null);
                        imageView.SetImageBitmap(null);
                    }
                }
            }

            DisposeCurrentStream();
        }

        private void DisposeCurrentStream()
        {
            if (m_currentContentStream != null)
            {
                m_currentContentStream.Dispose();
                m_currentContentStream = null;
            }
        }
    }
}
