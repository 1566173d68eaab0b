// The host's part for SfPdfViewer: one page holding the viewer, laid out at a fixed size; loads a PDF and reports.
using Microsoft.Maui.StandIn;
using Syncfusion.Maui.PdfViewer;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- FILE.pdf [PASSWORD]");
    return 2;
}

string? outcome = null;
new Application();
var viewer = new SfPdfViewer();
viewer.DocumentLoaded += (s, e) => outcome = "loaded";
viewer.DocumentLoadFailed += (s, e) => outcome = "failed: " + e.Message;
viewer.PasswordRequested += (s, e) => outcome = "password requested";
Host.SetDisplaySize(1080, 1920);
Host.Attach(new ContentPage { Content = viewer }, 1080, 1920);

using var stream = File.OpenRead(args[0]);
viewer.LoadDocument(stream, args.Length > 1 ? args[1] : null);
Host.WaitFor(() => outcome != null, TimeSpan.FromSeconds(60));

Console.WriteLine($"document: {outcome ?? "no answer"}");
Console.WriteLine($"page count: {viewer.PageCount}");
Console.WriteLine($"page number: {viewer.PageNumber}");
return outcome == "loaded" ? 0 : 1;
