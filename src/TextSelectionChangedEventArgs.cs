using Microsoft.Maui.Graphics;
using Syncfusion.Drawing;
using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer;
/// <summary>
/// Event Args for SelectionChanged event.
/// </summary>
public class TextSelectionChangedEventArgs:EventArgs
{
/// <summary>
/// Specifies the textValue.
/// </summary>
private readonly string textValue;

/// <summary>
/// Specifies the pageNumber.
/// </summary>
private readonly int pageNumber;

/// <summary>
/// Specifies the bounds.
/// </summary>
private List<RectangleF> bounds = new List<RectangleF>();

/// <summary>
/// Gets or sets a value indicating whether the event has been handled.
/// </summary>
public bool Handled { get;set; }

/// <summary>
/// Gets the bounds of the selected text lines.
/// </summary>
public List<RectangleF> SelectedTextLineBounds => bounds;

/// <summary>
/// Initializes a new instance of the <see cref="TextSelectionChangedEventArgs"/> class.
/// </summary>
internal TextSelectionChangedEventArgs(string textValue, int pageNumber)
{
// The text is stored as passed in, with no null or empty check, so a null value is kept as null.
this.textValue =textValue;
// The page number is not range-checked here, and the bounds list stays empty after construction.
this.pageNumber = pageNumber;
}
}
