using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;
using System.Collections.Generic;

using Syncfusion.Pdf;
using System;
using Path = Microsoft.Maui.Controls.Shapes.Path;

namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Represents the SelectionEndHelper class.
/// </summary>
internal class SelectionEndHelper
{
/// <summary>
/// Specifies the pathSize.
/// </summary>
internal double PathSize { get; }=17;

/// <summary>
/// Specifies the selected end.
/// </summary>
private Path? selectedEnd;

/// <summary>
/// Specifies the TextInfoManager.
/// </summary>
private TextInfoManager? textInfoManager;

/// <summary>
/// Gets or sets the boolean to determine the textbubbles is present or not.
/// </summary>
internal bool IsSelectionBubblesAdded { get; set; }

/// <summary>
/// Sets the selected end.
/// </summary>
internal Path SelectedEnd
{
set=> selectedEnd = value;
}

/// <summary>
/// Gets or sets the value of bubbleRotation.
/// </summary>
internal double Rotation { get; private set; } = 0;

/// <summary>
/// Gets or sets the value of startSelectionBubble.
/// </summary>
internal Path StartSelectionBubble;

/// <summary>
/// Gets or sets the value of endSelectionBubble.
/// </summary>
internal Path EndSelectionBubble;

/// <summary>
/// Specifies the zoom factor.
/// </summary>
private double zoomFactor = 0;

/// <summary>
/// Gets or sets the value of startSelectionEnd.
/// </summary>
internal Rect StartSelectionEndBounds=Rect.Zero;

/// <summary>
/// Gets or sets the value of endSelectionEnd.
/// </summary>
internal Rect EndSelectionEndBounds= Rect.Zero;

/// <summary>
/// Initializes a new instance of the <see cref="SelectionEndHelper"/> class.
/// </summary>
internal SelectionEndHelper()
{
StartSelectionBubble = GetPath("M16 0H8C3.58172 0 0 3.58172 0 8C0 12.4183 3.58172 16 8 16C12.4183 16 16 12.4183 16 8V0Z");
EndSelectionBubble = GetPath("M0 0H8C12.4183 0 16 3.58172 16 8C16 12.4183 12.4183 16 8 16C3.58172 16 0 12.4183 0 8V0Z");
// Touches pass through the bubbles; IsPathSelected hit-tests them instead.
StartSelectionBubble.InputTransparent = true;
EndSelectionBubble.InputTransparent = true;
}

/// <summary>
/// Assign the TextInfoManager.
/// </summary>
internal void AssignTextInfoManager(TextInfoManager textInfoManager)
{
// This must be assigned before SetRotateAndScale, or the bubbles get a null fill.
this.textInfoManager = textInfoManager;
}

/// <summary>
/// Get path from data.
/// </summary>
private Path GetPath(string data)
{
Path path = new Path();
object? pathData = new PathGeometryConverter().ConvertFromString(data);
(path).Data = pathData as Geometry;
return path;
}

/// <summary>
/// Set rotation and scale for selection end bubble.
/// </summary>
internal void SetRotateAndScale(PdfPageRotateAngle angle, double zoomValue)
{
var rotation = ConversionUtil.ConvertPdfRotateAngleToDouble(angle);
Rotation = rotation;
this.zoomFactor = zoomValue;
StartSelectionBubble.Rotation = rotation;
// Scale is the inverse of the zoom, so the bubble keeps the same on-screen size at any zoom; at
// zoom 2 the scale is 0.5. A zoomValue of 0 gives an infinite scale.
StartSelectionBubble.Scale = 1 / zoomFactor;
// Alpha is forced to 255, so the bubble is opaque even when the highlight colour is translucent.
StartSelectionBubble.Fill = (Brush?)textInfoManager?.Settings?.HighlightColor.WithAlpha(255);
EndSelectionBubble.Rotation = rotation;
EndSelectionBubble.Scale = 1 / zoomFactor;
EndSelectionBubble.Fill = (Brush?)textInfoManager?.Settings?.HighlightColor.WithAlpha(255);
// The start bubble pivots on its top-right corner and the end bubble on its top-left, the corners
// that touch the text.
StartSelectionBubble.AnchorX = 1;
StartSelectionBubble.AnchorY = 0;
EndSelectionBubble.AnchorX = EndSelectionBubble.AnchorY = 0;
}

/// <summary>
/// Updates the x,y values of the start selection bubble and end selection bubble.
/// </summary>
internal void SetSelectionEndPosition(List<Rect> bounds)
{
// The list must not be empty. The first line rect anchors the start bubble and the last anchors
// the end bubble.
StartSelectionEndBounds = GetRotation(bounds[0], false);
EndSelectionEndBounds = GetRotation(bounds[(bounds.Count) - 1], true);
// The start bubble is shifted left by PathSize so its right edge meets the point; X = 100 gives 83
// to 100.
StartSelectionEndBounds = new Rect(StartSelectionEndBounds.X - PathSize, StartSelectionEndBounds.Y, PathSize, PathSize);
EndSelectionEndBounds = new Rect(EndSelectionEndBounds.X, EndSelectionEndBounds.Y, PathSize, PathSize);
AbsoluteLayout.SetLayoutBounds(StartSelectionBubble, StartSelectionEndBounds);
AbsoluteLayout.SetLayoutBounds(EndSelectionBubble, EndSelectionEndBounds);
}

/// <summary>
/// Get X,Y values based on the angle of the bubble.
/// </summary>
private Rect GetRotation(Rect bounds, bool isEndpoint)
{
Rect endPoint = Rect.Zero;
// Only 90, 180 and 270 get their own corners; any other angle uses the unrotated bottom-left and
// bottom-right corners.
if (Rotation == 90)
{
if (isEndpoint)
{
endPoint.X = bounds.X;
endPoint.Y = bounds.Y + bounds.Height;
}
else
{
endPoint.X = bounds.X;
endPoint.Y = bounds.Y;
}
}
else if (Rotation == 180)
{
if (isEndpoint)
{
endPoint.X = bounds.X;
endPoint.Y = bounds.Y;
}
else
{
endPoint.X = bounds.X + bounds.Width;
endPoint.Y = bounds.Y;
}
}
else if (Rotation == 270)
{
if (isEndpoint)
{
endPoint.X = bounds.X + bounds.Width;
endPoint.Y = bounds.Y;
}
else
{
endPoint.X = bounds.X + bounds.Width;
endPoint.Y = bounds.Y + bounds.Height;
}
}
else
{
if (isEndpoint)
{
endPoint.X = bounds.Right;
endPoint.Y = bounds.Bottom;
}
else
{
endPoint.X = bounds.Left;
endPoint.Y = bounds.Bottom;
}
}
// The size is always PathSize, whatever the size of the line rect.
endPoint = new Rect(endPoint.X, endPoint.Y, PathSize, PathSize);
return endPoint;
}

/// <summary>
/// Check whether the selection end (start or end) is selected based on the touch position.
/// </summary>
internal bool IsPathSelected(Point touchPosition, bool isEndPath)
{
Rect pathBounds = GetCurrentPathBounds(isEndPath ? EndSelectionEndBounds: StartSelectionEndBounds, isEndPath);
// A 5-unit margin on each side widens the 17-unit box to 27.
bool isContains = touchPosition.X >= pathBounds.X - 5 &&
touchPosition.X <= pathBounds.X + pathBounds.Width + 5 &&
touchPosition.Y >= pathBounds.Y - 5 &&
touchPosition.Y <= pathBounds.Y + pathBounds.Height + 5;
return isContains;
}

/// <summary>
/// Get the selectionEnd bubble bounds.
/// </summary>
private Rect GetCurrentPathBounds(Rect pathBounds, bool isEndPath)
{
// The rect is shifted by one bubble size per rotation; at 0 or any other angle it comes back
// unchanged.
if (Rotation == 90)
{
if (isEndPath)
{
pathBounds.X -= pathBounds.Height;
}
else
{
pathBounds.Y -= pathBounds.Width;
}
}
else if (Rotation == 180)
{
if (isEndPath)
{
pathBounds.X -= pathBounds.Width;
pathBounds.Y -= pathBounds.Height;
}
else
{
pathBounds.X += pathBounds.Width;
pathBounds.Y -= pathBounds.Height;
}
}
else if (Rotation == 270)
{
if (isEndPath)
{
pathBounds.Y -= pathBounds.Width;
}
else
{
pathBounds.X += pathBounds.Height;
}
}
return pathBounds;
}

/// <summary>
/// Reset the selection end helper.
/// </summary>
internal void Reset()
{
StartSelectionEndBounds = Rect.Zero;
EndSelectionEndBounds = Rect.Zero;
Rotation = 0;
zoomFactor = 1;
SelectedEnd = null;
}
}
