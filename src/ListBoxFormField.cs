/*
 * Adapts a loaded PDF list box field, which can hold several selected items. The constructor
 * builds widgets the same way as the combo box, records MultiSelect, copies each option's text and
 * fills the starting selection. SelectedItems is an ObservableCollection, and two kinds of change
 * raise a property-changed notification: replacing the collection and editing it in place. A
 * snapshot in oldSelectedItems supplies the old value for each notification. UpdateImportedValue
 * and Reset replace the whole collection through the setter. Save writes the selection array,
 * visibility and widget appearance to the loaded field.
 */
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the list box form field.
    /// </summary>
    public class ListBoxFormField : FormField
    {
        /// <summary>
        /// Backing collection; its CollectionChanged is subscribed so in-place Add and Remove also
        /// notify.
        /// </summary>
        ObservableCollection<string> selectedItems;
        /// <summary>
        /// Copy of the selection as it stood before the latest change, sent as the old value and
        /// refreshed after each in-place edit.
        /// </summary>
        ObservableCollection<string>? oldSelectedItems;
        bool isInEditMode=false;

        /// <summary>
        /// Gets the items present in the list box field.
        /// </summary>
        /// <value>A collection of items present in the list box form field.</value>
        public List<string> Items { get; }
        internal bool IsInEditMode { set => isInEditMode=value; }
        /// <summary>
        /// Gets a collection of items selected in the list box form field.
        /// </summary>
        /// <value>A collection of selected items in the list box form field.</value>
        public ObservableCollection<string> SelectedItems 
        {
            get
            {
                return selectedItems;
            }
            set
            {
                // Reference comparison: assigning a different collection with identical contents
                // still counts as a change.
                if (selectedItems != value)
                {

                    if (!ReadOnly)
                    {
                        // The copy is taken before the swap so the notification reports the
                        // previous contents.
                        oldSelectedItems = new ObservableCollection<string>(selectedItems);
                        selectedItems = value;
                        // Subscribes the new collection so later in-place edits to it also raise
                        // notifications.
                        selectedItems.CollectionChanged += SelectedItems_CollectionChanged;

                        OnPropertyChanged(nameof(SelectedItems), oldSelectedItems, selectedItems);
                    }
                }
            }
        }
        

        internal bool IsMultiSelect { get; set; }

        internal ListBoxFormField(PdfLoadedListBoxField field, int pageNumber, System.Threading.CancellationToken token) : base(field, pageNumber)
        {
            Items = new List<string>();
            selectedItems = new ObservableCollection<string>();
            oldSelectedItems = new ObservableCollection<string>();
            // Subscribed before the selection is filled below, so those Adds run the handler and
            // leave oldSelectedItems equal to the starting selection, unless the field is
            // read-only.
            SelectedItems!.CollectionChanged += SelectedItems_CollectionChanged;
            // Set before the widget loop, so hidden state is applied even when loading is
            // cancelled.
            SetHidden(field.Visibility == PdfFormFieldVisibility.Hidden || !field.Visible);
            // With no item entries, the field's own bounds form the only widget, at the
            // constructor's page index.
            if (field.Items.Count == 0)
            {
                ///Checking only one list box field item situations
                RectF rectangle = new(field.Bounds.X, field.Bounds.Y, field.Bounds.Width, field.Bounds.Height);
                rectangle = (RectF)ConversionUtil.AdjustForRotation(field.Page.Size.Width, field.Page.Size.Height, field.Page.Rotation, rectangle);
                Widget widget = new(this, rectangle, pageNumber);
                widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color(field.BackColor.R, field.BackColor.G, field.BackColor.B, field.BackColor.A));
                widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G, field.ForeColor.B, field.ForeColor.A));
                widget.SetBorderWidth(field.BorderWidth);
                Widgets.Add(widget);
            }
            else
            {
                PdfLoadedListFieldItemCollection collection = field.Items;
                foreach (PdfLoadedListFieldItem item in collection)
                {
                    // Returning here leaves Items empty, IsMultiSelect false and no selection.
                    if (token.IsCancellationRequested)
                        return;
                    RectF newRectangle = new RectF(item.Bounds.X, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
                    newRectangle = (RectF)ConversionUtil.AdjustForRotation(item.Page.Size.Width, item.Page.Size.Height, item.Page.Rotation, newRectangle);
                    Widget widget = new(this, newRectangle, item.PageIndex);
                    widget.SetBackgroundColor(new Microsoft.Maui.Graphics.Color(field.BackColor.R, field.BackColor.G, field.BackColor.B, field.BackColor.A));
                    widget.SetBorderColor(new Microsoft.Maui.Graphics.Color(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                    widget.SetForegroundColor(new Microsoft.Maui.Graphics.Color(field.ForeColor.R, field.ForeColor.G, field.ForeColor.B, field.ForeColor.A));
                    // Border width comes from each item, colors from the field.
                    widget.SetBorderWidth(item.BorderWidth);
                    Widgets.Add(widget);
                }
            }
            IsMultiSelect = field.MultiSelect;
            for (int i = 0; i < field.Values.Count; i++)
                Items.Add(field.Values[i].Text);
            // Adds one text per entry in SelectedIndex, taking SelectedItem entries by the same
            // position; two selected indices add two texts.
            if (field.SelectedItem.Count > 0)
            {
                for (int i = 0; i < field.SelectedIndex.Length; i++)
                {
                    selectedItems.Add(field.SelectedItem[i].Text);
                }
            }
        }
        /// <summary>
        /// Runs on in-place edits. Clear raises a Reset action with neither OldItems nor NewItems
        /// set, so clearing the collection raises no notification here.
        /// </summary>
        private void SelectedItems_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (ReadOnly == false && (e.OldItems != null || e.NewItems != null))
            {
                OnPropertyChanged(nameof(SelectedItems), oldSelectedItems, SelectedItems);
                // Refreshed after notifying, so the next change reports the current state as its
                // old value.
                oldSelectedItems = new ObservableCollection<string>(SelectedItems);
            }
        }

        internal override void UpdateImportedValue()
        {
            base.UpdateImportedValue();
            if (LoadedField is PdfLoadedListBoxField listBoxField)
            {
                // Builds a fresh collection, so the setter's reference check always passes and a
                // notification fires even when the contents are unchanged, unless the field is
                // read-only.
                if (listBoxField.SelectedItem.Count > 0)
                {
                    ObservableCollection<string> selectedValue=new ObservableCollection<string>();
                    for (int i = 0; i < listBoxField.SelectedIndex.Length; i++)
                    {
                        selectedValue.Add(listBoxField.SelectedItem[i].Text);
                    }
                    SelectedItems = selectedValue;
                }
            }
        }
        /// <summary>
        /// The selection becomes just the first option, or an empty collection when there are no
        /// options.
        /// </summary>
        internal override void Reset()
        {
            base.Reset();
            ObservableCollection<string> selectedValue=new ObservableCollection<string>();
            if (Items.Count > 0)
                selectedValue.Add(Items[0]);
            SelectedItems=selectedValue;
            
        }

        internal override void Save()
        {
            base.Save();
            if (LoadedField is PdfLoadedListBoxField listBoxField)
            {
                // An empty selection is not written, so the loaded field keeps its previous
                // selection.
                if(SelectedItems.Count > 0)
                listBoxField.SelectedValue = SelectedItems.ToArray();
                listBoxField.Visibility = IsHidden ? PdfFormFieldVisibility.Hidden : PdfFormFieldVisibility.Visible;
                // Each widget overwrites the same field-level properties, so the last widget's
                // border, colors and width win; a transparent background leaves BackColor as it
                // was.
                foreach (Widget widget in Widgets)
                {
                    listBoxField.BorderWidth = widget.BorderWidth;
                    if (widget.BackgroundColor.Alpha != 0)
                    {
                        listBoxField.BackColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.BackgroundColor.Red, widget.BackgroundColor.Green, widget.BackgroundColor.Blue);
                    }
                    listBoxField.ForeColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.ForegroundColor.Red, widget.ForegroundColor.Green, widget.ForegroundColor.Blue);
                    listBoxField.BorderColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.BorderColor.Red, widget.BorderColor.Green, widget.BorderColor.Blue);
                }                
            }
        }
    }
}
