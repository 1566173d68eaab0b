using System.IO;
using System.IO.Compression;
using Android.Content;
using Android.OS;
using Android.Print;
using Java.Lang;
using Microsoft.Maui.ApplicationModel;
#if NET8_0_OR_GREATER && !NETSTANDARD
#else
using static Android.OS.Build;
using static Android.OS.Environment;
#endif
using Path = System.IO.Path;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
using Exception = System.Exception;
using Microsoft.Maui;

namespace Syncfusion.Maui.PdfViewer
{
    internal class PrintService 
    {
        #region Methods

        /// <summary>
        /// Sends the document stream to the Android print service.
        /// </summary>
        internal void PrintDocument(Stream stream)
        {
            var documentName = "document";

            Android.App.Activity? activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

            if (activity != null)
            {
                var printManager = activity.GetSystemService(Context.PrintService) as PrintManager;

                if (printManager != null)
                {
                    PrintDocumentAdapter printAdapter = new CustomPrintDocumentAdapter(documentName, stream);
                    printManager.Print(documentName, printAdapter, null);
                }
            }
        }
        #endregion

        #region Internal Methods
        internal void Print(System.IO.Stream stream, Microsoft.Maui.IElementHandler? handler, int mode)
        {
#if ANDROID
            PrintDocument(stream);
#endif
        }

        #endregion
    }
}
