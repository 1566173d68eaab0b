/*
 * Adapts a loaded PDF radio button list. Each button item becomes a RadioButtonWidget that carries
 * the item's value, and these values form Items. The selection is held as a value string and is
 * mapped back to an index only on Save. A list with no items produces no widgets at all.
 * UpdateImportedValue reads the selected index after an import, and Reset picks the first value.
 * Save writes index, visibility and appearance, but only when the selection matches an item.
 */
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;
using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the radio button form field.
    /// </summary>
    public class RadioButtonFormField : FormField
    {
        string selectedItem=string.Empty;
        /// <summary>
        /// Created at declaration, so Items exists even when construction is cancelled early.
        /// </summary>
        List<string> items = new List<string>();

        /// <summary>
        /// Gets the items present in the radio button field.
        /// </summary>
        /// <value>A collection of items present in the radio button form field.</value>
        public List<string> Items { get => items; }

        /// <summary>
        /// Gets or sets a item field in the selected item form field.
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

                    if (!ReadOnly)
                    {

                        string oldValue = selectedItem;
                        selectedItem = value;


                        OnPropertyChanged(nameof(SelectedItem), oldValue, selectedItem);
                    }
                }
            }
        }
        internal RadioButtonFormField(PdfLoadedRadioButtonListField field, int pageNumber, System.Threading.CancellationToken token) : base(field, pageNumber)
        {
            // Applied before the loop, so hidden state survives a cancelled load.
            SetHidden(field.Visibility == PdfFormFieldVisibility.Hidden || !field.Visible);
            for (int i = 0; i < field.Items.Count; i++)
            {
                // On cancellation, Items and Widgets keep only the buttons processed so far, and
                // the selection is set only if one of them was selected.
                if (token.IsCancellationRequested)
                    return;
                PdfLoadedRadioButtonItem radioButtonitem = field.Items[i];
                RectF rectangle = new RectF(radioButtonitem.Bounds.X, radioButtonitem.Bounds.Y, radioButtonitem.Bounds.Width, radioButtonitem.Bounds.Height);
                rectangle = (RectF)ConversionUtil.AdjustForRotation(radioButtonitem.Page.Size.Width, radioButtonitem.Page.Size.Height, radioButtonitem.Page.Rotation, rectangle);
                // The widget receives the item's value together with its bounds and page index.
                RadioButtonWidget widget = new(this, radioButtonitem.Value, rectangle, radioButtonitem.PageIndex);
                // Background is taken only from a solid brush; any other brush leaves the widget
                // background unset.
                if (field.BackBrush is PdfSolidBrush brush)
                {
                    // Brush channels are divided by 255 into floats, so a red of 255 becomes 1.0
                    // and 128 becomes about 0.502.
                    widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color((float)brush.Color.R / 255, (float)brush.Color.G / 255, (float)brush.Color.B / 255, (float)brush.Color.A / 255));
                }
                widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G, field.ForeColor.B, field.ForeColor.A));
                widget.SetBorderWidth(field.BorderWidth);
                Widgets.Add(widget);
                Items.Add(radioButtonitem.Value);
                // If more than one item reports selected, the last one in order wins.
                if(radioButtonitem.Selected)
                {
                    selectedItem = radioButtonitem.Value;
                }
            }
           
        }


        internal override void UpdateImportedValue()
        {
            base.UpdateImportedValue();
            if (LoadedField is PdfLoadedRadioButtonListField loadedField)
            {
                // Both bounds are checked, so an out-of-range index leaves the current selection.
                if(loadedField.SelectedIndex>=0 && loadedField.SelectedIndex < loadedField.Items.Count)
                {
                    SelectedItem = loadedField.Items[loadedField.SelectedIndex].Value;
                }
            }
        }

        internal override void Reset()
        {
            base.Reset();
            // First value, or an empty string when the list is empty; read-only fields ignore it.
            SelectedItem = Items.Count > 0 ? Items[0] : string.Empty;
        }

        internal override void Save()
        {
            base.Save();
            if (LoadedField is PdfLoadedRadioButtonListField radioButtonField)
            {
                // A selection matching no item skips the whole save, visibility and appearance
                // included. IndexOf returns the first match, so duplicate values map to the
                // earliest index.
                if(Items.IndexOf(SelectedItem)>=0)
                {
                    radioButtonField.SelectedIndex=Items.IndexOf(SelectedItem);
                    radioButtonField.Visibility = IsHidden ? PdfFormFieldVisibility.Hidden : PdfFormFieldVisibility.Visible;
                    for (int i = 0; i < Widgets.Count; i++)
                    {
                        Widget widget = Widgets[i];
                        // Each widget overwrites the same field-level properties, so the last
                        // widget's values are what get saved.
                        radioButtonField.BorderWidth = widget.BorderWidth;
                        radioButtonField.BorderColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.BorderColor.Red, widget.BorderColor.Green, widget.BorderColor.Blue);
                        // A transparent background keeps the field's existing back brush.
                        if (widget.BackgroundColor.Alpha != 0)
                        {
                            radioButtonField.BackBrush = new Syncfusion.Pdf.Graphics.PdfSolidBrush(new Syncfusion.Pdf.Graphics.PdfColor(widget.BackgroundColor.Red, widget.BackgroundColor.Green, widget.BackgroundColor.Blue));
                        }
                        radioButtonField.ForeColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.ForegroundColor.Red, widget.ForegroundColor.Green, widget.ForegroundColor.Blue);
                    }
                }
            }
        }
    }
}
