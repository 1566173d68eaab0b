/*
 * Looks up user-interface text for the PDF viewer by key. GetLocalizedString points the shared
 * Culture at the current UI culture, asks the inherited resource accessor for the key, and falls
 * back to a built-in English table when no resource manager exists or the lookup yields null or
 * empty. The table is a chain of exact, case-sensitive key comparisons. A key it does not know
 * yields an empty string, so the method never returns null.
 */
using Syncfusion.Maui.Core.Localization;
using System.Globalization;
using System.Resources;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the <see cref="SfPdfViewerResources"/> base class.
    /// </summary>
    public class SfPdfViewerResources : LocalizationResourceAccessor
    {
        #region Internal
        /// <summary>
        /// For example, "Save" with no resource manager returns "Save". With a manager whose
        /// current-culture resources define "Save", it returns that translation instead.
        /// </summary>
        internal static string GetLocalizedString(string key)
        {
            string stringValue = string.Empty;
            
            // When no resource manager is set, the culture assignment and the resource lookup are
            // skipped, and only the English table below is used.
            if (ResourceManager != null)
            {
                // Set on every call, so a UI culture change made between calls applies to the next
                // lookup. Because this is static state, the change affects every later lookup
                // through the accessor.
                Culture = CultureInfo.CurrentUICulture;
                stringValue = GetString(key);
            }

            // A resource defined as an empty string counts as missing, so a translation cannot
            // blank out a label; the English default is shown instead.
            if (string.IsNullOrEmpty(stringValue))
            {
                stringValue = GetDefaultString(key);
            }

            return stringValue;
        }

        /// <summary>
        /// The == comparisons are ordinal and case-sensitive, so "save" or "SAVE" return an empty
        /// string and only "Save" matches. Keys are unique, so branch order changes only how many
        /// comparisons a key passes, not the result.
        /// </summary>
        private static string GetDefaultString(string key)
        {
            string stringValue = string.Empty;
            if (key == "EnterPassword")
            {
                stringValue = "Enter Password";
            }
            else if (key == "RequestPassword") 
            {
                stringValue = "This PDF file is protected. Please enter the password to open it.";
            }
            else if (key == "Ok")
            {
                // Key and value differ in casing: the key is "Ok" and the text is "OK". A lookup
                // with "OK" yields an empty string.
                stringValue = "OK";
            }
            else if (key == "PasswordErrorHint")
            {
                stringValue = "Check your password";
            }
            else if (key == "PageNumberHint")
            {
                // Distinct from the "PageNumberEntry" key further down. Each key has its own text,
                // and both must be spelled exactly.
                stringValue = "Enter page number here";
            }
            else if(key == "Cancel")
            {
                stringValue = "Cancel";
            }
            else if (key == "Error")
            {
                stringValue = "Error";
            }
            else if (key == "DocumentLoadFailed")
            {
                stringValue = "Failed to load the PDF document";
            }
            else if (key == "Close")
            {
                // The English text is all capitals, unlike "Cancel" and the other labels, and this
                // casing shows whenever no resource overrides it.
                stringValue = "CLOSE";
            }
            else if (key == "OpenWebPage")
            {
                stringValue = "Open Web Page";
            }
            else if (key == "CanOpenWebPage")
            {
                // The text ends with no trailing space or punctuation, so anything appended after
                // it needs its own separator.
                stringValue = "Do you want to open";
            }
            else if (key == "Open")
            {
                stringValue = "Open";
            }
            else if (key == "Outline")
            {
                stringValue = "Outline";
            }
            else if (key == "NoOutline")
            {
                stringValue = "No Outline";
            }
            else if (key == "NoBookmarks")
            {
                stringValue = "No Bookmarks";
            }
            else if(key == "Copy")
            {
                stringValue = "Copy";
            }
            else if (key == "Underline")
            {
                stringValue = "Underline";
            }
            else if (key == "Highlight")
            {
                stringValue = "Highlight";
            }
            else if (key == "Squiggly")
            {
                stringValue = "Squiggly";
            }
            else if(key == "Strikeout")
            {
                stringValue = "Strikeout";
            }
            else if(key == "Save")
            {
                stringValue = "Save";
            }
            else if (key == "StickyNoteEditorPlaceholder")
            {
                // The key spells "Placeholder" with a lowercase h, while
                // "FreeTextEditorPlaceHolder" below uses an uppercase H. Because matching is
                // case-sensitive, each must be requested exactly as written.
                stringValue = "Write Your Note...";
            }
            else if (key == "Draw your signature")
            {
                // Here the key is the display phrase itself, spaces included, and it maps to
                // identical text.
                stringValue = "Draw your signature";
            }
            else if (key == "Color")
            {
                stringValue = "Color";
            }
            else if (key == "Clear")
            {
                stringValue = "Clear";
            }
            else if (key == "FreeTextEditorPlaceHolder")
            {
                stringValue = "Text...";
            }
            else if (key == "AddFreeTextToastMessage")
            {
                // The toast message entries are full sentences with no closing period.
                // "NoMatchesWereFoundToastMessage" further down is the exception, as its text ends
                // with a period.
                stringValue = "Tap to add a free text";
            }
            else if (key == "AddHighlightToastMessage")
            {
                stringValue = "Drag over a text to highlight it";
            }
            else if (key == "AddUnderlineToastMessage")
            {
                stringValue = "Drag over a text to underline it";
            }
            else if (key == "AddStrikeoutToastMessage")
            {
                stringValue = "Drag over a text to strike it through";
            }
            else if (key == "AddSquigglyToastMessage")
            {
                stringValue = "Drag over a text to add a squiggly underline";
            }
            else if(key == "DrawSquareToastMessage")
            {
                stringValue = "Drag to draw a square";
            }
            else if (key == "DrawCircleToastMessage")
            {
                stringValue = "Drag to draw a circle";
            }
            else if (key == "DrawLineToastMessage")
            {
                stringValue = "Drag to drawn a line";
            }
            else if (key == "DrawArrowToastMessage")
            {
                stringValue = "Drag to draw an arrow";
            }
            else if (key == "DrawPolygonToastMessage")
            {
                // The polygon, polyline and cloud prompts start with "Tap", while the line,
                // square, circle, arrow and ink prompts start with "Drag".
                stringValue = "Tap to begin drawing a polygon";
            }
            else if (key == "DrawPolylineToastMessage")
            {
                stringValue = "Tap to begin drawing a polyline";
            }
            else if (key == "DrawCloudToastMessage")
            {
                stringValue = "Tap to begin drawing a cloud";
            }
            else if (key == "DrawInkToastMessage")
            {
                stringValue = "Drag to draw an ink";
            }
            else if (key == "EraseInkToastMessage")
            {
                stringValue = "Drag over an ink to erase it";
            }
            else if (key == "AddStickyNoteToastMessage")
            {
                stringValue = "Tap to add a sticky note";
            }
            else if (key == "AddStampToastMessage")
            {
                stringValue = "Tap to add the stamp";
            }
            else if (key == "AddSignatureToastMessage")
            {
                stringValue = "Tap to add the signature";
            }
            else if (key == "Rename")
            {
                stringValue = "Rename";
            }
            else if (key == "Delete")
            {
                stringValue = "Delete";
            }
            else if (key == "AddSignature")
            {
                stringValue = "Add Signature";
            }
            else if (key == "SaveSignature")
            {
                stringValue = "Save Signature";
            }
            else if (key == "Draw")
            {
                stringValue = "Draw";
            }
            else if (key == "Type")
            {
                stringValue = "Type";
            }
            else if (key == "Upload")
            {
                stringValue = "Upload";
            }
            else if (key == "TypeSignaturePlaceHolder")
            {
                // Another placeholder key written with an uppercase H, so
                // "TypeSignaturePlaceholder" would not match.
                stringValue = "Type your signature";
            }
            else if (key == "Signature")
            {
                stringValue = "Signature";
            }
            else if (key == "Create")
            {
                stringValue = "Create";
            }
            else if (key == "Insert")
            {
                stringValue = "Insert";
            }
            else if (key == "UploadImage")
            {
                stringValue = "Upload an image";
            }
            else if (key == "DragAndDropImage")
            {
                stringValue = "Drag and drop an image here.";
            }
            else if (key == "GoToPage")
            {
                stringValue = "Go to Page";
            }
            else if (key == "CreateStamps")
            {
                stringValue = "Create Stamps";
            }
            else if(key == "Apply")
            {
                stringValue = "Apply";
            }
            else if (key == "Bookmarks")
            {
                stringValue = "Bookmarks";
            }
            else if (key == "StandardStamps")
            {
                stringValue = "Standard Stamps";
            }
            else if (key == "CustomStamps")
            {
                stringValue = "Custom Stamps";
            }
            else if (key == "Enter")
            {
                stringValue = "Enter";
            }
            else if (key == "SearchPlaceholder")
            {
                // This key writes "Placeholder" with a lowercase h, like the sticky note key.
                stringValue = "Find in the document";
            }
            else if (key == "NoMatchesWereFoundToastMessage")
            {
                // This is the one toast message text here that ends with a period; the
                // "NoMoreMatchesWereFoundToastMessage" text does not.
                stringValue = "No matches were found.";
            }
            else if (key == "MatchCase")
            {
                stringValue = "Match Case";
            }
            else if (key == "Stroke")
            {
                stringValue = "Stroke";
            }
            else if (key == "Print")
            {
                stringValue = "Print";
            }
            else if (key == "ContinuousPage")
            {
                // The two layout labels use sentence case ("Continuous page"), while the fit
                // labels below use title case ("Fit to Page").
                stringValue = "Continuous page";
            }
            else if (key == "PageByPage")
            {
                stringValue = "Page by page";
            }
            else if (key == "Line")
            {
                stringValue = "Line";
            }
            else if (key == "Arrow")
            {
                stringValue = "Arrow";
            }
            else if (key == "Square")
            {
                stringValue = "Square";
            }
            else if (key == "Circle")
            {
                stringValue = "Circle";
            }
            else if (key == "Polyline")
            {
                stringValue = "Polyline";
            }
            else if (key == "Polygon")
            {
                stringValue = "Polygon";
            }
            else if (key == "FitToPage")
            {
                stringValue = "Fit to Page";
            }
            else if (key == "FitToWidth")
            {
                stringValue = "Fit to Width";
            }
            else if (key == "Cloud")
            {
                stringValue = "Cloud";
            }
            else if (key == "InvalidPageNumber")
            {
                stringValue = "Invalid page number";
            }
            else if (key == "CreateSignature")
            {
                stringValue = "Create Signature";
            }
            else if (key == "Thickness")
            {
                stringValue = "Thickness";
            }
            else if (key == "Opacity")
            {
                stringValue = "Opacity";
            }
            else if (key == "NoColor")
            {
                stringValue = "No Color";
            }
            else if (key == "Text")
            {
                stringValue = "Text";
            }
            else if (key == "Border")
            {
                stringValue = "Border";
            }
            else if (key == "Fill")
            {
                stringValue = "Fill";
            }
            else if (key == "Note")
            {
                stringValue = "Note";
            }
            else if (key == "Comment")
            {
                stringValue = "Comment";
            }
            else if (key == "Key")
            {
                stringValue = "Key";
            }
            else if (key == "Help")
            {
                stringValue = "Help";
            }
            else if (key == "Paragraph")
            {
                stringValue = "Paragraph";
            }
            else if (key == "NewParagraph")
            {
                stringValue = "New Paragraph";
            }
            else if (key == "NoMoreMatchesWereFoundToastMessage")
            {
                stringValue = "No more matches were found";
            }
            else if (key == "PreviousPage")
            {
                stringValue = "Previous page";
            }
            else if (key == "NextPage")
            {
                stringValue = "Next page";
            }
            else if (key == "Annotations")
            {
                stringValue = "Annotations";
            }
            else if (key == "Search")
            {
                stringValue = "Search";
            }
            else if (key == "PageLayoutMode")
            {
                stringValue = "Page layout mode";
            }
            else if (key == "TextMarkups")
            {
                stringValue = "Text markups";
            }
            else if (key == "FreeText")
            {
                stringValue = "Free text";
            }
            else if (key == "Ink")
            {
                stringValue = "Ink";
            }
            else if (key == "InkEraser")
            {
                stringValue = "Ink eraser";
            }
            else if (key == "Shapes")
            {
                stringValue = "Shapes";
            }
            else if (key == "Stamps")
            {
                stringValue = "Stamps";
            }
            else if (key == "StickyNote")
            {
                stringValue = "Sticky note";
            }
            else if (key == "ColorPicker")
            {
                stringValue = "Color picker";
            }
            else if (key == "Undo")
            {
                stringValue = "Undo";
            }
            else if (key == "Redo")
            {
                stringValue = "Redo";
            }
            else if (key == "StickyNoteIcons")
            {
                stringValue = "Sticky note icons";
            }
            else if (key == "PageNumberEntry")
            {
                // Sentence-case labels from here on follow the same one-key, one-text pattern. Any
                // key not listed falls through to the empty default.
                stringValue = "Page number entry";
            }
            else if (key == "ZoomMode")
            {
                stringValue = "Zoom mode";
            }
            else if (key == "PageCount")
            {
                stringValue = "Page count";
            }
            else if (key == "FontSize")
            {
                stringValue = "Font size";
            }
            else if (key == "MoreItems")
            {
                stringValue = "More items";
            }
            else if (key == "Back")
            {
                stringValue = "Back";
            }
            else if (key == "TextFillColor")
            {
                stringValue = "Text fill color";
            }
            else if (key == "TextColor")
            {
                stringValue = "Text color";
            }
            else if (key == "of")
            {
                // Both key and value are lowercase, so a lookup with "Of" returns an empty string.
                stringValue = "of";
            }
            else if (key == "AddBookmark")
            {
                stringValue = "Add bookmark";
            }

            // When no branch matched this is still string.Empty, and GetLocalizedString returns it
            // unchanged to the caller.
            return stringValue;
        }
        #endregion
    }
}
