// Stand-in for the Android API (Java.Lang, Java.IO): the Java peer base and the file output stream a print adapter writes to.
namespace Java.Lang
{
    /// <summary>Base of every Java peer; disposing releases the peer, the Java object lives on.</summary>
    public class Object : IDisposable
    {
        /// <summary>Releases the peer.</summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases what the peer holds.</summary>
        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Java.IO
{
    /// <summary>A file descriptor; here it refers to the stream the device opened.</summary>
    public sealed class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(Stream stream) => this.Stream = stream;

        internal Stream Stream { get; }
    }

    /// <summary>Writes bytes to a file descriptor.</summary>
    public class FileOutputStream : Java.Lang.Object
    {
        private readonly Stream stream;

        /// <summary>Opens a stream on <paramref name="fdObj"/>.</summary>
        public FileOutputStream(FileDescriptor? fdObj) => this.stream = fdObj?.Stream ?? throw new ArgumentNullException(nameof(fdObj));

        /// <summary>Writes <paramref name="len"/> bytes of <paramref name="b"/> from <paramref name="off"/>.</summary>
        public void Write(byte[] b, int off, int len) => this.stream.Write(b, off, len);

        /// <inheritdoc/>
        protected override void Dispose(bool disposing) => this.stream.Flush();
    }
}
