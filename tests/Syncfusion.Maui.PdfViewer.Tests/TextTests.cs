using Microsoft.Maui.StandIn;
using Syncfusion.Pdf.Parsing;
using Xunit;

namespace Syncfusion.Maui.PdfViewer.Tests
{
    public class TextTests
    {
        static TextSearchResult Search(SfPdfViewer viewer, string text, TextSearchOptions options = TextSearchOptions.None)
        {
            var task = viewer.SearchTextAsync(text, options);
            Assert.True(Host.WaitFor(() => task.IsCompleted, TestHost.Timeout), "the search did not end");
            Host.Pump(TimeSpan.FromMilliseconds(300));
            return task.Result;
        }

        [Fact]
        public void SearchingFindsEveryMatchAndStepsThroughThem()
        {
            var viewer = TestHost.LoadViewer(TestHost.Pdf(3));
            int progress = 0;
            viewer.TextSearchProgress += (s, e) => progress++;

            var result = Search(viewer, "page");

            Assert.Equal(3, result.TotalMatchesCount);
            Assert.Equal(0, result.CurrentMatchIndex);
            Assert.Equal(3, progress);
            result.GoToNextMatch();
            Host.Pump(TimeSpan.FromMilliseconds(500));
            Assert.Equal(1, result.CurrentMatchIndex);
            Assert.Equal(2, viewer.PageNumber);
            result.GoToPreviousMatch();
            result.GoToPreviousMatch();
            Host.Pump(TimeSpan.FromMilliseconds(500));
            Assert.Equal(2, result.CurrentMatchIndex);
            Assert.Equal(3, viewer.PageNumber);
        }
    }
}
