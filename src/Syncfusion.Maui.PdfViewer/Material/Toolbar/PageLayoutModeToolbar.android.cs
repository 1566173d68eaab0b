/*
 * Builds the horizontal mobile toolbar that switches the viewer between continuous scrolling and
 * page-by-page layout. AddItems creates an icon view per mode, adds it to the scrollable toolbar
 * and to Items, and pre-highlights the entry that matches the viewer's current PageLayoutMode.
 * Taps close the other mobile option views and the outline, set the chosen layout mode and paint
 * the tapped icon. Touch events move a pressed highlight between icons through the shared iconView
 * field. ChangeVisibility is overridden with no action.
 */
using Syncfusion.Maui.Toolbar;
using static Microsoft.Maui.Controls.Button;
using ContentView = Microsoft.Maui.Controls.ContentView;
using Location = Microsoft.Maui.Graphics.Point;

namespace Syncfusion.Maui.PdfViewer
{
    internal class PageLayoutModeToolbar : Toolbar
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
        /// text for continuous page
        /// </summary>
        private string continuousPageText = SfPdfViewerResources.GetLocalizedString("ContinuousPage") ?? "Continuous page";

        /// <summary>
        /// text for PageByPage text
        /// </summary>
        private string pageByPageText = SfPdfViewerResources.GetLocalizedString("PageByPage") ?? "Page by page";

        /// <summary>
        /// Instance for viewer ToolbarItem
        /// </summary>
        private ToolbarItem? selectedToolbarItem;

        /// <summary>
        /// Instance for main viewer ToolbarItem
        /// </summary>
        private ToolbarItem? pdfViewerToolbarItem;

        /// <summary>
        /// Initializes the page settings toolbar view.
        /// </summary>
        /// <param name="pdfViewer">The <see cref="SfPdfViewer"/> .</param>
        internal PageLayoutModeToolbar(SfPdfViewer pdfViewer)
        {
            this.pdfViewer = pdfViewer;
            this.Name = "PageSettingsToolbar";
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Orientation = ToolbarOrientation.Horizontal;
            }
            // Keys are matched against PageLayoutMode in AddItems and against tap names in
            // ScrollableToolbar_Tapped.
            Dictionary<string, (string, string)> items = new Dictionary<string, (string, string)>();
            items.Add("ContinuousPage", (ToolbarMaterialFontName.ContinuousPage, continuousPageText));
            items.Add("PageByPage", (ToolbarMaterialFontName.SinglePage, pageByPageText));
            this.AddItems(items);
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Background = Microsoft.Maui.Graphics.Colors.Transparent;
                // Handlers are attached in the constructor, after AddItems has filled the toolbar.
                this.ScrollableToolbar.Tapped += this.ScrollableToolbar_Tapped;
                this.ScrollableToolbar.ItemTouchInteraction += this.ScrollableToolbar_Touch;
            }
        }

        /// <summary>
        /// Event for touch the toolbar icon.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void ScrollableToolbar_Touch(object? sender, ToolbarItemTouchInteractionEventArgs e)
        {
            // Starts by clearing whichever icon was highlighted last, including the one
            // pre-selected in AddItems, so the first touch removes that initial highlight.
            if (this.iconView != null)
            {
                this.iconView.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
            }

            this.iconView = e?.ToolbarItem?.View != null ? e?.ToolbarItem?.View as View : null;
            // Pressed needs a viewer and uses PageLayoutModeSelectionColor; any other pointer
            // action, or a null viewer, leaves the touched icon transparent.
            if (this.iconView != null && e != null && e.PointerActions == ToolbarItemPointerActions.Pressed && pdfViewer != null)
            {
                this.iconView.BackgroundColor = pdfViewer!.PageLayoutModeSelectionColor;
            }
            else if (this.iconView != null)
            {
                this.iconView.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
            }
        }

        /// <summary>
        /// Adding items for toolbar
        /// </summary>
        /// <param name="items">List of strings which have items to be added.</param>
        internal void AddItems(Dictionary<string, (string Icon, string Text)> items)
        {
            foreach (KeyValuePair<string, (string Icon, string Text)> item in items)
            {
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
                                
                ScrollableToolbar?.Items?.Add(new SfToolbarItem { View = iconView, Alignment = ToolbarItemAlignment.Center, Name = item.Key });
                // The field is overwritten on each pass, so after the loop it holds the last
                // entry.
                this.pdfViewerToolbarItem = new ToolbarItem(iconView, item.Key);

                // Pre-selects the entry for the current mode: Continuous matches ContinuousPage
                // and Single matches PageByPage; any other mode highlights neither.
                if (this.pdfViewer != null && ((this.pdfViewer.PageLayoutMode == PageLayoutMode.Continuous && item.Key == "ContinuousPage") ||
                    (this.pdfViewer.PageLayoutMode == PageLayoutMode.Single && item.Key == "PageByPage")))
                {
                    this.selectedToolbarItem = this.pdfViewerToolbarItem;
                    // Stored in iconView only when the view is a Border, so that the next touch
                    // can clear this highlight.
                    this.iconView = this.pdfViewerToolbarItem.View is Border ? this.pdfViewerToolbarItem.View as Border : null;
                    if (this.iconView != null && this.pdfViewer != null)
                    {
                        this.iconView.BackgroundColor = pdfViewer.MobileToolbarIconIsPressedColor;
                    }
                }
                
                Items?.AddExistingItem(this.pdfViewerToolbarItem);                
            }
        }

        /// <summary>
        /// Scrollable toolbar tapped event for editor toolbar
        /// </summary>
        /// <param name="sender">toolbar</param>
        /// <param name="e">event args</param>
        private void ScrollableToolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
        {
            string? Name = e.NewToolbarItem?.Name;
            // Returns early when there is no item name or no viewer.
            if (Name == null || this.pdfViewer == null) { return; }
            if (e?.NewToolbarItem?.View != null)
            {
                SfPdfViewerExtensions.SetAccessibility(e.NewToolbarItem.View, Name);
            }
            // ContinuousPage hides the more-options, page settings and zoom mode views and closes
            // the outline before switching the mode.
            if (Name.Equals("ContinuousPage"))
            {
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;

                if (this.pdfViewer.PageSettingsLayoutViewMobile != null)
                    this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;

                if (this.pdfViewer.ZoomModeViewMobile != null)
                    this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                this.pdfViewer!.IsOutlineViewVisible = false;
                pdfViewer.PageLayoutMode = PageLayoutMode.Continuous;

                // The tapped icon is painted with MobileToolbarIconIsPressedColor rather than the
                // touch color; this method leaves the other icon's background as it is.
                if (e?.NewToolbarItem?.View != null)
                {
                    e!.NewToolbarItem!.View!.BackgroundColor = pdfViewer!.MobileToolbarIconIsPressedColor;
                }
            }

            // PageByPage runs the same steps but sets Single layout.
            if (Name.Equals("PageByPage"))
            {
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;

                if (this.pdfViewer.PageSettingsLayoutViewMobile != null)
                    this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;

                if (this.pdfViewer.ZoomModeViewMobile != null)
                    this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                this.pdfViewer.IsOutlineViewVisible = false;
                pdfViewer.PageLayoutMode = PageLayoutMode.Single;

                if (e?.NewToolbarItem?.View != null)
                {
                    e!.NewToolbarItem!.View!.BackgroundColor = pdfViewer!.MobileToolbarIconIsPressedColor;
                }
            }
        }

        /// <summary>
        ///  Change the visibility of the page layout mode toolbar
        /// </summary>
        internal override void ChangeVisibility(bool state)
        {
        }
    }
}
