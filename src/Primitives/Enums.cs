/// <summary>
/// Defines the end of a selection.
/// </summary>
internal enum SelectionEnd
{
    /// <summary>
    /// The start of the selection.
    /// </summary>
    Start,

    /// <summary>
    /// The end of the selection.
    /// </summary>
    End,

    /// <summary>
    /// Both ends of the selection.
    /// </summary>
    Both
}

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Define the modes of annotation available in the PDF Viewer.
    /// </summary>
    public enum AnnotationMode
    {
        /// <summary>
        /// No annotation action performed. Used as a default value for the <see cref="PdfViewer.AnnotationMode"/> property.
        /// </summary>
        None,

        /// <summary>
        /// Allows to add a new square annotation in the PDF document.
        /// </summary>
        Square,

        /// <summary>
        /// Allows to add a new digital circle annotation in the PDF document.
        /// </summary>
        Circle,

        /// <summary>
        /// Allows to draw a line in the PDF document.
        /// </summary>
        Line,

        /// <summary>
        /// Allows to draw arrow in the PDF documents.
        /// </summary>
        Arrow,

        /// <summary>
        /// Allows to draw free hand ink annotation in the PDF documents.
        /// </summary>
        Ink,

        /// <summary>
        /// Allows to erase the ink annotation in the PDF documents.
        /// </summary>
        InkEraser,

        /// <summary>
        /// Allows to add highlight annotation in the PDF document.
        /// </summary>
        Highlight,

        /// <summary>
        /// Allows to add underline annotation in the PDF document.
        /// </summary>
        Underline,

        /// <summary>
        /// Allows to use strikeout mode to add strikeout annotation in the PDF document.
        /// </summary>
        StrikeOut,

        /// <summary>
        /// Allows to add squiggly annotation in the PDF document.
        /// </summary>
        Squiggly,

        /// <summary>
        /// Allows to add polyline annotation in the PDF document.
        /// </summary>
        Polyline,

        /// <summary>
        /// Allows to add polygon annotation in the PDF document.
        /// </summary>
        Polygon,

        /// <summary>
        /// Allows to add free text annotation in the PDF document.
        /// </summary>
        FreeText,

        /// <summary>
        /// Allows to add signature annotation in the PDF document.
        /// </summary>
        Signature,

        /// <summary>
        /// Allows to add sticky note annotation in the PDF document.
        /// </summary>
        StickyNote,

        /// <summary>
        /// Allows to add stamp annotation in the PDF document.
        /// </summary>
        Stamp
    }

    /// <summary>
    ///  Defines the defines the border style.
    /// </summary>
    public enum BorderStyle
    {
        /// <summary>
        /// Specifies as solid border.
        /// </summary>
        Solid,

        /// <summary>
        /// Specifies as cloudy border.
        /// </summary>
        Cloudy
    }

    /// <summary>
    /// Specifies the defines the checkbox style.
    /// </summary>
    internal enum CheckBoxStyle
	{
        /// <summary>
        /// Specifies as check.
        /// </summary>
        Check,

        /// <summary>
        /// Specifies as circle.
        /// </summary>
        Circle,

        /// <summary>
        /// Specifies as cross.
        /// </summary>
        Cross,

        /// <summary>
		/// Specifies as diamond.
		/// </summary>
		Diamond,

        /// <summary>
        /// Specifies as square.
        /// </summary>
        Square,

        /// <summary>
        /// Specifies as star.
        /// </summary>
        Star
    }

    /// <summary>
    /// Defines the ink state.
    /// </summary>
    internal enum InkState 
    {
        /// <summary>
        /// Represents the dry state.
        /// </summary>
        Dry,

        /// <summary>
        /// Represents the wet state.
        /// </summary>
        Wet
    }

    /// <summary>
    /// Defines the line ending style.
    /// </summary>
    public enum LineEndingStyle
    {
        /// <summary>
        /// Represents the none line ending style.
        /// </summary>
        None,

        /// <summary>
        /// Represents the open line ending style.
        /// </summary>
        Open,
    }

    /// <summary>
    /// Defines the text markup annotation type.
    /// </summary>
    internal enum TextMarkupAnnotationType
    {
        /// <summary>
        /// The Highlight.
        /// </summary>
        Highlight,

        /// <summary>
        /// The Underline.
        /// </summary>
        Underline,

        /// <summary>
        /// The Squilggly.
        /// </summary>
        Squiggly,

        /// <summary> 
        /// The Strikeout.
        /// </summary>
        StrikeOut
    }

    /// <summary>
    /// Define the different display positions that can be set to most the toolbar in PdfViewer.
    /// </summary>
    internal enum DisplayPosition
    {
        /// <summary>
        /// The DisplayPosition defines the starting position of the toolbar in PdfViewer.
        /// </summary>
        Start,

        /// <summary>
        /// The DisplayPosition defines the center position of the toolbar in PdfViewer.
        /// </summary>
        Center,

        /// <summary>
        /// The DisplayPosition defines the ending position of the toolbar in PdfViewer.
        /// </summary>
        End,

        /// <summary>
        /// The DisplayPosition defines the auto position of the toolbar in PdfViewer based on device.
        /// </summary>
        Auto
    }

    /// <summary>
    /// Specifies whether the anontations should be flattened or not.
    /// </summary>
    public enum FlattenOptions
    {
        /// <summary>
        /// Specifies the unity type is None.
        /// </summary>
        None,

        /// <summary>
        /// Specifies the unity type is unsupported.
        /// </summary>
        Unsupported
    }

    /// <summary>
    /// Define the layout modes of the .NET MAUI PDF Viewer.
    /// </summary>
    public enum PageLayoutMode
    {
        /// <summary>
        /// The pages are displayed one after another vertically.
        /// </summary>
        Continuous,

        /// <summary>
        /// The pages are displayed one at a time and scrolled horizontally.
        /// </summary>
        Single
    }

    /// <summary>
    /// Defines the stamp annotation type.
    /// </summary>
    public enum StampType
	{
        /// <summary>
        /// Specifies the stamp type as Approved.
        /// </summary>
        Approved,

        /// <summary>
        /// Specifies the stamp type as As is.
        /// </summary>
        AsIs,

        /// <summary>
        /// Specifies the stamp type as confidential.
        /// </summary>
        Confidential,

        /// <summary>
        /// Specifies the stamp type as Departmental.
        /// </summary>
        Departmental,

        /// <summary>
        /// Specifies the stamp type as Draft.
        /// </summary>
        Draft,

        /// <summary>
        /// Specifies the stamp type as Experimental.
        /// </summary>
        Experimental,

        /// <summary>
        /// Specifies the stamp type as Expired.
        /// </summary>
        Expired,

        /// <summary>
        /// Specifies the stamp type as Final.
        /// </summary>
        Final,

        /// <summary>
        /// Specifies the stamp type as For Comment.
        /// </summary>
        ForComment,

        /// <summary>
        /// Specifies the stamp type as ForPublicRelease.
        /// </summary>
        ForPublicRelease,

        /// <summary>
        /// Specifies the stamp type as NotApproved.
        /// </summary>
        NotApproved,

        /// <summary>
        /// Specifies the stamp type as NotForPublicRelease.
        /// </summary>
        NotForPublicRelease,

        /// <summary>
        /// Specifies the stamp type as Sold.
        /// </summary>
        Sold,

        /// <summary>
        /// Specifies the stamp type as TopSecret.
        /// </summary>
        TopSecret,

        /// <summary>
        /// Specifies the stamp type as Completed.
        /// </summary>
        Completed,

        /// <summary>
        /// Specifies the stamp type as Void.
        /// </summary>
        Void,

        /// <summary>
        /// Specifies the stamp type as InformationOnly.
        /// </summary>
        InformationOnly,

        /// <summary>
        /// Specifies the stamp type as PreliminaryResults.
        /// </summary>
        PreliminaryResults,
    }

    /// <summary>
    /// Define the sticky note icon types of the .NET MAUI PDF Viewer.
    /// </summary>
    public enum StickyNoteIcon
    {
        /// <summary>
        /// Specifies the Note type as comment.
        /// </summary>
        Note,

        /// <summary>
        /// Specifies the Comment type as comment.
        /// </summary>
        Comment,

        /// <summary>
        /// Specifies the Help type as comment.
        /// </summary>
        Help,

        /// <summary>
        /// Specifies the Insert type as comment.
        /// </summary>
        Insert,

        /// <summary>
        /// Specifies the Key type as comment.
        /// </summary>
        Key,

        /// <summary>
        /// Specifies the NewParagraph type as comment.
        /// </summary>
        NewParagraph,

        /// <summary>
        /// Specifies the Paragraph type as comment.
        /// </summary>
        Paragraph
    }

    /// <summary>
    /// Specifies the touch screen device input mode.
    /// </summary>
    public enum TouchScreenInputMode
    {
		/// <summary>
        /// Interact with finger and/or stylus pen.
        /// </summary>
		FingerAndStylus, 

        /// <summary>
        /// Interact with stylus pen only.
        /// </summary>
        Stylus
    }

    /// <summary>
    /// Define the zooming modes of the .NET MAUI PDF Viewer.
    /// </summary>
    public enum ZoomMode
    {
        /// <summary>
        /// Default mode for zooming, where a zoom percentage can be provided to scale the document.
        /// </summary>
        Default,

        /// <summary>
        /// The document is fitted to the width with respect to the <see cref="PdfViewer.PdfViewer"/> control's width.
        /// </summary>
        FitToWidth,

        /// <summary>
        /// The document is fitted to the page with respect to the <see cref="PdfViewer.PdfViewer"/> control's width and height.
        /// </summary>
        FitToPage
    }
}
