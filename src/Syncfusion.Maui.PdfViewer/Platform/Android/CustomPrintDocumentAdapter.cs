using Android.OS;
using Android.Print;
using Exception = System.Exception;
#if NET8_0_OR_GREATER && !NETSTANDARD
#else
using static Android.OS.Build;
using static Android.OS.Environment;
#endif
#pragma warning disable
namespace Syncfusion.Maui.PdfViewer
{
    internal class CustomPrintDocumentAdapter : PrintDocumentAdapter
    {
        #region PrintDocumentAdapter

        private string fileName;
        private Stream inputdocumentstream;

        internal CustomPrintDocumentAdapter(string fileName, Stream inputdocumentstream)
        {
            this.fileName = fileName;
            this.inputdocumentstream = inputdocumentstream;
        }

        public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, Android.OS.CancellationSignal signal, PrintDocumentAdapter.LayoutResultCallback callback, Bundle extras)
        {
            
            var info = new PrintDocumentInfo.Builder(fileName).SetContentType(PrintContentType.Document).Build();
            var changed = true;
            if (newAttributes != null && oldAttributes != null)
            {
                changed = !newAttributes.Equals(oldAttributes);
            }

            if (callback is null)
                return;
            callback.OnLayoutFinished(info, changed);
        }
#if NET8_0_OR_GREATER
        
        public override void OnWrite(PageRange[] pageRanges, ParcelFileDescriptor destination, CancellationSignal signal, PrintDocumentAdapter.WriteResultCallback callback)
        {
            this.inputdocumentstream.Position = 0;
            var output = new Java.IO.FileOutputStream(destination?.FileDescriptor);
            var buffer = new byte[1024];
            int count;
            while ((count = this.inputdocumentstream.Read(buffer)) > 0)
            {
                output.Write(buffer, 0, count);
            }
            if (PageRange.AllPages != null)
            {
                callback?.OnWriteFinished(new PageRange[] { PageRange.AllPages });
            }
            
            output.Dispose();
            buffer = null;
        }
#else
        public override void OnWrite(PageRange[] pageRanges, ParcelFileDescriptor destination, Android.OS.CancellationSignal signal, PrintDocumentAdapter.WriteResultCallback callback)
        {
            this.inputdocumentstream.Position = 0;
            var output = new Java.IO.FileOutputStream(destination?.FileDescriptor);
            var buffer = new byte[1024];
            int count;
            while ((count = this.inputdocumentstream.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, count);
            }
            if (PageRange.AllPages != null)
            {
                callback?.OnWriteFinished(new PageRange[] { PageRange.AllPages });
            }
            output.Dispose();
            buffer = null;
        }
#endif

        public override void OnFinish()
        {
            this.inputdocumentstream.Dispose();
        }

        #endregion PrintDocumentAdapter
    }
}
