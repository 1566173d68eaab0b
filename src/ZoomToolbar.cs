/*
 * Supplies a vertical toolbar with two zoom choices, fit to width and fit to page, and applies the
 * tapped choice to the owning PDF viewer. The constructor builds a map from each name to a glyph
 * and localized text, then hands it to AddItems. AddItems places each entry in the SfToolbar and
 * also, as a ToolbarItem wrapping the same view, in Items. The constructor then subscribes the tap
 * and touch handlers. The touch handler tracks one highlighted view in iconView, and the tap
 * handler closes the viewer's mobile menus and sets its ZoomMode.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Toolbar;
using System;
using System.Collections.Generic;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This class is used to render zoom toolbar 
    /// </summary>
    internal class ZoomToolbar : Toolbar
    {
        #region Fields
        /// <summary>
        /// While this is null, the tap handler returns early and the touch handler skips the
        /// pressed color.
        /// </summary>
        private SfPdfViewer? pdfViewer;
        /// <summary>
        /// The view currently highlighted; each touch clears it before replacing it, so at most one
        /// item keeps the selection color.
        /// </summary>
        private Microsoft.Maui.Controls.View? iconView;
        private ToolbarItem? selectedToolbarItem;
        private ToolbarItem? pdfViewerToolbarItem;
        #endregion

        #region Constructor
        /// <summary>
        /// This constructor is used to instance the class for <see cref="ZoomToolbar"/>.
        /// </summary>
        /// <param name="sfPdfViewer">The SfPdfViewer in which the ZoomToolbar is to be shown.</param>
        internal ZoomToolbar(SfPdfViewer sfPdfViewer)
        {
            this.pdfViewer = sfPdfViewer;
            this.Name = "ZoomToolbars";
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Orientation = ToolbarOrientation.Vertical;           
            }
            // The key is the item name the tap handler matches on; the tuple holds the icon glyph
            // and the localized label.
            Dictionary<string, (string, string)> items = new Dictionary<string, (string, string)>();
            string? fitToWidth = SfPdfViewerResources.GetLocalizedString("FitToWidth");
            string? fitToPage = SfPdfViewerResources.GetLocalizedString("FitToPage");
            // Both items are added only when both localized strings resolve; if either is null the
            // map stays empty and the toolbar gets no items.
            if (fitToWidth != null && fitToPage != null)
            {
                items.Add("FitToWidth", (ToolbarMaterialFontName.FitToWidth, fitToWidth));
                items.Add("FitToPage", (ToolbarMaterialFontName.FitToPage, fitToPage));
            }
            this.AddItems(items);
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Background = Colors.Transparent;
                this.ScrollableToolbar.Tapped += ScrollableToolbar_Tapped;
                this.ScrollableToolbar.ItemTouchInteraction += ScrollableToolbar_Touch;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// This event is used for TouchListener in the toolbar items
        /// </summary>
        /// <param name="sender">selected toolbar</param>
        /// <param name="e">motion event argument values</param>
        private void ScrollableToolbar_Touch(object? sender, ToolbarItemTouchInteractionEventArgs e)
        {
            if (this.iconView != null)
            {
                // Clears the previously tracked view first, so a new touch never leaves an older
                // item highlighted.
                this.iconView.BackgroundColor = Colors.Transparent;
            }
            this.iconView = e?.ToolbarItem?.View;
            // Only a press shows the selection color; any other pointer action, such as a release,
            // returns the touched view to transparent.
            if (this.iconView != null && e != null && e.PointerActions == ToolbarItemPointerActions.PointerPressed && pdfViewer != null)
            {
                this.iconView.BackgroundColor = pdfViewer.ZoomModeSelectionColor;
            }
            else if (this.iconView != null)
            {
                this.iconView.BackgroundColor = Colors.Transparent;
            }
        }
        /// <summary>
        /// This method is used to add the toolbar items for ZoomToolbar
        /// </summary>
        /// <param name="items">Dictionary item for toolbar</param>
        internal void AddItems(Dictionary<string, (string, string)> items)
        {
            foreach (KeyValuePair<string, (string, string)> kvp in items)
            {
                // Item1 is the glyph and Item2 the label; the SfToolbarItem and the ToolbarItem
                // below share this same view object.
                ToolbarButtonIcon toolbarButtonIconView = new ToolbarButtonIcon(kvp.Value.Item1, kvp.Value.Item2, true);
                toolbarButtonIconView.Margin = new Thickness(0);
                this.ScrollableToolbar?.Items?.Add(new SfToolbarItem()
                {
                    View = toolbarButtonIconView,
                    Alignment = ToolbarItemAlignment.Start,
                    Name = kvp.Key,
                });
                this.pdfViewerToolbarItem = new ToolbarItem(toolbarButtonIconView,kvp.Key);              
                // Fit to page is marked as the starting selection; iconView gets the view only if
                // it is a Border, and null otherwise.
                if (kvp.Key == "FitToPage")
                {
                    this.selectedToolbarItem = this.pdfViewerToolbarItem;
                    this.iconView = this.pdfViewerToolbarItem.View as Border;
                }
                // AddExistingItem gives each item the next index, 0 for the first and 1 for the
                // second; nothing is recorded while Items is null.
                this.Items?.AddExistingItem(this.pdfViewerToolbarItem);
            }
        }

        /// <summary>
        /// This event is used for TappedListener in the toolbar items
        /// </summary>
        /// <param name="sender">selected toolbar</param>
        /// <param name="e">selected ToolbarItem</param>
        private void ScrollableToolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
        {
            string? name = e.NewToolbarItem?.Name;
            // A tap on an unnamed item, or one made before the viewer is set, changes nothing.
            if (name == null || pdfViewer == null)
            {
                return;
            }
            if (e?.NewToolbarItem?.View != null)
            {                             
                e.NewToolbarItem.View.SetAccessibility(name, "");
            }
            // For example, tapping the item named FitToPage hides the more-options, page settings
            // and zoom mode mobile views and the outline, then sets ZoomMode to FitToPage.
            if (name.Equals("FitToPage"))
            {
                //switched to fitToPage
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null) pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                if (pdfViewer.PageSettingsLayoutViewMobile != null) pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (pdfViewer.ZoomModeViewMobile != null) pdfViewer.ZoomModeViewMobile.IsVisible = false;
                pdfViewer.IsOutlineViewVisible = false;
                pdfViewer.ZoomMode = ZoomMode.FitToPage;
                if (pdfViewer.TopToolbarMobile != null && pdfViewer.TopToolbarMobile.ZoomView?.View != null)
                {
                    pdfViewer.TopToolbarMobile.ZoomView.View.IsVisible = false;
                }
                if (e != null && e.NewToolbarItem != null && e.NewToolbarItem.View != null)
                {                    
                    // The pressed color is set and then replaced at once, so the view ends with a
                    // transparent background.
                    e.NewToolbarItem.View.BackgroundColor = pdfViewer.MobileToolbarIconIsPressedColor;
                    e.NewToolbarItem.View.BackgroundColor = Colors.Transparent;
                }

            }
            // Takes the same steps as the branch above, with FitToWidth; the two names differ, so
            // at most one branch runs per tap.
            if (name.Equals("FitToWidth"))
            {
                //switched to fitToWidth
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null) pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                if (pdfViewer.PageSettingsLayoutViewMobile != null) pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (pdfViewer.ZoomModeViewMobile != null) pdfViewer.ZoomModeViewMobile.IsVisible = false;
                pdfViewer.IsOutlineViewVisible = false;
                pdfViewer.ZoomMode = ZoomMode.FitToWidth;
                if (pdfViewer.TopToolbarMobile != null && pdfViewer.TopToolbarMobile.ZoomView?.View != null)
                {
                    pdfViewer.TopToolbarMobile.ZoomView.View.IsVisible = false;
                }
                if (e != null && e.NewToolbarItem != null && e.NewToolbarItem.View != null)
                {
                    e.NewToolbarItem.View.BackgroundColor = pdfViewer.MobileToolbarIconIsPressedColor;
                    e.NewToolbarItem.View.BackgroundColor = Colors.Transparent;
                }
            }         
        }
        /// <summary>
        /// Left empty, so setting IsVisible only stores the flag and does not show or hide this
        /// toolbar.
        /// </summary>
        internal override void ChangeVisibility(bool isVisible)
        {
        }
        #endregion
    }
}
