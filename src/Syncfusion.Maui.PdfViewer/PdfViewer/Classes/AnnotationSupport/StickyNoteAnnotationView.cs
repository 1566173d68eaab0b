/*
 * Builds the view for a sticky note annotation: a centered grid holding one or two vector paths
 * chosen by the annotation's icon, filled with the annotation's color and outlined in black. The
 * constructor subscribes to the annotation's Focused and Unfocused events so that selection
 * changes flip IsFocused and trigger a redraw. When the sized path changes size, its offset from
 * the view's edges is written back to the annotation as PathMargin. The selector color, opacity
 * and z-order are read live from the annotation and its settings.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.PdfViewer;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the view  of the sticky note annotation.
    /// </summary>
    internal class StickyNoteAnnotationView : StickyNoteView,IAnnotationView
    {
        /// <summary>
        /// Referes the settings of the annotation.
        /// </summary>
        AnnotationSettings annotationSettings;

        /// <summary>
        /// Gets or sets the <see cref="Annotation"/>  value.
        /// </summary>
        public Annotation Annotation { get; set; }

        /// <summary>
        /// Gets the color for the selector. 
        /// </summary>
        internal override Microsoft.Maui.Graphics.Color SelectorColor
        {
            // With no settings the selector is Transparent. Otherwise CanEdit on the annotation
            // picks between the normal selector color and the locked color.
            get
            {
                if (annotationSettings != null)
                {
                    if (annotationSettings.CanEdit(this.Annotation))
                        return annotationSettings.Selector.Color;
                    else
                        return annotationSettings.Selector.LockedColor;
                }
                else
                {
                    return Microsoft.Maui.Graphics.Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Gets the alpha value for the annotation.
        /// </summary>
        internal override float Opacity
        {
            get
            {
                // This reads the annotation on every access rather than caching it, so later
                // changes to Annotation.Opacity are picked up.
                return this.Annotation.Opacity;
            }

        }
      
        /// <summary>
        /// Gets the available zOrder value.
        /// </summary>
        internal override int OriginalZIndex
        {
            get
            {return this.Annotation.ZOrder;}
        }
        /// <summary>
        /// Annotation must be assigned before SetAutomationId, which reads its runtime type. The
        /// icon grid is built last, after the settings are stored.
        /// </summary>
        internal StickyNoteAnnotationView(StickyNoteAnnotation e,AnnotationSettings i)
        {
            this.Annotation=e;
            // These handlers keep IsFocused in step with the annotation's own focus events, so
            // selection can be driven from the annotation side.
            e.Focused += StickyNoteAnnotation_Focused;
            e.Unfocused += StickyNoteAnnotation_Unfocused;
            SetAutomationId();
            annotationSettings=i;
            // The view does not take touch input itself; hits pass to whatever lies beneath it.
            this.InputTransparent = true;
            (this.Children as ICollection<IView>).Add(GetStickyNoteView(e));
        }

        /// <summary>
        /// invoked while deselecting the annotation.
        /// </summary>
        /// <param name="sender">Specifies the annotation.</param>
        /// <param name="e">Specifies the event argument.</param>
        private void StickyNoteAnnotation_Unfocused(object? sender, EventArgs e)
        {
            // The redraw is needed because the selection state changes what gets drawn; setting
            // IsFocused alone does not repaint.
            IsFocused = false;
            InvalidateDrawable();
        }

        /// <summary>
        /// Invoked while selecting the annotation.
        /// </summary>
        /// <param name="sender">Specifies the annotation.</param>
        /// <param name="e">Specifies the event argument.</param>
        private void StickyNoteAnnotation_Focused(object? sender, EventArgs e)
        {
            IsFocused = true;
            InvalidateDrawable();
        }
        /// <summary>
        /// Initializes the automation id for the annotaion.
        /// </summary>
        public void SetAutomationId()
        {
            // An AutomationId that is already set is kept; only an empty or null one is replaced.
            if (string.IsNullOrEmpty(this.AutomationId))
            {
                // The fully qualified type name has the viewer's namespace prefix removed, so a
                // type in that namespace yields just its bare class name.
                this.AutomationId = this.Annotation.GetType().ToString().Replace("Syncfusion.Maui.PdfViewer.", string.Empty);
            }
        }
        
        /// <summary>
        /// Provides the sticky note icons.
        /// </summary>
        /// <param name="e">Specifies the annotation.</param>
        /// <returns>Returns the icon.</returns>
        internal Grid GetStickyNoteView(StickyNoteAnnotation e)
        {
            Grid stickyNoteIcon = new Grid();
            stickyNoteIcon.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
            stickyNoteIcon.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
            // Opacity is copied once when the grid is built. A later change to the annotation's
            // opacity does not reach this grid unless the view is rebuilt.
            stickyNoteIcon.Opacity = e.Opacity;
            // An icon value that matches no case leaves the grid empty, so nothing is drawn.
            switch (e.Icon)
            {
                case StickyNoteIcon.Comment:
                    // Most icons pair a color-filled path with a separate black outline path. Both
                    // share the same grid cell, and the outline is added second so it draws on top
                    // of the fill.
                    var commentFill = GetPath("M1 3C1 1.89543 1.89543 1 3 1H23C24.1046 1 25 1.89543 25 3V24L20.7868 19.7499C20.4113 19.371 19.8999 19.1579 19.3665 19.1579H3C1.89543 19.1579 1 18.2625 1 17.1579V3Z", e.Icon);
                    var commentOutline = GetPath("M5 7H21M5 12H21M25 24V3C25 1.89543 24.1046 1 23 1H3C1.89543 1 1 1.89543 1 3V17.1579C1 18.2625 1.89543 19.1579 3 19.1579H19.3665C19.8999 19.1579 20.4113 19.371 20.7868 19.7499L25 24Z",e.Icon);
                    commentFill.Fill = new Microsoft.Maui.Controls.SolidColorBrush(e.Color);
                    commentOutline.Stroke = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Colors.Black);
                    stickyNoteIcon.Children.Add(commentFill);
                    stickyNoteIcon.Children.Add(commentOutline);
                    // Only the last path added for each icon is watched for size changes, so
                    // PathMargin is always computed from that path's size.
                    commentOutline.SizeChanged += Path_SizeChanged;
                    break;
                case StickyNoteIcon.Note:
                    var noteFill = GetPath("M1 23V1H23V13L13 23H1Z", e.Icon);
                    var noteOutline = GetPath("M13 23H1V1H23V13M13 23L23 13M13 23V13H23", e.Icon);
                    noteFill.Fill = new Microsoft.Maui.Controls.SolidColorBrush(e.Color);
                    noteOutline.Stroke = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Colors.Black);
                    stickyNoteIcon.Children.Add(noteFill);
                    stickyNoteIcon.Children.Add(noteOutline);
                    noteOutline.SizeChanged += Path_SizeChanged;
                    break;
                case StickyNoteIcon.Help:
                    var helpFill = GetPath("M23 12C23 18.0751 18.0751 23 12 23C5.92487 23 1 18.0751 1 12C1 5.92487 5.92487 1 12 1C18.0751 1 23 5.92487 23 12Z", e.Icon);
                    var helpOutline = GetPath("M8.5 10C8.5 8.93913 8.86875 7.92172 9.52513 7.17157C10.1815 6.42143 11.0717 6 12 6C12.9283 6 13.8185 6.42143 14.4749 7.17157C15.1313 7.92172 15.5 8.5 15.5 9.5C15.5 12.5 12 11.7106 12 14V15M12 19V17M23 12C23 18.0751 18.0751 23 12 23C5.92487 23 1 18.0751 1 12C1 5.92487 5.92487 1 12 1C18.0751 1 23 5.92487 23 12Z", e.Icon);
                    helpFill.Fill = new Microsoft.Maui.Controls.SolidColorBrush(e.Color);
                    helpOutline.Stroke = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Colors.Black);
                    stickyNoteIcon.Children.Add(helpFill);
                    stickyNoteIcon.Children.Add(helpOutline);
                    helpOutline.SizeChanged += Path_SizeChanged;
                    break;
                case StickyNoteIcon.Insert:
                    // This icon uses a single path that carries both the fill and the black
                    // stroke.
                    var insertIcon = GetPath("M22 23H2L12 2L22 23Z", e.Icon);
                    insertIcon.Fill = new Microsoft.Maui.Controls.SolidColorBrush(e.Color);
                    insertIcon.Stroke = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Colors.Black);
                    stickyNoteIcon.Children.Add(insertIcon);
                    insertIcon.SizeChanged += Path_SizeChanged;
                    break;
                case StickyNoteIcon.Key:
                    var keyIcon = GetPath("M7 1C3.68629 1 1 3.68629 1 7C1 9.22085 2.2066 11.1599 4 12.1973V21L7 22.5L9 21L8.5 19.5L9.5 18.5L8.5 16.5L10 15V12.1973C11.7934 11.1599 13 9.22085 13 7C13 3.68629 10.3137 1 7 1Z", e.Icon);
                    keyIcon.Fill = new Microsoft.Maui.Controls.SolidColorBrush(e.Color);
                    keyIcon.Stroke = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Colors.Black); 
                    stickyNoteIcon.Children.Add(keyIcon);
                    keyIcon.SizeChanged += Path_SizeChanged;
                    break;
                case StickyNoteIcon.NewParagraph:
                    var newParagraph = GetPath("M22 14H2L12 2L22 14Z", e.Icon);
                    var newParagraphOutline = GetPath("M15 24V21M15 21V18H17.5C18.3284 18 19 18.6716 19 19.5C19 20.3284 18.3284 21 17.5 21H15ZM5 24V18M5 18V17M5 18L10 23M10 23V17M10 23V24M2 14H22L12 2L2 14Z",e.Icon);
                    newParagraph.Fill = new Microsoft.Maui.Controls.SolidColorBrush(e.Color);
                    newParagraphOutline.Stroke = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Colors.Black);
                    // The fill is pinned to the top of the shared cell instead of being centered,
                    // so it stays aligned with the upper part of the outline, whose geometry
                    // reaches further down.
                    newParagraph.VerticalOptions= Microsoft.Maui.Controls.LayoutOptions.Start;
                    stickyNoteIcon.Children.Add(newParagraph);
                    stickyNoteIcon.Children.Add(newParagraphOutline);                    
                    newParagraphOutline.SizeChanged += Path_SizeChanged;
                    break;
                case StickyNoteIcon.Paragraph:
                    var paragraphIconFill = GetPath("M11 14H7.5C3.91015 14 1 11.0899 1 7.5C1 3.91015 3.91015 1 7.5 1H11V14Z", e.Icon);
                    var paragraphIconOutline = GetPath("M11 14H7.5C3.91015 14 1 11.0899 1 7.5C1 3.91015 3.91015 1 7.5 1H11M11 14V24M11 14V1M24 1H17M17 1V24M17 1H11",e.Icon);
                    paragraphIconFill.Fill = new Microsoft.Maui.Controls.SolidColorBrush(e.Color);
                    paragraphIconOutline.Stroke = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Colors.Black);
                    // This fill is pinned to the top-left corner for the same reason, since the
                    // outline extends further both right and down.
                    paragraphIconFill.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Start;
                    paragraphIconFill.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start;
                    stickyNoteIcon.Children.Add(paragraphIconFill);
                    stickyNoteIcon.Children.Add(paragraphIconOutline);
                    paragraphIconOutline.SizeChanged += Path_SizeChanged;
                    break;
            }
            return stickyNoteIcon;
        }
        /// <summary>
        /// Occured while changing the path size.
        /// </summary>
        /// <param name="sender">Specifies the path .</param>
        /// <param name="e">Specifies the event argument.</param>
        private void Path_SizeChanged(object? sender, EventArgs e)
        {
            // The update is skipped unless the sender is a Path and the annotation is a
            // StickyNoteAnnotation.
            if(sender is Microsoft.Maui.Controls.Shapes.Path path && this.Annotation is StickyNoteAnnotation note)
            {
                // The result centers the path within this view. For example, a view 40 wide and 30
                // high holding a path 24 by 24 gives a PathMargin of (8, 3).
                note.PathMargin = new Microsoft.Maui.Graphics.Point((this.Width - path.Width) / 2, (this.Height - path .Height) / 2);
            }
        }

        /// <summary>
        /// Provides the path using the data.
        /// </summary>
        /// <param name="e">Specifeis the data for the icon.</param>
        /// <param name="i">Specifies the icon type.</param>
        private Microsoft.Maui.Controls.Shapes.Path GetPath(string e, StickyNoteIcon i)
        {
            var stickyNoteIcon = new Microsoft.Maui.Controls.Shapes.Path();
            // PathGeometryConverter parses the path-markup string into a Geometry, which becomes
            // the Path's Data.
            stickyNoteIcon.Data = new  Microsoft.Maui.Controls.Shapes.PathGeometryConverter().ConvertFromString(e) as Geometry;
            return stickyNoteIcon;
        }
    }
}
