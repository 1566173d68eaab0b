namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Holds the names of the themes the PDF viewer's views tell apart when the control theme changes.
    /// </summary>
    internal static class PdfViewerThemes
    {
        /// <summary>The Material light theme.</summary>
        internal const string MaterialLight = "MaterialLight";

        /// <summary>The Material dark theme.</summary>
        internal const string MaterialDark = "MaterialDark";

        /// <summary>The Fluent light theme.</summary>
        internal const string FluentLight = "FluentLight";

        /// <summary>The Fluent dark theme.</summary>
        internal const string FluentDark = "FluentDark";
    }
}
