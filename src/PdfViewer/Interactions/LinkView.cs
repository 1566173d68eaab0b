namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view for link annotation.
    /// </summary>
    internal class LinkView : InteractiveElement
    {
        /// <summary>
        /// Uri is a string here and is not parsed or validated.
        /// </summary>
        internal string? Uri { get; set; }

        internal Point? Destination { get; set; }

        internal int DestinationPageNumber { get; set; }
    }
}
