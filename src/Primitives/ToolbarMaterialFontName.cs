namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Maps toolbar actions to single-character icon strings. Every value is one code point in the
    /// Unicode Private Use Area, which has no standard glyph. A label showing one of these strings
    /// must use a font that defines that point, or the intended icon will not appear.
    /// </summary>
    internal class ToolbarMaterialFontName
    {
        /// <summary>
        /// Gets the font name of sticky note annotation icon.
        /// </summary>
        internal static string StickyNoteIcons { get { return _stickyNoteIcons; } }

        /// <summary>
        /// Gets the Delete.
        /// </summary>
        internal static string Delete { get { return _delete; } }

        /// <summary>
        /// Gets the TextMarkup.
        /// </summary>
        internal static string TextMarkup { get { return _textMarkup; } }

        /// <summary>
        /// Gets the Highlight.
        /// </summary>
        internal static string Highlight { get { return _highlight; } }

        /// <summary>
        /// Gets the Underline.
        /// </summary>
        internal static string Underline { get { return _underline; } }

        /// <summary>
        /// Gets the StrikeThrough.
        /// </summary>
        internal static string StrikeThrough { get { return _strikeThrough; } }

        /// <summary>
        /// Gets the Squiggly.
        /// </summary>
        internal static string Squiggly { get { return _squiggly; } }

        /// <summary>
        /// Gets the FreeText.
        /// </summary>
        internal static string FreeText { get { return _freeText; } }

        /// <summary>
        /// Gets the Ink.
        /// </summary>
        internal static string Ink { get { return _ink; } }

        /// <summary>
        /// Gets the Shape.
        /// </summary>
        internal static string Shape { get { return _shape; } }

        /// <summary>
        /// Gets the Line.
        /// </summary>
        internal static string Line { get { return _line; } }

        /// <summary>
        /// Gets the Arrow.
        /// </summary>
        internal static string Arrow { get { return _arrow; } }

        /// <summary>
        /// Gets the Rectangle.
        /// </summary>
        internal static string Rectangle { get { return _rectangle; } }

        /// <summary>
        /// Gets the Circle.
        /// </summary>
        internal static string Circle { get { return _circle; } }

        /// <summary>
        /// Gets the Polygon.
        /// </summary>
        internal static string Polygon { get { return _polygon; } }

        /// <summary>
        /// Gets the Polyline.
        /// </summary>
        internal static string Polyline { get { return _polyline; } }

        /// <summary>
        /// Gets the Cloud.
        /// </summary>
        internal static string Cloud { get { return _cloud; } }

        /// <summary>
        /// Gets the Eraser.
        /// </summary>
        internal static string Eraser { get { return _eraser; } }

        /// <summary>
        /// Gets the Signature.
        /// </summary>
        internal static string Signature { get { return _signature; } }

        /// <summary>
        /// Gets the Stamp.
        /// </summary>
        internal static string Stamp { get { return _stamp; } }

        /// <summary>
        /// Gets the Back Icon.
        /// </summary>
        internal static string BackIcon { get { return _backIcon; } }

        /// <summary>
        /// Gets the Close.
        /// </summary>
        internal static string Close { get { return _close; } }

        /// <summary>
        /// Gets the Undo.
        /// </summary>
        internal static string Undo { get { return _undo; } }

        /// <summary>
        /// Gets the Redo.
        /// </summary>
        internal static string Redo { get { return _redo; } }

        /// <summary>
        /// Gets the Search.
        /// </summary>
        internal static string Search { get { return _search; } }

        /// <summary>
        /// Gets the Bookmark.
        /// </summary>
        internal static string Bookmark { get { return _bookmark; } }

        /// <summary>
        /// Gets the Print.
        /// </summary>
        internal static string Print { get { return _print; } }

        /// <summary>
        /// Gets the RightArrow.
        /// </summary>
        internal static string RightArrow { get { return _rightArrow; } }

        /// <summary>
        /// Gets the LeftArrow.
        /// </summary>
        internal static string LeftArrow { get { return _leftArrow; } }

        /// <summary>
        /// Gets the Opacity.
        /// </summary>
        internal static string Opacity { get { return _opacity; } }

        /// <summary>
        /// Gets the ContinuousPage.
        /// </summary>
        internal static string ContinuousPage { get { return _continuousPage; } }

        /// <summary>
        /// Gets the SinglePage.
        /// </summary>
        internal static string SinglePage { get { return _singlePage; } }

        /// <summary>
        /// Gets the MoreOption.
        /// </summary>
        internal static string MoreOption { get { return _moreOption; } }

        /// <summary>
        /// Gets the TextColor.
        /// </summary>
        internal static string TextColor { get { return _textColor; } }

        /// <summary>
        /// Gets the TextSize.
        /// </summary>
        internal static string TextSize { get { return _textSize; } }

        /// <summary>
        /// Gets the Edit.
        /// </summary>
        internal static string Edit { get { return _edit; } }

        /// <summary>
        /// Gets the TextFillColor.
        /// </summary>
        internal static string TextFillColor { get { return _textFillColor; } }

        /// <summary>
        /// Gets the Thickness.
        /// </summary>
        internal static string Thickness { get { return _thickness; } }

        /// <summary>
        /// Gets the StokeColor.
        /// </summary>
        internal static string StokeColor { get { return _stokeColor; } }

        /// <summary>
        /// Gets Notes.
        /// </summary>
        internal static string Notes { get { return _notes; } }

        /// <summary>
        /// Gets the Insert.
        /// </summary>
        internal static string Insert { get { return _insert; } }

        /// <summary>
        /// Gets the Comment.
        /// </summary>
        internal static string Comment { get { return _comment; } }

        /// <summary>
        /// Gets the Key.
        /// </summary>
        internal static string Key { get { return _key; } }

        /// <summary>
        /// Gets the Help.
        /// </summary>
        internal static string Help { get { return _help; } }

        /// <summary>
        /// Gets the Paragraph.
        /// </summary>
        internal static string Paragraph { get { return _paragraph; } }

        /// <summary>
        /// Gets the NewParagraph.
        /// </summary>
        internal static string NewParagraph { get { return _newParagraph; } }

        /// <summary>
        /// Gets the PageSettings.
        /// </summary>
        internal static string PageSettings { get { return _pageSettings; } }

        /// <summary>
        /// Gets the ZoomMode. Inside this class the simple name ZoomMode binds to this string
        /// property, not to the ZoomMode enum, so any use of the enum here needs its qualified
        /// name.
        /// </summary>
        internal static string ZoomMode { get { return _zoomMode; } }

        /// <summary>
        /// Gets the FitToPage. This is only an icon string; it has no link to the
        /// ZoomMode.FitToPage enum member despite the shared name.
        /// </summary>
        internal static string FitToPage { get { return _fitToPage; } }

        /// <summary>
        /// Gets the FitToWidth. Like FitToPage, it is unrelated to the enum member of the same
        /// name.
        /// </summary>
        internal static string FitToWidth { get { return _fitToWidth; } }

        /// <summary>
        /// These fields are static but not readonly, and each property reads its field on every
        /// call, so assigning a new value here changes what every later caller gets. Each field is
        /// separate even where two values match, so a change must be made to every field meant to
        /// follow it.
        /// </summary>
        private static string _stickyNoteIcons = "\uE775";
        private static string _delete = "\uE70F";
        private static string _textMarkup = "\uE72E";
        private static string _highlight = "\uE760";
        private static string _underline = "\uE762";
        private static string _strikeThrough = "\uE763";
        private static string _squiggly = "\uE765";
        private static string _freeText = "\uE788";
        private static string _ink = "\uE766";
        private static string _shape = "\uE73B";
        private static string _line = "\uE73D";
        private static string _arrow = "\uE73C";
        private static string _rectangle = "\uE73E";
        private static string _circle = "\uE73F";
        private static string _polygon = "\uE789";
        private static string _polyline = "\uE786";
        private static string _cloud = "\uE783";
        private static string _eraser = "\uE764";
        private static string _signature = "\uE737";
        private static string _stamp = "\uE761";
        private static string _backIcon = "\uE72D";
        private static string _close = "\uE70B";
        private static string _undo = "\uE744";
        private static string _redo = "\uE745";
        private static string _search = "\uE715";
        private static string _bookmark = "\uE72C";
        private static string _print = "\uE77F";
        private static string _rightArrow = "\uE706";
        private static string _leftArrow = "\uE707";
        private static string _opacity = "\uE76D";
        private static string _continuousPage = "\uE796";
        private static string _singlePage = "\uE798";
        private static string _moreOption = "\uE759";
        private static string _textColor = "\uE754";
        private static string _textSize = "\uE755";
        private static string _edit = "\uE710";
        private static string _textFillColor = "\uE73A";
        private static string _thickness = "\uE74E";
        /// <summary>
        /// _stokeColor holds the same code point as _circle, so StokeColor and Circle return equal
        /// strings; editing one field leaves the other unchanged.
        /// </summary>
        private static string _stokeColor = "\uE73F";
        /// <summary>
        /// _notes holds the same code point as _stickyNoteIcons, so Notes and StickyNoteIcons
        /// return equal strings.
        /// </summary>
        private static string _notes = "\uE775";
        private static string _insert = "\uE779";
        private static string _comment = "\uE711";
        private static string _key = "\uE777";
        private static string _help = "\uE778";
        private static string _paragraph = "\uE776";
        private static string _newParagraph = "\uE77A";
        private static string _pageSettings = "\uE795";
        private static string _zoomMode = "\uE79F";
        private static string _fitToPage = "\uE79D";
        private static string _fitToWidth = "\uE79B";
    }
}
