using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Represents the text selection settings for PDF Viewer.
/// </summary>
public class TextSelectionSettings
{
/// <summary>
/// Gets the highlight color while selecting the text.
/// </summary>
/// <value>`Color` of the highlight.</value>
/// <returns>The highlight color.</returns>
public Color HighlightColor { get; } = Color.FromRgba(24, 80, 194, 89);
}
