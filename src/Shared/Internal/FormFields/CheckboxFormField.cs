/*
 * Wraps a loaded PDF checkbox field and keeps its state in one of two forms: IsChecked for a
 * simple box, or CheckedIndex for a mutually exclusive group whose items have differing export
 * values. The constructor builds one CheckBoxWidget per appearance and works out which form
 * applies. Setting CheckedIndex also updates IsChecked and each widget's check mark. Reset and
 * UpdateImportedValue go through those setters, so ReadOnly blocks them too. Save writes the
 * state, visibility and widget colors and border width back to the same PDF field.
 */
using System.Linq;
using System.Threading;
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;

namespace Syncfusion.Maui.PdfViewer.Internal;

/// <summary>
/// Represents a checkbox form field in the PDF viewer library.
/// </summary>
public class CheckboxFormField : FormField
{
    #region Fields

    private bool isChecked;
    
    /// <summary>
    /// Index into Widgets of the checked item; -1 means none is checked.
    /// </summary>
    private int checkedIndex;

    #endregion

    #region Properties

    internal CheckBoxStyle Style { get; set; }
    
    /// <summary>
    /// Set in the constructor when any item's export value differs from the first item's. It
    /// decides whether Reset, UpdateImportedValue and Save use CheckedIndex or IsChecked.
    /// </summary>
    internal bool IsMutuallyExclusive { get; }
    
    /// <summary>
    /// Gets the index of a checked item of a checkbox field.
    /// </summary>
    /// <value>The checked index.</value>
    /// <remarks>
    /// This property is not applicable for simple checkbox field kind. Use the IsChecked property to get the state of the checkbox.
    /// </remarks>
    internal int CheckedIndex
    {
        get
        {
            return this.checkedIndex;
        }

        set
        {
            // Nothing happens when the value is unchanged or the field is read-only, so no change
            // event is raised in either case.
            if (this.checkedIndex != value && !this.ReadOnly)
            {
                var oldValue = this.checkedIndex;
                this.checkedIndex = value;
                // IsChecked follows the index through its own setter, which raises its change
                // event before the CheckedIndex one; an index of -1 clears it.
                this.IsChecked = this.checkedIndex != -1;
                // With three widgets and index 1, widgets 0 and 2 are unchecked and widget 1 is
                // checked; with -1 all are unchecked. Widgets that are not CheckBoxWidget are
                // skipped.
                for (var i = 0; i < this.Widgets.Count; i++)
                {
                    if (this.Widgets[i] is CheckBoxWidget checkbox)
                    {
                        checkbox.IsChecked = i == this.checkedIndex;
                    }
                }

                this.OnPropertyChanged(nameof(this.CheckedIndex), oldValue, this.checkedIndex);
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the simple checkbox field is checked.
    /// </summary>
    /// <value><c>true</c> if the checkbox is checked; otherwise, <c>false</c>.</value>
    /// <remarks>
    /// This property is not applicable for mutually exclusive checkbox field kind. Use the CheckedIndex property to get the checked item index.
    /// </remarks>
    public bool IsChecked
    {
        get
        {
            return this.isChecked;
        }

        set
        {
            if (this.isChecked != value && !this.ReadOnly)
            {
                var oldValue = this.isChecked;
                this.isChecked = value;
                this.OnPropertyChanged(nameof(this.IsChecked), oldValue, this.isChecked);
            }
        }
    }

    #endregion
    
    #region Constructor
    
    internal CheckboxFormField(PdfLoadedCheckBoxField field, int pageIndex, CancellationToken token) : base(field, pageIndex)
    {
        // checkedIndex starts at -1 and is replaced below only when the group is exclusive and one
        // of its widgets is checked.
        this.checkedIndex = -1;
        this.isChecked = field.Checked;
        this.Style = (CheckBoxStyle)field.Style;
        bool isHidden = field.Visibility == PdfFormFieldVisibility.Hidden || !field.Visible;
        base.SetHidden(isHidden);

        // A field with no items gets one widget built from its own bounds, the page index passed
        // in and its field-level Checked flag.
        if (field.Items.Count == 0)
        {
            RectF bounds = new RectF(
                field.Bounds.X,
                field.Bounds.Y,
                field.Bounds.Width,
                field.Bounds.Height);

            bounds = (RectF)ConversionUtil.AdjustForRotation(field.Page.Size.Width, field.Page.Size.Height, field.Page.Rotation, bounds);

            CheckBoxWidget widget = new CheckBoxWidget(this, bounds, pageIndex);
            widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color(field.BackColor.R, field.BackColor.G,
                field.BackColor.B, field.BackColor.A));
            widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G,
                field.BorderColor.B, field.BorderColor.A));
            widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G,
                field.ForeColor.B, field.ForeColor.A));
            widget.SetBorderWidth(field.BorderWidth);
            widget.IsChecked = field.Checked;
            this.Widgets.Add(widget);
        }
        else
        {
            // The first item's export value is the reference. Export values Yes and Yes keep the
            // field simple, while A and B make it mutually exclusive.
            string? previousExportValue = field.Items[0].ExportValue;
            foreach (PdfLoadedCheckBoxItem item in field.Items)
            {
                // Cancellation returns at once, keeping the widgets added so far and skipping the
                // checked-index lookup below.
                if (token.IsCancellationRequested) return ;
                RectF widgetBounds = new RectF(
                    item.Bounds.X,
                    item.Bounds.Y,
                    item.Bounds.Width,
                    item.Bounds.Height);
                widgetBounds = (RectF)ConversionUtil.AdjustForRotation(item.Page.Size.Width, item.Page.Size.Height, item.Page.Rotation, widgetBounds);
                CheckBoxWidget widget = new CheckBoxWidget(this, widgetBounds, item.PageIndex);
                widget.IsChecked = item.Checked;
                widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color(field.BackColor.R, field.BackColor.G,
                    field.BackColor.B, field.BackColor.A));
                widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G,
                    field.BorderColor.B, field.BorderColor.A));
                widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G,
                    field.ForeColor.B, field.ForeColor.A));
                widget.SetBorderWidth(item.BorderWidth);
                this.Widgets.Add(widget);
                if (item.ExportValue != previousExportValue)
                {
                    this.IsMutuallyExclusive = true;
                }
            }
            
            if (this.IsMutuallyExclusive)
            {
                // The first checked widget wins, and checkedIndex stays -1 if none is checked. The
                // backing field is assigned directly, so no change event fires during
                // construction.
                Widget? activeWidget = (from widget in this.Widgets
                                        where widget is CheckBoxWidget { IsChecked: true }
                                        select widget).FirstOrDefault();

                if (activeWidget is CheckBoxWidget)
                {
                    this.checkedIndex = this.Widgets.IndexOf(activeWidget);
                }
            }
        }
    }
    
    #endregion

    #region Public Methods
    
    internal override void Reset()
    {
        // IsChecked is cleared first; for an exclusive group, CheckedIndex -1 then unchecks every
        // widget.
        base.Reset();
        this.IsChecked = false;
        if (this.IsMutuallyExclusive)
        {
            this.CheckedIndex = -1;
        }
    }

    internal override void UpdateImportedValue()
    {
        base.UpdateImportedValue();
        if (this.LoadedField is PdfLoadedCheckBoxField field)
        {
            if (this.IsMutuallyExclusive)
            {
                // The first checked item in the PDF gives the index, or -1 when none is checked.
                // Going through the setter updates the widgets and raises change events.
                int checkedItem = -1;
                for (int i = 0; i < field.Items.Count; i++)
                {
                    if (field.Items[i].Checked)
                    {
                        checkedItem = i;
                        break;
                    }
                }

                this.CheckedIndex = checkedItem;
            }
            else
            {
                this.IsChecked = field.Checked;
            }
        }
    }
    #endregion Public Methods

    #region Storing Data

    /// <summary>
    /// Updates the modified value to the corresponding PDF field.
    /// </summary>
    internal override void Save()
    {
        base.Save();
        if (this.LoadedField is PdfLoadedCheckBoxField field)
        {
            if (this.IsMutuallyExclusive)
            {
                // Item i is checked only when i equals CheckedIndex, so -1 unchecks every item.
                // Widgets were added in item order, so the index refers to the same item.
                for (int i = 0; i < field.Items.Count; i++)
                {
                    field.Items[i].Checked = i == this.CheckedIndex;
                }
            }
            else
            {
                field.Checked = this.IsChecked;
            }
            field.Visibility = this.IsHidden ? PdfFormFieldVisibility.Hidden : PdfFormFieldVisibility.Visible;
            foreach (Widget widget in this.Widgets)
            {
                // Field-level values are overwritten on each pass, so with several widgets the PDF
                // keeps the last widget's border width and colors.
                field.BorderWidth = widget.BorderWidth;
                // A fully transparent background is not written, leaving the field's existing back
                // color in place.
                if (widget.BackgroundColor.Alpha != 0)
                {
                    field.BackColor = new PdfColor(widget.BackgroundColor.Red, widget.BackgroundColor.Green, widget.BackgroundColor.Blue);
                }

                if (widget.ForegroundColor != null)
                {
                    field.ForeColor =
                        new PdfColor(widget.ForegroundColor.Red, widget.ForegroundColor.Green, widget.ForegroundColor.Blue);
                }
                
                if (widget.BorderColor != null)
                {
                    field.BorderColor =
                        new PdfColor(widget.BorderColor.Red, widget.BorderColor.Green, widget.BorderColor.Blue);
                }
            }
        }
    }
    #endregion Storing Data
}
