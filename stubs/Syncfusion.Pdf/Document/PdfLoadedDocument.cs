// Stand-in for Syncfusion.Pdf.Parsing.PdfLoadedDocument (Syncfusion.Pdf): open (with password), pages, outline, catalog, security and save, over PDFsharp.
using System.Reflection;
using PdfSharp.Pdf.IO;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Primitives;
using Syncfusion.Pdf.Security;
using SharpArray = PdfSharp.Pdf.PdfArray;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;
using SharpItem = PdfSharp.Pdf.PdfItem;

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>
    /// A PDF document opened from a stream or bytes.
    /// </summary>
    public partial class PdfLoadedDocument : PdfDocumentBase
    {
        private const string InvalidPasswordMessage = "Can't open an encrypted document. The password is invalid.";
        private static readonly FieldInfo? StateField = typeof(PdfSharp.Pdf.PdfDocument).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly FieldInfo? OpenModeField = typeof(PdfSharp.Pdf.PdfDocument).GetField("_openMode", BindingFlags.NonPublic | BindingFlags.Instance);
        private PdfLoadedPageCollection? pages;
        private PdfBookmarkBase? bookmarks;
        private PdfSecurity? security;
        private bool wasEncrypted;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfLoadedDocument"/> class from a stream (read from its start).
        /// </summary>
        public PdfLoadedDocument(Stream file)
            : this(ReadAll(file), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfLoadedDocument"/> class from a stream protected by a password.
        /// </summary>
        public PdfLoadedDocument(Stream file, string password)
            : this(ReadAll(file), password)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfLoadedDocument"/> class from bytes.
        /// </summary>
        public PdfLoadedDocument(byte[] file)
            : this(file, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfLoadedDocument"/> class from bytes protected by a password.
        /// </summary>
        public PdfLoadedDocument(byte[] file, string? password)
        {
            OriginalBytes = file;
            Password = password;
            SharpDocument = Open(file, password);
            wasEncrypted = password != null && file.AsSpan().IndexOf("/Encrypt"u8) >= 0;
        }

        /// <summary>
        /// Gets the pages.
        /// </summary>
        public PdfLoadedPageCollection Pages => PageCollection;

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        public int PageCount => PageCollection.Count;

        /// <summary>
        /// Gets the outline (bookmarks) of the document.
        /// </summary>
        public PdfBookmarkBase Bookmarks => bookmarks ??= new PdfBookmarkBase(this, SharpDocument.Internals.Catalog.Elements.GetDictionary("/Outlines"));

        /// <summary>
        /// Gets the catalog.
        /// </summary>
        public PdfCatalog Catalog => new PdfCatalog(SharpDocument);

        /// <summary>
        /// Gets the security settings used when the document is saved.
        /// </summary>
        public PdfSecurity Security => security ??= new PdfSecurity();

        /// <summary>
        /// Gets whether the document is an XFA form that only an XFA processor can show (dynamic XFA, or XFA without AcroForm fields).
        /// </summary>
        public bool IsXFAForm
        {
            get
            {
                var acroForm = SharpDocument.Internals.Catalog.Elements.GetDictionary("/AcroForm");
                if (acroForm?.Elements["/XFA"] == null)
                    return false;
                var fields = acroForm.Elements["/Fields"].Resolve() as SharpArray;
                return SharpDocument.Internals.Catalog.Elements.GetBoolean("/NeedsRendering") || fields == null || fields.Elements.Count == 0;
            }
        }

        /// <summary>
        /// Gets the PDFsharp document that holds the model.
        /// </summary>
        internal PdfSharp.Pdf.PdfDocument SharpDocument { get; }

        /// <summary>
        /// Gets the bytes the document was opened from.
        /// </summary>
        internal byte[] OriginalBytes { get; }

        /// <summary>
        /// Gets the password the document was opened with.
        /// </summary>
        internal string? Password { get; }

        internal PdfLoadedPageCollection PageCollection => pages ??= new PdfLoadedPageCollection(this);

        /// <summary>
        /// Saves the document with every change to the stream.
        /// </summary>
        public void Save(Stream stream)
        {
            foreach (var page in PageCollection.Loaded)
                AppearanceBuilder.ApplyPending(page);
            OnSaving();
            if (security?.Apply(SharpDocument) != true && wasEncrypted && !string.IsNullOrEmpty(Password))
            {
                // PDFsharp writes a decrypted copy unless passwords are set: keep the file protected by the password it was opened with.
                SharpDocument.SecuritySettings.UserPassword = Password;
                SharpDocument.SecuritySettings.OwnerPassword = Password;
            }

            var state = StateField?.GetValue(SharpDocument);
            try
            {
                SharpDocument.Save(stream, false);
            }
            finally
            {
                // PDFsharp allows one save per document; the model stays valid, so it is opened for the next save.
                if (state != null)
                    StateField!.SetValue(SharpDocument, state);
            }
        }

        /// <summary>
        /// Closes the document.
        /// </summary>
        public void Close(bool completely)
        {
            Dispose();
        }

        /// <inheritdoc/>
        public override void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            SharpDocument.Dispose();
            lock (textLock)
                textDocument?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Gets the bytes of the document as it is now (saved with every change).
        /// </summary>
        internal byte[] GetCurrentBytes()
        {
            using var stream = new MemoryStream();
            Save(stream);
            return stream.ToArray();
        }

        /// <summary>
        /// Finds a named destination in the catalog's /Dests dictionary or the /Dests name tree.
        /// </summary>
        internal SharpItem? FindNamedDestination(string name)
        {
            var catalog = SharpDocument.Internals.Catalog;
            var dests = catalog.Elements.GetDictionary("/Dests");
            var found = dests?.Elements["/" + name];
            if (found != null)
                return found;
            var tree = catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary("/Dests");
            return tree == null ? null : FindInNameTree(tree, name, 0);
        }

        /// <summary>
        /// Called before the document is written, for the form part to finish its work.
        /// </summary>
        partial void OnSaving();

        private static SharpItem? FindInNameTree(SharpDictionary node, string name, int depth)
        {
            if (depth > 32)
                return null;
            if (node.Elements["/Names"].Resolve() is SharpArray names)
            {
                for (int i = 0; i + 1 < names.Elements.Count; i += 2)
                {
                    if (names.Elements[i].Text() == name)
                        return names.Elements[i + 1];
                }
            }

            if (node.Elements["/Kids"].Resolve() is SharpArray kids)
            {
                foreach (var kid in kids.Elements)
                {
                    if (kid.Resolve() is SharpDictionary child && FindInNameTree(child, name, depth + 1) is SharpItem item)
                        return item;
                }
            }

            return null;
        }

        private static byte[] ReadAll(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }

        private static PdfSharp.Pdf.PdfDocument Open(byte[] bytes, string? password)
        {
            try
            {
                return PdfReader.Open(new MemoryStream(bytes), password, PdfDocumentOpenMode.Modify);
            }
            catch (PdfReaderException e) when (e.Message.Contains("owner password", StringComparison.OrdinalIgnoreCase))
            {
                // Opened with the user password: PDFsharp reads it for import only; the viewer still edits and saves it.
                var document = PdfReader.Open(new MemoryStream(bytes), password, PdfDocumentOpenMode.Import);
                OpenModeField?.SetValue(document, PdfDocumentOpenMode.Modify);
                return document;
            }
            catch (PdfReaderException e) when (e.Message.Contains("password", StringComparison.OrdinalIgnoreCase))
            {
                // A wrong password gives UnauthorizedAccessException in this stub, unlike
                // Syncfusion, which throws PdfDocumentException with this same message.
                throw new UnauthorizedAccessException(InvalidPasswordMessage, e);
            }
        }
    }
}
