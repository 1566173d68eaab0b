/*
 * Adapts a loaded PDF combo box field for the viewer. The constructor builds the widgets, copies
 * each option's text into Items and picks the starting selection. When the field lists no items of
 * its own, its own bounds become a single widget. SelectedItem raises a change notification
 * through the base class only when the value differs and the field is not read-only.
 * UpdateImportedValue reads the selection back after an import, Reset picks the first option, and
 * Save writes selection, visibility and widget appearance back to the loaded field.
 */
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;
using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the combo box form field.
    /// </summary>
    public class ComboBoxFormField : FormField
    {
        /// <summary>
        /// Backing field for the selection. The constructor writes it directly, so the starting
        /// value neither raises a notification nor is blocked by ReadOnly.
        /// </summary>
        string selectedItem = string.Empty;

        /// <summary>
        /// Gets the combo box item values loaded in the combo box field.
        /// </summary>
        /// <value>A string list containing the items available in the combo box form field.</value>
        public List<string> Items { get; }

        /// <summary>
        /// Gets or sets the combo box form field selected item.
        /// </summary>
        public string SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                if (selectedItem != value)
                {

                    // A read-only field silently drops the assignment: no exception and no
                    // notification.
                    if (!ReadOnly)
                    {

                        string oldValue = selectedItem;
                        selectedItem = value;


                        OnPropertyChanged(nameof(SelectedItem), oldValue, selectedItem);
                    }
                }
            }
        }
        internal ComboBoxFormField(PdfLoadedComboBoxField field, int pageNumber, System.Threading.CancellationToken token) : base(field, pageNumber)
        {
            Items = new List<string>();
            // With no item entries, the field's own bounds, colors and border width form the only
            // widget, placed at the constructor's page index.
            if (field.Items.Count == 0)
            {
                ///Checking only one combo box field item situations
                RectF rectangle = new RectF(field.Bounds.X, field.Bounds.Y, field.Bounds.Width, field.Bounds.Height);
                // Maps the PDF bounds into the page's rotated orientation using the page size and
                // rotation.
                rectangle = (RectF)ConversionUtil.AdjustForRotation(field.Page.Size.Width, field.Page.Size.Height, field.Page.Rotation, rectangle);
                // pageNumber is zero-based here; the base constructor adds one to it for
                // PageNumber.
                Widget widget = new(this, rectangle, pageNumber);
                widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color(field.BackColor.R, field.BackColor.G, field.BackColor.B, field.BackColor.A));
                widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G, field.ForeColor.B, field.ForeColor.A));
                widget.SetBorderWidth(field.BorderWidth);
                Widgets.Add(widget);
            }
            else
            {
                foreach (PdfLoadedComboBoxItem item in field.Items)
                {
                    // Returning here skips everything after the loop: Items stays empty, no
                    // selection is set and SetHidden is not applied.
                    if (token.IsCancellationRequested)
                        return;                    
                    RectF newRectangle = new RectF(item.Bounds.X, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
                    newRectangle = (RectF)ConversionUtil.AdjustForRotation(item.Page.Size.Width, item.Page.Size.Height, item.Page.Rotation, newRectangle);
                    // Each item keeps its own page index, so the widgets of one field can sit on
                    // different pages.
                    Widget widget = new(this, newRectangle, item.PageIndex);
                    // Colors come from the field, while border width comes from each item.
                    widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color(field.BackColor.R, field.BackColor.G, field.BackColor.B, field.BackColor.A));
                    widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                    widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G, field.ForeColor.B, field.ForeColor.A));
                    widget.SetBorderWidth(item.BorderWidth);
                    Widgets.Add(widget);
                }
            }
            // The field counts as hidden if either the visibility setting or the Visible flag says
            // so.
            SetHidden(field.Visibility == PdfFormFieldVisibility.Hidden || !field.Visible);
            for (int i = 0; i < field.Values.Count; i++)
                Items.Add(field.Values[i].Text);
            // An index is preferred: with values "A", "B", "C" and SelectedIndex 1 the selection
            // is "B". Otherwise SelectedValue is used only if it matches an option text, so an
            // unknown value leaves the selection empty.
            if (field.SelectedIndex >= 0)
                selectedItem = field.Values[field.SelectedIndex].Text;
            else if (Items.Contains(field.SelectedValue))
                selectedItem = field.SelectedValue;
        }


        internal override void UpdateImportedValue()
        {
            base.UpdateImportedValue();
            // Goes through the SelectedItem setter, so a read-only field keeps its value and a
            // change raises a notification; a negative index leaves the current selection.
            if (LoadedField is PdfLoadedComboBoxField comboBoxField)
            {
                if (comboBoxField.SelectedIndex >= 0)
                    SelectedItem = comboBoxField.Values[comboBoxField.SelectedIndex].Text;
            }
        }

        internal override void Reset()
        {
            base.Reset();
            // Falls back to the first option, or to an empty string when there are none; read-only
            // fields ignore this.
            SelectedItem = Items.Count > 0 ? Items[0] : string.Empty;
        }

        internal override void Save()
        {
            base.Save();
            if (LoadedField is PdfLoadedComboBoxField comboBoxField)
            {
                // An empty selection is not written, so the loaded field keeps whatever value it
                // had.
                if (!string.IsNullOrEmpty(SelectedItem))
                    comboBoxField.SelectedValue = SelectedItem;
                comboBoxField.Visibility = IsHidden ? PdfFormFieldVisibility.Hidden : PdfFormFieldVisibility.Visible;
                // Every widget writes the same field-level properties, so with several widgets the
                // last one's values are the ones saved.
                foreach (Widget widget in Widgets)
                {
                    comboBoxField.BorderWidth = widget.BorderWidth;
                    // A fully transparent background leaves the field's existing back color
                    // untouched.
                    if (widget.BackgroundColor.Alpha != 0)
                    {
                        // Only red, green and blue are written; the widget color's alpha is not
                        // carried over.
                        comboBoxField.BackColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.BackgroundColor.Red, widget.BackgroundColor.Green, widget.BackgroundColor.Blue);
                    }
                    comboBoxField.ForeColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.ForegroundColor.Red, widget.ForegroundColor.Green, widget.ForegroundColor.Blue);
                    comboBoxField.BorderColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.BorderColor.Red, widget.BorderColor.Green, widget.BorderColor.Blue);
                }
            }
        }
    }
}
