// Stand-in for the Android API (Android.Print, Android.OS): the print service. PrintManager.Print drives the adapter
// as the system print dialog would (layout, write of all pages, finish) and keeps each job's document bytes.
using Android.OS;

namespace Android.OS
{
    /// <summary>Tells a running operation that it was cancelled.</summary>
    public sealed class CancellationSignal : Java.Lang.Object { }

    /// <summary>A map of extra values.</summary>
    public sealed class Bundle : Java.Lang.Object { }

    /// <summary>A file descriptor handed across processes.</summary>
    public sealed class ParcelFileDescriptor : Java.Lang.Object
    {
        internal ParcelFileDescriptor(Stream stream) => this.FileDescriptor = new Java.IO.FileDescriptor(stream);

        /// <summary>Gets the file descriptor.</summary>
        public Java.IO.FileDescriptor? FileDescriptor { get; }
    }
}

namespace Android.Print
{
    /// <summary>The print service of the device.</summary>
    public sealed class PrintManager : Java.Lang.Object
    {
        internal PrintManager() { }

        /// <summary>Gets the print jobs, oldest first.</summary>
        public IList<PrintJob> PrintJobs { get; } = new List<PrintJob>();

        /// <summary>Prints the document <paramref name="documentAdapter"/> lays out and writes.</summary>
        public void Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes? attributes)
        {
            var job = new PrintJob(printJobName);
            this.PrintJobs.Add(job);
            var signal = new CancellationSignal();
            var layout = new PrintDocumentAdapter.LayoutResultCallback();
            documentAdapter.OnLayout(null, attributes ?? new PrintAttributes(), signal, layout, new Bundle());
            if (layout.Info != null)
            {
                using var output = new MemoryStream();
                var write = new PrintDocumentAdapter.WriteResultCallback();
                documentAdapter.OnWrite(new[] { PageRange.AllPages }, new ParcelFileDescriptor(output), signal, write);
                if (write.Pages != null)
                {
                    job.Info = layout.Info;
                    job.Document = output.ToArray();
                }
            }

            documentAdapter.OnFinish();
        }
    }

    /// <summary>A print job: what was sent to the printer.</summary>
    public sealed class PrintJob : Java.Lang.Object
    {
        internal PrintJob(string name) => this.Name = name;

        /// <summary>Gets the job name.</summary>
        public string Name { get; }

        /// <summary>Gets the document info the adapter reported; null if its layout failed.</summary>
        public PrintDocumentInfo? Info { get; internal set; }

        /// <summary>Gets the bytes the adapter wrote; null if it did not finish.</summary>
        public byte[]? Document { get; internal set; }

        /// <summary>Gets whether the document was written.</summary>
        public bool IsCompleted => this.Document != null;
    }

    /// <summary>Lays out and writes a document for printing.</summary>
    public abstract class PrintDocumentAdapter : Java.Lang.Object
    {
        /// <summary>Lays out the document for <paramref name="newAttributes"/>.</summary>
        public abstract void OnLayout(PrintAttributes? oldAttributes, PrintAttributes? newAttributes, CancellationSignal? cancellationSignal, LayoutResultCallback? callback, Bundle? extras);

        /// <summary>Writes <paramref name="pages"/> to <paramref name="destination"/>.</summary>
        public abstract void OnWrite(PageRange[]? pages, ParcelFileDescriptor? destination, CancellationSignal? cancellationSignal, WriteResultCallback? callback);

        /// <summary>Called when printing is over.</summary>
        public virtual void OnFinish() { }

        /// <summary>Receives the result of a layout.</summary>
        public class LayoutResultCallback : Java.Lang.Object
        {
            internal LayoutResultCallback() { }

            internal PrintDocumentInfo? Info { get; private set; }

            /// <summary>Reports a finished layout.</summary>
            public virtual void OnLayoutFinished(PrintDocumentInfo? info, bool changed) => this.Info = info;
        }

        /// <summary>Receives the result of a write.</summary>
        public class WriteResultCallback : Java.Lang.Object
        {
            internal WriteResultCallback() { }

            internal PageRange[]? Pages { get; private set; }

            /// <summary>Reports the pages written.</summary>
            public virtual void OnWriteFinished(PageRange[]? pages) => this.Pages = pages;
        }
    }

    /// <summary>A range of pages.</summary>
    public sealed class PageRange : Java.Lang.Object
    {
        private PageRange(int start, int end) => (this.Start, this.End) = (start, end);

        /// <summary>Gets the range of all pages.</summary>
        public static PageRange AllPages { get; } = new PageRange(0, int.MaxValue);

        internal int Start { get; }

        internal int End { get; }
    }

    /// <summary>Attributes of a print (media, resolution, margins); this device has one set.</summary>
    public sealed class PrintAttributes : Java.Lang.Object { }

    /// <summary>Kinds of printed content.</summary>
    public enum PrintContentType
    {
        /// <summary>A document with pages.</summary>
        Document = 0,
    }

    /// <summary>Information about a printed document.</summary>
    public sealed class PrintDocumentInfo : Java.Lang.Object
    {
        private PrintDocumentInfo(string name, PrintContentType contentType)
        {
            this.Name = name;
            this.ContentType = contentType;
        }

        /// <summary>Gets the document name.</summary>
        public string Name { get; }

        /// <summary>Gets the content type.</summary>
        public PrintContentType ContentType { get; }

        /// <summary>Builds a <see cref="PrintDocumentInfo"/>.</summary>
        public sealed class Builder : Java.Lang.Object
        {
            private readonly string name;
            private PrintContentType contentType;

            /// <summary>Starts the info of the document <paramref name="name"/>.</summary>
            public Builder(string name) => this.name = name;

            /// <summary>Sets the content type.</summary>
            public Builder SetContentType(PrintContentType type)
            {
                this.contentType = type;
                return this;
            }

            /// <summary>Builds the info.</summary>
            public PrintDocumentInfo Build() => new PrintDocumentInfo(this.name, this.contentType);
        }
    }
}
