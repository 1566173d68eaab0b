/*
 * Wraps a loaded PDF push button field for the viewer. The constructor copies its text, brush and
 * hidden state, builds one Widget per appearance, and records a go-to destination from the field's
 * mouse action. When the field has no items, a single widget comes from the field's own bounds.
 * The widgets hold the colors and border width the viewer shows and edits. Save runs the base
 * save, then copies the hidden state and those widget values back onto the same PDF field.
 */
using System.Threading;
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;

namespace Syncfusion.Maui.PdfViewer.Internal;

/// <summary>
/// Represents a Button form field in the PDF viewer library.
/// </summary>
public class ButtonFormField : FormField
{
    #region Fields
    
    private readonly float fontSize;
    
    #endregion
    
    #region Properties

    /// <summary>
    /// Gets the display text for the button.
    /// </summary>
    internal string? Text { get; }

    /// <summary>
    /// Gets the pdf destination on button click.
    /// </summary>
    internal PdfDestination? Destination { get; }

    /// <summary>
    /// Gets the brush color for the button.
    /// </summary>
    internal PdfBrush? BackBrush { get; }
    
    #endregion
    #region Constructor
    
    /// <summary>
    /// The token is checked only between items: a cancelled load keeps the widgets built so far and
    /// still reads the action.
    /// </summary>
    internal ButtonFormField(PdfLoadedButtonField field, int pageIndex, CancellationToken token) : base(field, pageIndex)
    {
        this.Text = field.Text;
        this.BackBrush = field.BackBrush;
        this.fontSize = (float)(field.Font.Size * AnnotationConstants.PageSizeMultiplier);
        // The field counts as hidden if its visibility is Hidden or its Visible flag is false.
        bool isHidden = field.Visibility == PdfFormFieldVisibility.Hidden || !field.Visible;
        base.SetHidden(isHidden);
        
        // With no items, the field itself is the only appearance, so the field's bounds, the page
        // index passed in and the field-level border width are used.
        if (field.Items.Count == 0)
        {
            RectF bounds = new RectF(
                field.Bounds.X,
                field.Bounds.Y,
                field.Bounds.Width,
                field.Bounds.Height);

            // PDF bounds are remapped through the page's width, height and rotation before the
            // widget is placed.
            bounds = (RectF)ConversionUtil.AdjustForRotation(field.Page.Size.Width, field.Page.Size.Height, field.Page.Rotation, bounds);

            Widget widget = new Widget(this, bounds, pageIndex);
            // Only a solid brush yields a background color, and no background is set here for
            // other brushes. Its 0–255 channels are divided by 255 to reach the 0–1 range, so a
            // red channel of 255 becomes 1.0.
            if (field.BackBrush is PdfSolidBrush brushColor)
            {
                widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color(brushColor.Color.R / 255f,
                    brushColor.Color.G / 255f, brushColor.Color.B / 255f, brushColor.Color.A / 255f));
            }
            widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G,
                field.BorderColor.B, field.BorderColor.A));
            widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G,
                field.ForeColor.B, field.ForeColor.A));
            widget.SetBorderWidth(field.BorderWidth);

            this.Widgets.Add(widget);
        }

        else
        {
            // Each item becomes its own widget on the item's own page index, so one button can
            // appear on several pages.
            foreach (PdfLoadedButtonItem item in field.Items)
            {
                if (token.IsCancellationRequested)
                {
                    // The loop breaks instead of returning, so the widgets already added stay and
                    // the action below is still read.
                    break;
                }

                RectF widgetBounds = new RectF(
                    item.Bounds.X,
                    item.Bounds.Y,
                    item.Bounds.Width,
                    item.Bounds.Height);

                widgetBounds = (RectF)ConversionUtil.AdjustForRotation(item.Page.Size.Width, item.Page.Size.Height, item.Page.Rotation, widgetBounds);

                Widget widget = new Widget(this, widgetBounds, item.PageIndex);
                if (field.BackBrush is PdfSolidBrush brushColor)
                {
                    widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color(brushColor.Color.R / 255f,
                        brushColor.Color.G / 255f, brushColor.Color.B / 255f, brushColor.Color.A / 255f));
                }
                widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G,
                    field.BorderColor.B, field.BorderColor.A));
                widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G,
                    field.ForeColor.B, field.ForeColor.A));
                widget.SetBorderWidth(item.BorderWidth);

                this.Widgets.Add(widget);
            }
        }

        PdfAction? action;

        // MouseUp is preferred when both actions exist. Only a go-to action sets Destination; any
        // other action type leaves it null.
        if (field.MouseUp != null || field.MouseDown != null)
        {
            action = field.MouseUp != null ? field.MouseUp : field.MouseDown;
            if (action != null && action is PdfGoToAction pdfGoTo)
            {
                this.Destination = pdfGoTo.Destination;
            }
        }
    }
    #endregion Constructor
    #region Storing Data

    /// <summary>
    /// Updates the modified value to the corresponding PDF field.
    /// </summary>
    internal override void Save()
    {
        base.Save();
        if (this.LoadedField is PdfLoadedButtonField field)
        {
            // Hidden state is written as either Hidden or Visible, whichever of the two loaded
            // flags originally marked it hidden.
            field.Visibility = this.IsHidden ? PdfFormFieldVisibility.Hidden : PdfFormFieldVisibility.Visible;

            foreach (Widget widget in this.Widgets)
            {
                // Field-level values are overwritten on each pass, so with several widgets the PDF
                // ends up with the last widget's border width and colors.
                field.BorderWidth = widget.BorderWidth;
                // A fully transparent background is not written, which leaves the field's existing
                // back brush in place.
                if (widget.BackgroundColor.Alpha != 0)
                {
                    field.BackBrush = new PdfSolidBrush(new PdfColor(widget.BackgroundColor.Red,
                        widget.BackgroundColor.Green, widget.BackgroundColor.Blue));
                }

                if (widget.BorderColor != null)
                {
                    field.BorderColor =
                        new PdfColor(widget.BorderColor.Red, widget.BorderColor.Green, widget.BorderColor.Blue);
                }

                if (widget.ForegroundColor != null)
                {
                    field.ForeColor =
                        new PdfColor(widget.ForegroundColor.Red, widget.ForegroundColor.Green, widget.ForegroundColor.Blue);
                }
            }
        }
    }
    #endregion Storing Data
}
