// Stand-in for Syncfusion.Pdf (form fields and import/export settings): enums and settings used by the viewer, over PDFsharp.
namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// Visibility of a form field, kept in the annotation flags of its widgets.
    /// </summary>
    public enum PdfFormFieldVisibility
    {
        /// <summary>Shown and printed.</summary>
        Visible,
        /// <summary>Neither shown nor printed.</summary>
        Hidden,
        /// <summary>Shown but not printed.</summary>
        VisibleNotPrintable,
        /// <summary>Printed but not shown.</summary>
        HiddenPrintable,
    }

    /// <summary>
    /// Style of the mark of a check box (from the /MK /CA character).
    /// </summary>
    public enum PdfCheckBoxStyle
    {
        /// <summary>A check mark.</summary>
        Check,
        /// <summary>A circle.</summary>
        Circle,
        /// <summary>A cross.</summary>
        Cross,
        /// <summary>A diamond.</summary>
        Diamond,
        /// <summary>A square.</summary>
        Square,
        /// <summary>A star.</summary>
        Star,
    }
}

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>
    /// Format of exported or imported form data.
    /// </summary>
    public enum DataFormat
    {
        /// <summary>Forms Data Format (PDF syntax).</summary>
        Fdf,
        /// <summary>XML Forms Data Format.</summary>
        Xfdf,
        /// <summary>A flat JSON object of field names and values.</summary>
        Json,
        /// <summary>A plain XML document of field names and values.</summary>
        Xml,
    }

    /// <summary>
    /// Format of exported or imported annotations.
    /// </summary>
    public enum AnnotationDataFormat
    {
        /// <summary>Forms Data Format (PDF syntax).</summary>
        Fdf,
        /// <summary>XML Forms Data Format.</summary>
        Xfdf,
        /// <summary>A JSON list of annotation objects.</summary>
        Json,
    }

    /// <summary>
    /// Settings for importing form data.
    /// </summary>
    public class ImportFormSettings
    {
        /// <summary>Gets or sets the format of the data.</summary>
        public DataFormat DataFormat { get; set; } = DataFormat.Xfdf;

        /// <summary>Gets or sets whether unknown fields and bad values are skipped instead of failing.</summary>
        public bool IgnoreErrors { get; set; }
    }
}
