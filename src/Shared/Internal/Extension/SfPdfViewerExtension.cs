/*
 * Adds a chainable helper that sets a view's screen-reader description, hint and heading level,
 * writing each one only when a value is supplied.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.PdfViewer.Internal;

/// <summary>
/// SfPdfViewer view extensions.
/// </summary>
internal static class SfPdfViewerExtensions
{
    internal static View SetAccessibility(this View view, string label = "", string hint = "", 
        SemanticHeadingLevel semanticHeadingLevel = SemanticHeadingLevel.None)
    {
        // An explicit label wins; otherwise a view that implements IText uses its current Text as
        // the description, and other views get none.
        if (!string.IsNullOrEmpty(label))
        {
            SemanticProperties.SetDescription(view, label);
        }
        else if (view is IText viewWithText)
        {
            SemanticProperties.SetDescription(view, viewWithText.Text);
        }

        if (!string.IsNullOrEmpty(hint))
        {
            SemanticProperties.SetHint(view, hint);
        }

        if (semanticHeadingLevel != SemanticHeadingLevel.None)
        {
            SemanticProperties.SetHeadingLevel(view, semanticHeadingLevel);
        }

        return view;
    }
}
