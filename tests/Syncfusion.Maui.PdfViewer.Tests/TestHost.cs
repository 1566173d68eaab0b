using Microsoft.Maui.StandIn;
using System.Text;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf;
using Syncfusion.Maui.PdfViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syncfusion.Maui.PdfViewer.Tests
{
    /// <summary>Plays the host's part, as the example does, and makes the PDFs the tests load.</summary>
    internal static class TestHost
    {
        internal static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        /// <summary>Puts a new viewer on a page of a window of phone size.</summary>
        internal static SfPdfViewer AttachViewer()
        {
            if (Application.Current == null)
                new Application();
            // Whether a dialog is open is kept process-wide: one left open on an earlier test's viewer would swallow this one's taps.
            typeof(SfPdfViewer).Assembly.GetType("Syncfusion.Maui.PdfViewer.DialogBase")!
                .GetProperty("IsAnyDialogOpen", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)!.SetValue(null, false);
            var viewer = new SfPdfViewer();
            Host.SetDisplaySize(1080, 1920);
            Host.Attach(new ContentPage { Content = viewer }, 1080, 1920);
            return viewer;
        }

        /// <summary>Loads <paramref name="pdf"/> into a new viewer and waits for it.</summary>
        internal static SfPdfViewer LoadViewer(byte[] pdf)
        {
            var viewer = AttachViewer();
            bool loaded = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;
            viewer.LoadDocument(new MemoryStream(pdf));
            Assert.True(Host.WaitFor(() => loaded, Timeout), "DocumentLoaded was not raised");
            Host.Pump(TimeSpan.FromSeconds(1));
            return viewer;
        }

        /// <summary>A PDF of <paramref name="pageCount"/> pages, each with a line of text naming it.</summary>
        internal static byte[] Pdf(int pageCount, string? password = null, Action<PdfDocument>? build = null)
        {
            var document = new PdfDocument();
            var font = new PdfDictionary(document);
            font.Elements["/Type"] = new PdfName("/Font");
            font.Elements["/Subtype"] = new PdfName("/Type1");
            font.Elements["/BaseFont"] = new PdfName("/Helvetica");
            document.Internals.AddObject(font);
            for (int i = 1; i <= pageCount; i++)
            {
                var page = document.AddPage();
                var fonts = new PdfDictionary(document);
                fonts.Elements["/F1"] = font.Reference;
                page.Resources.Elements["/Font"] = fonts;
                var content = new PdfDictionary(document);
                content.CreateStream(Encoding.ASCII.GetBytes($"BT /F1 14 Tf 72 700 Td (Page {i} of the sample) Tj ET"));
                document.Internals.AddObject(content);
                page.Elements["/Contents"] = content.Reference;
            }
            build?.Invoke(document);
            if (password != null)
                document.SecuritySettings.UserPassword = password;
            using var stream = new MemoryStream();
            document.Save(stream);
            return stream.ToArray();
        }
    }
}
