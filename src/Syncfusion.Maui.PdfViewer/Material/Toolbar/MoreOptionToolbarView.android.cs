/*
 * Builds the horizontal mobile more-options toolbar with two entries, Outline and Print, and
 * carries out the chosen action when one is tapped. The constructor creates the item collection,
 * then AddItems builds one icon view per entry, registers it in both the scrollable toolbar and
 * Items, and hooks the tap, touch and long-press events. A tap closes the more-options layout
 * before toggling the outline view or printing, and touch events highlight the pressed icon.
 * ChangeVisibility shows or hides the scrollable toolbar and the more-options layout together.
 */
using Syncfusion.Maui.Toolbar;
using static Microsoft.Maui.Controls.Button;
using Location = Microsoft.Maui.Graphics.Point;

namespace Syncfusion.Maui.PdfViewer
{
    internal class MoreOptionToolbarView : Toolbar
    {
        /// <summary>
        /// Instance for the PDF viewer
        /// </summary>
        private SfPdfViewer? pdfViewer;

        /// <summary>
        /// View for Icon
        /// </summary>
        private View? iconView;

        /// <summary>
        /// text for Outline 
        /// </summary>
        private string outlineText = SfPdfViewerResources.GetLocalizedString("Outline") ?? "Outline";

        /// <summary>
        /// text for Print text
        /// </summary>
        private string printText = SfPdfViewerResources.GetLocalizedString("Print") ?? "Print";


        /// <summary>
        /// Initializes the more option toolbar view.
        /// </summary>
        /// <param name="pdfViewer">The <see cref="SfPdfViewer"/> .</param>
        public MoreOptionToolbarView(SfPdfViewer pdfViewer)
        {
            // Kept for the handlers, which read its flow direction, pressed color and option
            // layouts.
            this.pdfViewer = pdfViewer;
            this.Name = "MoreOptionToolbar";
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Orientation = ToolbarOrientation.Horizontal;
            }

            // Maps each item key, which Toolbar_Tapped later matches, to its icon glyph and
            // localized label.
            var items = new Dictionary<string, (string, string)>();
            // Items must exist before AddItems, which appends each entry to it.
            this.Items = new ToolbarItemCollection(this);
            items.Add("Outline", (ToolbarMaterialFontName.Bookmark, outlineText));
            items.Add("Print", (ToolbarMaterialFontName.Print, printText));
            this.AddItems(items);
            if (this.ScrollableToolbar != null) this.ScrollableToolbar.Background = Microsoft.Maui.Graphics.Colors.Transparent;
        }

        /// <summary>
        /// Adding items for toolbar
        /// </summary>
        /// <param name="items">List of strings which have items to be added.</param>
        internal void AddItems(Dictionary<string, (string Icon, string Text)> items)
        {
            foreach (KeyValuePair<string, (string Icon, string Text)> item in items)
            {
                // One view per entry, shared by the SfToolbarItem and the ToolbarItem created
                // below.
                ToolbarButtonIcon iconView = new ToolbarButtonIcon(item.Value.Icon, item.Value.Text);

                if (this.pdfViewer != null && this.pdfViewer.FlowDirection == FlowDirection.RightToLeft)
                {
                    // In right-to-left layout the label gets a 16-unit left margin; otherwise only
                    // the whole icon's margin is reset to zero.
                    if (iconView.IconLabel != null) iconView.IconLabel.Margin = new Thickness(16, 0, 0, 0);
                }
                else
                {
                    iconView.Margin = new Thickness(0);                   
                }

                // The item Name is the dictionary key, so taps are told apart by name.
                ScrollableToolbar?.Items?.Add(new SfToolbarItem { View = iconView, Alignment = ToolbarItemAlignment.Center, Name = item.Key });
                ToolbarItem toolbarItem = new ToolbarItem(iconView, item.Key);
                Items?.AddExistingItem(toolbarItem);               
            }

            if (this.ScrollableToolbar != null)
            {
                // Handlers are attached at the end of AddItems, which the constructor calls once.
                this.ScrollableToolbar.Tapped += this.Toolbar_Tapped;
                this.ScrollableToolbar.ItemTouchInteraction += this.MoreOption_Touch;
                this.ScrollableToolbar.ItemLongPressed += this.MoreOption_LongPressed;               
            }
        }

        /// <summary>
        /// Itemtapped event for more option toolbar
        /// </summary>
        /// <param name="sender">toolbar</param>
        /// <param name="e">event args</param>
        private void Toolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
        {
            string? optionsName = e.NewToolbarItem?.Name;
            // Taps on items without a name are ignored.
            if (optionsName == null) { return; }
            if (e?.NewToolbarItem?.View != null)
            {
                SfPdfViewerExtensions.SetAccessibility(e.NewToolbarItem.View, optionsName);
            }
            // Outline clears annotation mode, hides the more-options layout and toggles the
            // outline view, so a second tap closes the outline again.
            if (optionsName.Equals("Outline"))
            {
                this.pdfViewer!.AnnotationMode = AnnotationMode.None;

                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;

                this.pdfViewer!.IsOutlineViewVisible = !this.pdfViewer!.IsOutlineViewVisible;
            }

            // Print also clears annotation mode and closes the menu before it starts printing.
            if (optionsName.Equals("Print"))
            {
                this.pdfViewer!.AnnotationMode = AnnotationMode.None;

                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;

                this.pdfViewer!.PrintDocument();
            }
           
        }

        /// <summary>
        /// Handles the long pressed event for the toolbar
        /// </summary>
        /// <param name="sender">toolbar</param>
        /// <param name="e">event args</param>
        private void MoreOption_LongPressed(object? sender, ToolbarItemLongPressedEventArgs e)
        {
        }

        /// <summary>
        /// Event when touch the toolbar.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>

        private void MoreOption_Touch(object? sender, ToolbarItemTouchInteractionEventArgs e)
        {
            // Clears the highlight of the view touched last, so this handler keeps at most one
            // icon highlighted at a time.
            if (this.iconView != null)
            {
                this.iconView.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
            }

            this.iconView = e?.ToolbarItem?.View != null ? e?.ToolbarItem?.View as View : null;
           
            // The pressed color shows only while the pointer action is Pressed; any other action
            // resets the current icon to transparent.
            if (this.iconView != null && e != null && e.PointerActions == ToolbarItemPointerActions.Pressed)
            {
                this.iconView.BackgroundColor = pdfViewer!.MobileToolbarIconIsPressedColor;
               
            }           
            else if (this.iconView != null)
            {
                this.iconView.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
            }
        }

        /// <summary>
        ///  Change the visibility of the more option toolbar
        /// </summary>
        internal override void ChangeVisibility(bool state)
        {
            if (this.ScrollableToolbar != null) this.ScrollableToolbar.IsVisible = state;
            if (this.pdfViewer?.ToolbarGridView != null)
            { 
                // Only hiding touches the grid, removing the scrollable toolbar from it; a true
                // state leaves the grid's children unchanged.
                if (!state)
                {
                    this.pdfViewer.ToolbarGridView.Children.Remove(ScrollableToolbar!);
                }
            } 

            if (this.pdfViewer?.MoreOptionToolbarLayoutViewMobile != null)
                this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = state;
        }
    }
}
