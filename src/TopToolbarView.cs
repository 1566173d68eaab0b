/*
 * Builds and drives the mobile top toolbar of the PDF viewer. Its icons are Undo and Redo at the
 * start, and ZoomMode, PageSettings, Search and MoreItem at the end. The constructor fills the
 * scrollable toolbar through AddItems, wires the tap, touch and long-press handlers, and then
 * disables every icon until EnableTopToolbarIcons runs. TopToolbar_Tapped builds each popup on the
 * viewer the first time it is needed, toggles it on later taps, and hides the other popups so only
 * one stays open. Icon_PropertyChanged keeps those popups anchored under their icons as the icons
 * move. DisposeItem detaches handlers, items and references so the view can be released.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Toolbar;
using Syncfusion.Maui.Core;
using System.Linq;
using System.ComponentModel;
using Microsoft.Maui.Devices;
using System;
using Rect = Microsoft.Maui.Graphics.Rect;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Provides a custom toolbar view for the top toolbar in the PDF Viewer
    /// </summary>
    internal class TopToolbarView : Toolbar
    {
        /// <summary>
        /// Gets or sets the toolbar item for undo action
        /// </summary>
        internal SfToolbarItem UndoView { get; set; }

        /// <summary>
        /// Gets or sets the toolbar item for redo action
        /// </summary>
        internal SfToolbarItem RedoView { get; set; }

        /// <summary>
        /// Set the toolbar item for select action
        /// </summary>
        internal SfToolbarItem SelectView { set { selectView = value; } }

        /// <summary>
        /// Set the toolbar item for eraser action
        /// </summary>
        internal SfToolbarItem EraserView { set { eraserView = value; } }
        
        /// <summary>
        /// Gets or sets the toolbar item for zoom action
        /// </summary>
        internal ToolbarItem ZoomView { get; set; }

        /// <summary>
        /// The pdfviewer instance
        /// </summary>
        private SfPdfViewer pdfViewer;

        /// <summary>
        /// Gets the match case menu opened from the search of this toolbar.
        /// </summary>
        internal MoreOptionToolbarLayout? moreMatchCaseToolbarView => this.pdfViewer?.MatchCaseToolbarLayoutMobile;

        /// <summary>
        /// The current icon tapped
        /// </summary>
        private Microsoft.Maui.Controls.View iconView;
        
        /// <summary>
        /// The select view
        /// </summary>
        private SfToolbarItem selectView;

        /// <summary>
        /// The eraser view
        /// </summary>
        private SfToolbarItem eraserView;

        /// <summary>
        /// Initializes a new instance of the <see cref="TopToolbarView"/> class.
        /// </summary>
        /// <param name="pdfViewer">The pdf viewer instance.</param>
        internal TopToolbarView(SfPdfViewer pdfViewer)
        {
            // The viewer reference is stored first because AddItems and the later handlers read
            // its colours and popup properties.
            this.pdfViewer = pdfViewer;
            this.Name = "TopToolbar";
            // The collection is created with this toolbar as its owner, and AddItems fills it with
            // a ToolbarItem wrapper for each icon next to the SfToolbarItem it adds to the
            // scrollable toolbar.
            this.Items = new ToolbarItemCollection(this);

            if (Items != null)
            {
                // Keys are item names that the tap handler and tooltip logic match on. Values are
                // the icon glyphs passed to ToolbarButtonIcon.
                Dictionary<string, string> toolbarLeftItems = new Dictionary<string, string>()
                {
                    { "Undo", ToolbarMaterialFontName.Undo },
                    { "Redo", ToolbarMaterialFontName.Redo },
                };
                // The true flag gives these items Start alignment and stores Undo and Redo in
                // UndoView and RedoView.
                this.AddItems(toolbarLeftItems, true);

                // The entries are added in dictionary order with End alignment, so they appear in
                // this order at the far side of the toolbar.
                Dictionary<string, string> toolbarRightItems = new Dictionary<string, string>()
                {
                    { "ZoomMode", ToolbarMaterialFontName.ZoomMode},
                    { "PageSettings", ToolbarMaterialFontName.PageSettings },
                    { "Search",  ToolbarMaterialFontName.Search },
                    { "MoreItem", ToolbarMaterialFontName.MoreOption },
                };

                // The false flag gives these entries End alignment, and a ZoomMode entry is also
                // kept in ZoomView.
                this.AddItems(toolbarRightItems, false);

                // Without a scrollable toolbar AddItems adds nothing, and no tap, touch or
                // long-press handler is attached.
                if (ScrollableToolbar != null)
                {
                    // The background comes from the viewer's mobile toolbar colour, so it follows
                    // the viewer's theme setting.
                    ScrollableToolbar.Background = pdfViewer.MobileToolbarBackgroundColor;
                    // These three subscriptions are removed again in DisposeItem, which must run
                    // so the toolbar no longer reaches back into the viewer.
                    ScrollableToolbar.Tapped += TopToolbar_Tapped;
                    ScrollableToolbar.ItemTouchInteraction += TopToolbar_Touch;
                    ScrollableToolbar.ItemLongPressed += TopToolbar_LongPressed;
                }
            }

            // Runs after all items exist, so every icon starts disabled until
            // EnableTopToolbarIcons turns them back on.
            this.DisableTopToolbarIcons();
        }

        /// <summary>
        /// Disposes the top toolbar view.
        /// </summary>
        internal void DisposeItem()
        {
            // Handlers are detached before anything is cleared, so no tap, touch or long press
            // runs against a toolbar whose items or viewer are already gone.
            if (ScrollableToolbar != null)
            {
                ScrollableToolbar.Tapped -= TopToolbar_Tapped;
                ScrollableToolbar.ItemTouchInteraction -= TopToolbar_Touch;
                ScrollableToolbar.ItemLongPressed -= TopToolbar_LongPressed;
            }

            // Clear items before disposing the top toolbar
            if (ScrollableToolbar?.Items != null)
            {
                // Each SfToolbarItem lets go of its icon view before the collection is cleared, so
                // the icons are no longer held by the items.
                for (int i = 0; i < ScrollableToolbar.Items.Count; i++)
                {
                    if (ScrollableToolbar.Items[i] is SfToolbarItem item && item.View != null)
                    {
                        item.View = null;
                    }
                }
            }

            // After the items, the scrollable toolbar is disposed, its children and content are
            // cleared, and its platform handler is disconnected.
            ScrollableToolbar?.Items?.Clear();
            ScrollableToolbar?.Dispose();
            ScrollableToolbar?.Children.Clear();
            ScrollableToolbar?.Clear();
            ScrollableToolbar?.Handler?.DisconnectHandler();

            // Setting the handler to null after disconnecting it leaves no platform view attached
            // to the scrollable toolbar.
            if (ScrollableToolbar != null)
                ScrollableToolbar.Handler = null;

            // Later null-conditional calls such as DisableTopToolbarIcons or ShowTooltip find no
            // toolbar and do nothing.
            ScrollableToolbar = null;

            // Clear items before disposing the top toolbar
            if (FixedToolbar?.Items != null)
            {
                // The fixed toolbar gets the same treatment as the scrollable one: each item's
                // view is released, then the items and content are cleared.
                for (int i = 0; i < FixedToolbar.Items.Count; i++)
                {
                    if (FixedToolbar.Items[i] is SfToolbarItem item && item.View != null)
                    {
                        item.View = null;
                    }
                }
            }

            FixedToolbar?.Items?.Clear();
            FixedToolbar?.Clear();

            // Only the fixed toolbar reference is dropped here; no handler disconnect is done for
            // it.
            FixedToolbar = null;

            // Clear items before disposing the top toolbar
            if (OverlayToolbar?.Items != null)
            {
                // The overlay toolbar is emptied the same way before its reference is dropped.
                for (int i = 0; i < OverlayToolbar.Items.Count; i++)
                {
                    if (OverlayToolbar.Items[i] is SfToolbarItem item && item.View != null)
                    {
                        item.View = null;
                    }
                }
            }

            OverlayToolbar?.Items?.Clear();
            OverlayToolbar?.Clear();

            OverlayToolbar = null;

            // Every cached view reference is cleared so this object no longer keeps the icon views
            // or the tapped icon alive.
            this.FixedToolbarView = null;
            this.iconView = null;
            this.UndoView = null;
            this.RedoView = null;
            this.selectView = null;
            this.eraserView = null;
            this.ZoomView = null;

            // Walks the toolbarItems list of the collection, and the Clear call below empties
            // whatever is still in it.
            for (int i = 0; i < Items?.toolbarItems?.Count; i++)
            {
                ToolbarItem item = Items.toolbarItems[i];
                this.Items?.toolbarItems.Remove(item);
            }

            this.Items?.toolbarItems.Clear();
            this.Items = null;
            this.Name = null;
            // With the viewer reference gone, the pdfViewer null checks in the event handlers make
            // them do nothing.
            this.pdfViewer = null;
        }

        /// <summary>
        /// Adds the items.
        /// </summary>
        /// <param name="items">Items to be added.</param>
        /// <param name="isLeftToolbar">Indicates whether it is a left toolbar item.</param>
        internal void AddItems(Dictionary<string, string> items, bool isLeftToolbar)
        {
            // For each name and glyph pair, builds an icon view, listens to its property changes,
            // and adds it both to the scrollable toolbar and to Items.
            foreach (KeyValuePair<string, string> itemKeyValue in items)
            {
                Microsoft.Maui.Controls.View iconView;

                // A value of "Separator" gives a hidden separator line with a fixed grey colour
                // and 20.5 vertical margins, and no button.
                if (itemKeyValue.Value.Equals("Separator"))
                {
                    iconView = new SeparatorView(true)
                    {
                        Background = Microsoft.Maui.Graphics.Color.FromArgb("#CAC4D0"),
                        Margin = new Microsoft.Maui.Thickness(4, 20.5, 4, 20.5),
                        IsVisible = false
                    };
                }
                else if (itemKeyValue.Key.Equals("ZoomMode"))
                {
                    // ZoomMode gets a second glyph as the second argument and starts hidden,
                    // unlike the other buttons, which use 4 by 12 margins.
                    iconView = new ToolbarButtonIcon(itemKeyValue.Value, "\uE701") { IsVisible = false };
                }
                else
                {
                    // Other entries get a button with no explicit colour and 4 horizontal and 12
                    // vertical margins.
                    iconView = new ToolbarButtonIcon(itemKeyValue.Value, (Microsoft.Maui.Graphics.Color)null, null)
                    {
                        Margin = new Microsoft.Maui.Thickness(4, 12, 4, 12)
                    };
                }


                (iconView as BindableObject).PropertyChanged += Icon_PropertyChanged;

                // When there is no scrollable toolbar, neither collection receives the item and
                // the icon view stays unattached.
                if (this.ScrollableToolbar != null)
                {
                    if (isLeftToolbar)
                    {
                        // Start alignment keeps left entries together at the leading edge,
                        // whatever the order of the End-aligned entries.
                        this.ScrollableToolbar.Items?.Add(new SfToolbarItem { View = iconView, Name = itemKeyValue.Key, Alignment = ToolbarItemAlignment.Start });

                        if (itemKeyValue.Key.Equals("Undo"))
                        {
                            iconView.IsVisible = false;
                            // The item just added is the last one in the collection, so Count
                            // minus 1 selects it. For example, after Undo is added to an empty
                            // toolbar, Count is 1 and index 0 is Undo.
                            this.UndoView = this.ScrollableToolbar?.Items != null ? this.ScrollableToolbar.Items[this.ScrollableToolbar.Items.Count - 1] as SfToolbarItem : null;
                        }

                        // Redo is found the same way as Undo and also starts hidden.
                        if (itemKeyValue.Key.Equals("Redo"))
                        {
                            iconView.IsVisible = false;
                            this.RedoView = this.ScrollableToolbar?.Items != null ? this.ScrollableToolbar.Items[this.ScrollableToolbar.Items.Count - 1] as SfToolbarItem : null;
                        }
                    }
                    else
                    {
                        // Right entries share End alignment, so their order is the dictionary
                        // order at the far edge.
                        this.ScrollableToolbar?.Items?.Add(new SfToolbarItem { View = iconView, Name = itemKeyValue.Key, Alignment = ToolbarItemAlignment.End });

                        // Entries named Select or Eraser are added but start hidden, and no
                        // reference to them is stored here.
                        if (itemKeyValue.Key.Equals("Select"))
                        {
                            iconView.IsVisible = false;
                        }

                        if (itemKeyValue.Key.Equals("Eraser"))
                        {
                            iconView.IsVisible = false;
                        }
                    }

                    // The same icon view is wrapped a second time in a ToolbarItem so that Items
                    // can reach it by name, and the ZoomMode wrapper is kept in ZoomView.
                    var topmode = new ToolbarItem(iconView, itemKeyValue.Key);
                    if (itemKeyValue.Key.Equals("ZoomMode"))
                        this.ZoomView = topmode;
                    this.Items?.AddExistingItem(topmode);
                }
            };
        }

        /// <summary>
        /// Handles the property changed event of the icons.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Property changed event args.</param>
        private void Icon_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The MoreItem popup is repositioned only when its layout exists and the more-option
            // toolbar has items to show.
            if (this.pdfViewer != null && this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null &&
                this.pdfViewer?.MoreOptionToolbarViewMobile?.ScrollableToolbar?.Items != null)
            {
                // Items are looked up by name, so this code depends on the keys used in the
                // constructor.
                var moreOptionIconView = this.ScrollableToolbar?.Items?
                    .OfType<SfToolbarItem>()
                    .FirstOrDefault(i => i.Name == "MoreItem")?.View;

                if (moreOptionIconView != null)
                {
                    // Skips icons that have no measured width yet or still sit at x 0, so a popup
                    // is never anchored to an unlaid-out icon.
                    if (moreOptionIconView.X > 0 && moreOptionIconView.Width > 0)
                    {
                        // The left margin puts the popup's right edge under the icon centre. For
                        // example, an icon at X 200 that is 40 wide has its centre at 220, so the
                        // left margin is 220 minus MoreOptionToolbarWidth.
                        this.pdfViewer.MoreOptionToolbarLayoutViewMobile.Margin = new Microsoft.Maui.Thickness(moreOptionIconView.X + (moreOptionIconView.Width / 2) - ToolbarConstants.MoreOptionToolbarWidth, ToolbarConstants.MoreOptionToolbarTopMargin, 0, 0);
                    }
                }
            }

            if (this.pdfViewer != null && this.pdfViewer.PageSettingsLayoutViewMobile != null)
            {
                var pageSettingIconView = this.ScrollableToolbar?.Items?
                    .OfType<SfToolbarItem>()
                    .FirstOrDefault(i => i.Name == "PageSettings")?.View;

                if (pageSettingIconView != null)
                {
                    if (pageSettingIconView.X > 0 && pageSettingIconView.Width > 0)
                    {
                        // The page-settings popup is shifted a further 100 units left than the
                        // more-option popup, the same offset the tap handler uses when it first
                        // creates it.
                        this.pdfViewer.PageSettingsLayoutViewMobile.Margin = new Microsoft.Maui.Thickness(pageSettingIconView.X + (pageSettingIconView.Width / 2) - ToolbarConstants.MoreOptionToolbarWidth - 100, ToolbarConstants.MoreOptionToolbarTopMargin, 0, 0);
                    }
                }
            }

            if (this.pdfViewer != null && this.pdfViewer.ZoomModeViewMobile != null)
            {
                var zoomModeIconView = this.ScrollableToolbar?.Items?
                    .OfType<SfToolbarItem>()
                    .FirstOrDefault(i => i.Name == "ZoomMode")?.View;

                if (zoomModeIconView != null)
                {
                    if (zoomModeIconView.X > 0 && zoomModeIconView.Width > 0)
                    {
                        // The zoom-mode popup uses a 125 unit extra shift, matching the margin set
                        // when it is first created in TopToolbar_Tapped.
                        this.pdfViewer.ZoomModeViewMobile.Margin = new Thickness(zoomModeIconView.X + (zoomModeIconView.Width / 2) - ToolbarConstants.MoreOptionToolbarWidth - 125, ToolbarConstants.MoreOptionToolbarTopMargin, 0, 0);
                    }
                }
            }
        }
        
        /// <summary>
        /// Disables the top toolbar icons.
        /// </summary>
        public void DisableTopToolbarIcons()
        {
            // Disables each SfToolbarItem view in the scrollable toolbar. Items of other types or
            // without a view are skipped.
            if (this.ScrollableToolbar?.Items != null)
            {
                for (int i = 0; i < this.ScrollableToolbar.Items.Count; i++)
                {
                    SfToolbarItem item = this.ScrollableToolbar.Items[i] as SfToolbarItem;
                    if (item != null && item.View != null)
                    {
                        item.View.IsEnabled = false;
                    }
                } 
            }
        }

        /// <summary>
        /// Enables the top toolbar icons.
        /// </summary>
        public void EnableTopToolbarIcons()
        {
            // Reverses DisableTopToolbarIcons over the same set of items.
            if (this.ScrollableToolbar?.Items != null)
            {
                for (int i = 0; i < this.ScrollableToolbar.Items.Count; i++)
                {
                    SfToolbarItem item = this.ScrollableToolbar.Items[i] as SfToolbarItem;
                    if (item != null && item.View != null)
                    {
                        item.View.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the long pressed event of the toolbar.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">EventArgs containing information regarding LongPressed event.</param>
        private void TopToolbar_LongPressed(object sender, ToolbarItemLongPressedEventArgs e)
        {
            // Without a view there are no bounds to place a tooltip against, so the long press is
            // ignored.
            if (e.ToolbarItem?.View == null)
            {
                return;
            }
            // The item name doubles as the key for the tooltip text.
            this.ShowTooltip(e.ToolbarItem, e.ToolbarItem.Name);
        }

        /// <summary>
        /// To show the tooltip.
        /// </summary>
        /// <param name="toolbarItem">The toolbar item.</param> 
        /// <param name="itemName">Name of the item.</param>
        private void ShowTooltip(SfToolbarItem toolbarItem, string itemName)
        {
            Microsoft.Maui.Controls.View? details = null;

            if (toolbarItem.View != null)
            {
                details = toolbarItem.View;
            }

            // Two item names are mapped to different resource keys before lookup. Other names are
            // used as they are.
            if (itemName == "PageSettings")
            {
                itemName = "PageLayoutMode";
            }
            else if (itemName == "MoreItem")
            {
                itemName = "MoreItems";
            }

            // The bounds stay at 0,0 unless both the top toolbar grid and the icon view exist.
            double x = 0;
            double y = 0;

            if (this.pdfViewer != null && this.pdfViewer.TopToolbarGridViewMobile != null && details != null)
            {
                y = details.Y;
                x = details.X;
            }

            // If the localized lookup returns null or empty, the resource key itself is shown as
            // the tooltip text.
            string content = SfPdfViewerResources.GetLocalizedString(itemName);
            if (string.IsNullOrEmpty(content))
            {
                content = itemName;
            }

            // A horizontal toolbar shows the tooltip below the icon. Any other orientation shows
            // it to the left.
            bool isHorizontalOrientation = this.ScrollableToolbar?.Orientation == ToolbarOrientation.Horizontal;
            if (details != null && this.pdfViewer != null)
            {
                var boundsRect = new Rect() { X = x, Y = y, Width = details.Width, Height = details.Height };

                // In right-to-left layout the left offset is mirrored across the viewer width. For
                // example, with a viewer 400 wide and an icon at X 300 that is 40 wide, X becomes
                // 400 minus 340, which is 60.
                if (this.pdfViewer.FlowDirection == FlowDirection.RightToLeft)
                {
                    boundsRect.X = this.pdfViewer.Width - (boundsRect.X + boundsRect.Width);
                }

                TooltipPosition pos = isHorizontalOrientation ? TooltipPosition.Bottom : TooltipPosition.Left;
                this.pdfViewer.ShowToolTip(content, boundsRect, pos);
            }
        }

        /// <summary>
        /// Handles the PdfViewerTopToolbarTouchInteraction event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ItemTouchInteraction event</param>
        private void TopToolbar_Touch(object sender, ToolbarItemTouchInteractionEventArgs e)
        {
            // Clears the highlight on the previously touched icon before tracking the new one, so
            // only one icon looks pressed at a time.
            if (this.iconView != null)
            {
                // Views that have a Style keep their styled colours, and only unstyled views get
                // their background changed here.
                if (this.iconView?.Style == null)
                {
                    this.iconView.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
                }
            }

            // The touched icon is kept in a field so the next touch event can reset its
            // background.
            this.iconView = e?.ToolbarItem?.View;

            // The pressed colour is shown only on a press of an enabled icon. Every other pointer
            // action on it resets the background to transparent.
            if (this.iconView != null && e != null && e.PointerActions == ToolbarItemPointerActions.Pressed && this.iconView.IsEnabled)
            {
                if (this.iconView?.Style == null)
                {
                    this.iconView.BackgroundColor = this.pdfViewer?.MobileToolbarIconIsPressedColor;
                }
            }
            else if (this.iconView != null)
            {
                if (this.iconView?.Style == null)
                {
                    this.iconView.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Handles the PdfViewerTopToolbarTapped event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ItemTapped event</param>
        private void TopToolbar_Tapped(object sender, ToolbarTappedEventArgs e)
        {
            // Taps on items without a name are ignored, since every action below is chosen by
            // name.
            var itemName = e.NewToolbarItem?.Name;

            if (itemName == null || e.NewToolbarItem == null)
            {
                return;
            }

            if (e.NewToolbarItem.View != null)
            {
                // Accessibility is set from the tapped item's name on each tap.
                e.NewToolbarItem.View.SetAccessibility(itemName);
            }

            // MoreItem turns off annotation mode, builds or toggles the more-options popup, and
            // hides the search bar and the page-settings and zoom popups.
            if (this.pdfViewer != null && itemName.Equals("MoreItem"))
            {
                this.pdfViewer.AnnotationMode = AnnotationMode.None;
                // The more-options toolbar is created once and registered in the viewer's toolbar
                // list, so later taps reuse it.
                if (this.pdfViewer.MoreOptionToolbarViewMobile == null)
                {
                    this.pdfViewer.MoreOptionToolbarViewMobile = new MoreOptionToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.MoreOptionToolbarViewMobile);
                }

                // The popup layout is built only on the first tap, and only when the more-options
                // toolbar has items and is visible. Later taps take the toggle branch.
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile == null && this.pdfViewer?.MoreOptionToolbarViewMobile?.ScrollableToolbar?.Items != null && this.pdfViewer.MoreOptionToolbarViewMobile.ScrollableToolbar.IsVisible)
                {
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile = new MoreOptionToolbarLayout();

                    // The initial margin uses the same icon-centre formula as
                    // Icon_PropertyChanged, which updates it after layout changes.
                    if (e != null && e.NewToolbarItem != null && e.NewToolbarItem.View != null)
                        this.pdfViewer.MoreOptionToolbarLayoutViewMobile.Margin = new Microsoft.Maui.Thickness(e.NewToolbarItem.View.X + (e.NewToolbarItem.View.Width / 2) - ToolbarConstants.MoreOptionToolbarWidth, ToolbarConstants.MoreOptionToolbarTopMargin, 0, 0);
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.WidthRequest = ToolbarConstants.MoreOptionToolbarWidth;

                    // Only Start-aligned items count toward the popup height, because those are
                    // the entries shown in the menu.
                    var items = this.pdfViewer.MoreOptionToolbarViewMobile.ScrollableToolbar.Items?.OfType<SfToolbarItem>().Where(i => i.Alignment == ToolbarItemAlignment.Start)?.ToList();

                    if (this.pdfViewer.MoreOptionToolbarViewMobile.ScrollableToolbar.Items != null && items != null && items.Count > 0)
                    {
                        for (int i = 0; i < items.Count(); i++)
                        {
                            var view = items[i].View;
                            if (view != null)
                            {
                                // The popup height grows by each item's HeightRequest. Items
                                // without a view add nothing.
                                this.pdfViewer.MoreOptionToolbarLayoutViewMobile.HeightRequest += view.HeightRequest;
                            }
                        }

                        // 16 extra units are added once after the item heights. This happens only
                        // when at least one Start-aligned item exists.
                        this.pdfViewer.MoreOptionToolbarLayoutViewMobile.HeightRequest += 16;
                    }

                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.VerticalOptions = LayoutOptions.Start;
                    // The more-options toolbar's scrollable toolbar becomes the popup content, and
                    // the popup is added to the viewer's toolbar grid.
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.Content = this.pdfViewer.MoreOptionToolbarViewMobile.ScrollableToolbar;
                    this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.MoreOptionToolbarLayoutViewMobile);
                }
                else if (this.pdfViewer?.MoreOptionToolbarLayoutViewMobile != null)
                {
                    // Once the layout exists, each tap flips its visibility, so alternate taps
                    // open and close the menu.
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = !this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible;
                }


                // The more-options toolbar and its scrollable part are made visible if hidden, so
                // the menu has content the first time it opens.
                if (this.pdfViewer?.MoreOptionToolbarViewMobile != null && !this.pdfViewer.MoreOptionToolbarViewMobile.IsVisible)
                {
                    if (this.pdfViewer.MoreOptionToolbarViewMobile.ScrollableToolbar != null)
                        this.pdfViewer.MoreOptionToolbarViewMobile.ScrollableToolbar.IsVisible = true;

                    this.pdfViewer.MoreOptionToolbarViewMobile.IsVisible = true;
                }

                // Search, page settings and zoom are hidden so only the more-options popup can be
                // open.
                if (this.pdfViewer?.SearchToolbarViewMobile?.ScrollableToolbar != null)
                {
                    this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
                }

                if (this.pdfViewer != null && this.pdfViewer.PageSettingsLayoutViewMobile != null)
                {
                    this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                }

                if (this.pdfViewer != null && this.pdfViewer.ZoomModeViewMobile != null)
                {
                    this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                }
            }
            else if (itemName.Equals("Undo"))
            {
                // Undo and Redo run the viewer's commands with true as the parameter. Nothing
                // happens if the viewer or its command is null.
                this.pdfViewer?.UndoCommand?.Execute(true);
            }
            else if (itemName.Equals("Redo"))
            {
                this.pdfViewer?.RedoCommand?.Execute(true);
            }
            else if (this.pdfViewer != null && itemName.Equals("Search"))
            {
                // The search toolbar is created once and registered in the viewer's toolbar list,
                // the same way the more-options toolbar is.
                if (this.pdfViewer.SearchToolbarViewMobile == null)
                {
                    this.pdfViewer.SearchToolbarViewMobile = new SearchToolbar(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.SearchToolbarViewMobile);
                }

                this.pdfViewer.AnnotationMode = AnnotationMode.None;

                // IsAddedInView makes sure the search bar is added to the top toolbar grid only
                // once. The first tap adds it, shows it and focuses its entry.
                if (!this.pdfViewer.SearchToolbarViewMobile.IsAddedInView)
                {
                    this.pdfViewer.SearchToolbarViewMobile.IsAddedInView = true;
                    this.pdfViewer.TopToolbarGridViewMobile?.Children.Add(this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar);
                    if (this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null) this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = true;
                    (this.pdfViewer.SearchToolbarViewMobile as SearchToolbar)?.FocusEntry();
                }
                else
                {
                    // Later taps flip the search bar's visibility.
                    if (this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null)
                        this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = !this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible;

                    // Keyboard focus follows visibility: the entry is focused when the bar is now
                    // shown and unfocused when it is hidden.
                    if ((this.pdfViewer.SearchToolbarViewMobile as SearchToolbar) is SearchToolbar searchToolbar)
                    {
                        if (this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null && this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible)
                            searchToolbar.FocusEntry();
                        else
                            searchToolbar.UnfocusEntry();
                    }
                }

                // Opening or closing search hides the more-options, page-settings and zoom popups.
                if (this.pdfViewer?.MoreOptionToolbarLayoutViewMobile != null)
                {
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                }

                if (this.pdfViewer != null && this.pdfViewer.PageSettingsLayoutViewMobile != null)
                {
                    this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                }

                if (this.pdfViewer != null && this.pdfViewer.ZoomModeViewMobile != null)
                {
                    this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                }
            }
            else if (this.pdfViewer != null && itemName.Equals("ZoomMode"))
            {
                
                // The zoom toolbar is created once and kept on the viewer. Unlike the search and
                // more-options toolbars, it is not added to the viewer's Toolbars list here.
                if (this.pdfViewer.ZoomModeToolbarMobile == null)
                {
                    this.pdfViewer.ZoomModeToolbarMobile = new ZoomToolbar(this.pdfViewer);
                }

                this.pdfViewer.AnnotationMode = AnnotationMode.None;

                // The other two popups are hidden before the zoom popup is built or toggled.
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.PageSettingsLayoutViewMobile != null)
                    this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;

                
                // The zoom popup is built only on the first tap. Later taps toggle its visibility.
                if (this.pdfViewer.ZoomModeViewMobile == null)
                {
                    this.pdfViewer.ZoomModeViewMobile = new ZoomModeView();

                    // The tapped item's view was checked earlier, and the margin uses the icon
                    // centre with the 125 unit shift that Icon_PropertyChanged also applies.
                    if (e.NewToolbarItem.View != null)
                        this.pdfViewer.ZoomModeViewMobile.Margin = new Thickness(e.NewToolbarItem.View.X + (e.NewToolbarItem.View.Width / 2) - ToolbarConstants.MoreOptionToolbarWidth - 125, ToolbarConstants.MoreOptionToolbarTopMargin, 0, 0);

                    // The zoom popup has a fixed width of 184, the same as the page-settings
                    // popup.
                    this.pdfViewer.ZoomModeViewMobile.WidthRequest = 184;
                    var items = this.pdfViewer?.ZoomModeToolbarMobile?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().Where(
                        i => i.Alignment == ToolbarItemAlignment.Start)?.ToList();

                    // This height block runs only when the more-options toolbar exists and has
                    // items. The next block covers the case where no more-options toolbar exists,
                    // so at most one adds to the height.
                    if (this.pdfViewer != null && items != null && items.Count > 0 && this.pdfViewer.ZoomModeToolbarMobile != null && this.pdfViewer.ZoomModeToolbarMobile.ScrollableToolbar != null && this.pdfViewer.ZoomModeToolbarMobile.ScrollableToolbar.Items != null && this.pdfViewer.MoreOptionToolbarViewMobile != null && this.pdfViewer.MoreOptionToolbarViewMobile.ScrollableToolbar?.Items?.Count > 0)
                    {
                        for (int i = 0; i < items?.Count(); i++)
                        {
                            var view = items?[i].View;
                            if (view != null)
                            {
                                this.pdfViewer.ZoomModeViewMobile.HeightRequest += view.HeightRequest;
                            }
                        }

                        this.pdfViewer.ZoomModeViewMobile.HeightRequest += 16;
                    }

                    // When no more-options toolbar has been created, the zoom popup height is
                    // built here from the zoom toolbar's Start-aligned items plus 16.
                    if (this.pdfViewer != null && this.pdfViewer.ZoomModeToolbarMobile != null && this.pdfViewer.ZoomModeToolbarMobile.ScrollableToolbar != null && this.pdfViewer.ZoomModeToolbarMobile.ScrollableToolbar.Items != null && this.pdfViewer.MoreOptionToolbarViewMobile == null && items?.Count > 0)
                    {
                        for (int i = 0; i < items?.Count(); i++)
                        {
                            var view = items?[i].View;
                            if (view != null)
                            {
                                this.pdfViewer.ZoomModeViewMobile.HeightRequest += view.HeightRequest;
                            }
                        }

                        this.pdfViewer.ZoomModeViewMobile.HeightRequest += 16;
                    }

                    // The zoom toolbar's scrollable part becomes the popup content, and the popup
                    // is added to the viewer's toolbar grid below the top bar.
                    if (this.pdfViewer != null && this.pdfViewer.ZoomModeToolbarMobile != null)
                    {
                        this.pdfViewer.ZoomModeViewMobile.VerticalOptions = LayoutOptions.Start;
                        this.pdfViewer.ZoomModeViewMobile.Content = this.pdfViewer.ZoomModeToolbarMobile.ScrollableToolbar;
                        this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.ZoomModeViewMobile);
                    }
                }
                else
                {
                    // Once the popup exists, each tap flips its visibility.
                    if (this.pdfViewer != null && this.pdfViewer.ZoomModeViewMobile != null)
                    {
                        this.pdfViewer.ZoomModeViewMobile.IsVisible = !this.pdfViewer.ZoomModeViewMobile.IsVisible;
                    }
                }

                // The search bar is hidden whether the zoom popup was just opened or closed.
                if (this.pdfViewer?.SearchToolbarViewMobile?.ScrollableToolbar != null)
                {
                    this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
                }
            }
            else if (this.pdfViewer != null && itemName.Equals("PageSettings"))
            {
                // The page-layout toolbar that supplies the popup's items is created once and kept
                // on the viewer.
                if (this.pdfViewer.PageSettingsLayoutMobile == null)
                {
                    this.pdfViewer.PageSettingsLayoutMobile = new PageLayoutModeToolbar(this.pdfViewer);
                }
                
                // The more-options toolbar is created here too if missing, because the height
                // calculation below needs its items.
                if (this.pdfViewer.MoreOptionToolbarViewMobile == null)
                {
                    this.pdfViewer.MoreOptionToolbarViewMobile = new MoreOptionToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.MoreOptionToolbarViewMobile);
                }

                this.pdfViewer.AnnotationMode = AnnotationMode.None;

                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;

                // The page-settings popup is built once, 184 wide, with its margin 100 units
                // further left than the icon-centre anchor.
                if (this.pdfViewer.PageSettingsLayoutViewMobile == null)
                {
                    this.pdfViewer.PageSettingsLayoutViewMobile = new PageSettingsLayoutView();

                    if (e.NewToolbarItem.View != null)
                        this.pdfViewer.PageSettingsLayoutViewMobile.Margin = new Microsoft.Maui.Thickness(e.NewToolbarItem.View.X + (e.NewToolbarItem.View.Width / 2) - ToolbarConstants.MoreOptionToolbarWidth - 100, ToolbarConstants.MoreOptionToolbarTopMargin, 0, 0);

                    this.pdfViewer.PageSettingsLayoutViewMobile.WidthRequest = 184;
                    // The page-layout items give the popup height. The more-options items only
                    // decide whether any height is added.
                    var items = this.pdfViewer?.PageSettingsLayoutMobile?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().Where(
                        i => i.Alignment == ToolbarItemAlignment.Start)?.ToList();
                    var items1 = this.pdfViewer?.MoreOptionToolbarViewMobile?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().Where(
                        i => i.Alignment == ToolbarItemAlignment.Start)?.ToList();

                    // The height is added only when the more-options toolbar has at least one
                    // Start-aligned item. Otherwise the popup keeps its HeightRequest unchanged.
                    if (this.pdfViewer?.PageSettingsLayoutMobile != null && items != null && this.pdfViewer.PageSettingsLayoutMobile.ScrollableToolbar != null && this.pdfViewer.PageSettingsLayoutMobile.ScrollableToolbar.Items != null && this.pdfViewer.MoreOptionToolbarViewMobile != null && items1?.Count > 0)
                    {
                        for (int i = 0; i < items?.Count(); i++)
                        {
                            var view = items?[i].View;
                            if (view != null)
                            {
                                this.pdfViewer.PageSettingsLayoutViewMobile.HeightRequest += view.HeightRequest;
                            }
                        }

                        this.pdfViewer.PageSettingsLayoutViewMobile.HeightRequest += 16;
                    }


                    // The page-layout toolbar's scrollable part becomes the popup content, and the
                    // popup is added to the viewer's toolbar grid.
                    if (this.pdfViewer != null && this.pdfViewer.PageSettingsLayoutMobile != null)
                    {
                        this.pdfViewer.PageSettingsLayoutViewMobile.VerticalOptions = LayoutOptions.Start;
                        this.pdfViewer.PageSettingsLayoutViewMobile.Content = this.pdfViewer.PageSettingsLayoutMobile.ScrollableToolbar;
                        this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.PageSettingsLayoutViewMobile);
                    }
                }
                else
                {
                    // Later taps flip the existing popup's visibility.
                    if (this.pdfViewer != null && this.pdfViewer.PageSettingsLayoutViewMobile != null)
                    {
                        this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = !this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible;
                    }
                }

                // Search and the zoom popup are hidden so page settings is the only open popup.
                if (this.pdfViewer?.SearchToolbarViewMobile?.ScrollableToolbar != null)
                {
                    this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
                }

                if (this.pdfViewer?.ZoomModeViewMobile != null)
                {
                    this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Changes the visibility.
        /// </summary>
        /// <param name="isVisible">Indicates whether to toolbar view visible or not</param>
        internal override void ChangeVisibility(bool isVisible)
        {
            // The top grid's visibility and the first toolbar row's height change together.
            // Nothing happens if either grid is missing.
            if (this.pdfViewer?.ToolbarGridView != null && this.pdfViewer.TopToolbarGridViewMobile != null)
            {
                this.pdfViewer.TopToolbarGridViewMobile.IsVisible = isVisible;
                if (!isVisible)
                {
                    // Collapsing row 0 to height 0 frees the space for the content below instead
                    // of leaving an empty band.
                    this.pdfViewer.ToolbarGridView.RowDefinitions[0].Height = new Microsoft.Maui.GridLength(0);
                }
                else
                {
                    // A visible toolbar gets a fixed row height of 64.
                    this.pdfViewer.ToolbarGridView.RowDefinitions[0].Height = new Microsoft.Maui.GridLength(64);
                }
            }
        }
    }
}
