/*
 * Tests loading a plain three-page PDF, and loading a password-protected PDF with a wrong password
 * or with none, checking which viewer events follow in each case.
 */
using Microsoft.Maui.StandIn;
using Xunit;

namespace Syncfusion.Maui.PdfViewer.Tests
{
    public class LoadTests
    {
        [Fact]
        public void LoadingADocumentRaisesDocumentLoadedWithItsPages()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));

            Assert.True(viewer.IsDocumentLoaded);
            Assert.Equal(3, viewer.PageCount);
            Assert.Equal(1, viewer.PageNumber);
        }

        [Fact]
        public void AWrongPasswordLoadsNothing()
        {
            var viewer = TestHost.AttachViewer();
            bool loaded = false, failed = false;
            viewer.DocumentLoaded += (s, e) => loaded = true;
            viewer.DocumentLoadFailed += (s, e) => failed = true;

            // A wrong password should raise DocumentLoadFailed and never DocumentLoaded.
            viewer.LoadDocument(new MemoryStream(TestHost.Pdf(2, "secret")), "wrong");

            Assert.True(Host.WaitFor(() => failed, TestHost.Timeout));
            Assert.False(loaded);
            Assert.False(viewer.IsDocumentLoaded);
        }

        [Fact]
        public void AMissingPasswordIsRequested()
        {
            var viewer = TestHost.AttachViewer();
            bool requested = false;
            viewer.PasswordRequested += (s, e) => requested = true;

            // Without a password, the viewer asks for one through PasswordRequested and loads
            // nothing.
            viewer.LoadDocument(new MemoryStream(TestHost.Pdf(2, "secret")));

            Assert.True(Host.WaitFor(() => requested, TestHost.Timeout));
            Assert.False(viewer.IsDocumentLoaded);
        }
    }
}
