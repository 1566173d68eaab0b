using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Holds the scale factors and the fixed sizes that the annotation views and annotations use.
    /// </summary>
    internal static class AnnotationConstants
    {
        /// <summary>
        /// Gets or sets the factor from PDF points to the page view's unzoomed size (kept by the document manager).
        /// </summary>
        internal static float PageSizeMultiplier { get; set; } = 1;

        /// <summary>
        /// Gets or sets the current zoom factor of the viewer.
        /// </summary>
        internal static double ZoomFactor { get; set; } = 1;

        /// <summary>
        /// Gets the gap between an annotation and its selection border.
        /// </summary>
        internal static int SelectionBorderMargin { get; } = 8;

        /// <summary>
        /// Gets the stroke thickness of the selection border.
        /// </summary>
        internal static float SelectionBorderThickness { get; } = 1;

        /// <summary>
        /// Gets the size of the cloud arcs added around a cloudy polygon.
        /// </summary>
        internal static float ArcSizeOfCloud { get; } = 5;

        /// <summary>
        /// Gets the size an annotation may not be resized beyond.
        /// </summary>
        internal static Size DefaultMaximumSize { get; } = new Size(10000, 10000);

        /// <summary>
        /// Gets the size an annotation may not be resized below.
        /// </summary>
        internal static Size DefaultMinimumSize { get; } = new Size(10, 10);

        /// <summary>
        /// Gets the largest width or height of a hand drawn signature placed on a page.
        /// </summary>
        internal static float MaximumFreeHandSignatureDimension { get; } = 60;

        /// <summary>
        /// Gets the stroke thickness of a hand drawn signature.
        /// </summary>
        internal static float SignatureInkStrokeSize { get; } = 2;

        /// <summary>
        /// Gets the font size of a typed signature.
        /// </summary>
        internal static float SignatureFontSize { get; } = 20;

        // Standard stamp sizes: 30 points high and 40 + 10 points per character of the stamp text wide.

        /// <summary>Gets the size of the APPROVED stamp.</summary>
        internal static Size ApprovedStampSize { get; } = new Size(120, 30);

        /// <summary>Gets the size of the AS IS stamp.</summary>
        internal static Size AsIsStampSize { get; } = new Size(90, 30);

        /// <summary>Gets the size of the COMPLETED stamp.</summary>
        internal static Size CompletedStamSize { get; } = new Size(130, 30);

        /// <summary>Gets the size of the CONFIDENTIAL stamp.</summary>
        internal static Size ConfidentialStampSize { get; } = new Size(160, 30);

        /// <summary>Gets the size of the DEPARTMENTAL stamp.</summary>
        internal static Size DepartmentalStampSize { get; } = new Size(160, 30);

        /// <summary>Gets the size of the DRAFT stamp.</summary>
        internal static Size DraftStampSize { get; } = new Size(90, 30);

        /// <summary>Gets the size of the EXPIRED stamp.</summary>
        internal static Size ExpiredStampSize { get; } = new Size(110, 30);

        /// <summary>Gets the size of the FINAL stamp.</summary>
        internal static Size FinalStampSize { get; } = new Size(90, 30);

        /// <summary>Gets the size of the FOR COMMENT stamp.</summary>
        internal static Size ForCommentStampSize { get; } = new Size(150, 30);

        /// <summary>Gets the size of the FOR PUBLIC RELEASE stamp.</summary>
        internal static Size ForPublicReleaseStampSize { get; } = new Size(220, 30);

        /// <summary>Gets the size of the INFORMATION ONLY stamp.</summary>
        internal static Size InformationOnlyStampSize { get; } = new Size(200, 30);

        /// <summary>Gets the size of the NOT APPROVED stamp.</summary>
        internal static Size NotApprovedStampSize { get; } = new Size(160, 30);

        /// <summary>Gets the size of the NOT FOR PUBLIC RELEASE stamp.</summary>
        internal static Size NotForPublicReleaseStamSize { get; } = new Size(260, 30);

        /// <summary>Gets the size of the PRELIMINARY RESULTS stamp.</summary>
        internal static Size PreliminaryResultsStampSize { get; } = new Size(230, 30);

        /// <summary>Gets the size of the VOID stamp.</summary>
        internal static Size VoidStampSize { get; } = new Size(80, 30);
    }
}
