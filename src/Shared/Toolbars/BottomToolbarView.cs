/*
 * Builds the mobile bottom toolbar of the PDF viewer: eight annotation icons in its scrollable
 * toolbar, mirrored as wrapper items in Items, which start disabled until EnableBottomToolbarIcons
 * is called. Events from the scrollable toolbar drive everything else. A tap opens the matching
 * secondary toolbar or dialog on the viewer, sets its AnnotationMode and hides competing panels. A
 * touch tints the pressed icon, and a long press shows a tooltip placed from the item's X, the
 * saved scroll offset and the flow direction. A size change recomputes icon margins, and a
 * custom-stamp callback turns a captured view into a stamp. DisposeItem undoes the constructor's
 * subscriptions and nulls pdfViewer, after which the handlers and methods here do nothing.
 */
using Microsoft.Maui.Media;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Toolbar;
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the bottom toolbar of the PDF viewer, containing various annotation options and mobile-specific functionalities.
    /// </summary>
    internal class BottomToolbarView : Toolbar
    {
        /// <summary>
        /// Reference to the parent PDF viewer instance.
        /// </summary>
        private SfPdfViewer? pdfViewer;

        /// <summary>
        /// Gets the more options menu of the toolbars.
        /// </summary>
        internal MoreOptionToolbarLayout? moreOptionsToolbarView => this.pdfViewer?.MoreOptionToolbarLayoutViewMobile as MoreOptionToolbarLayout;

        /// <summary>
        /// The currently pressed icon view in the toolbar.
        /// </summary>
        private Microsoft.Maui.Controls.View? iconView;

        /// <summary>
        /// Indicates whether the toolbar is currently scrollable.
        /// </summary>
        private bool isScrollable = false;

        /// <summary>
        /// The current horizontal scroll position of the toolbar.
        /// </summary>
        private double scrollX = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="BottomToolbarView"/> class.
        /// </summary>
        /// <param name="e">The PDF viewer instance.</param>
        internal BottomToolbarView(SfPdfViewer e)
        {
            this.Name = "BottomToolbar";
            // Stored before the icons are built because every event handler and the margin and
            // tooltip math read the viewer through this field.
            this.pdfViewer = e;
            // Items must exist before AddItems runs; AddItems writes to it with a null-conditional
            // call, so a missing collection would silently drop the wrapper items.
            this.Items = new ToolbarItemCollection(this);
            // The keys become item names and are compared as literal strings in
            // BottomToolbar_Tapped and ShowTooltip, so renaming a key means changing those
            // comparisons too; the values are icon glyphs.
            Dictionary<string, string> items = new Dictionary<string, string>
            {
                { "TextMarkup", ToolbarMaterialFontName.TextMarkup },
                { "FreeText", ToolbarMaterialFontName.FreeText },
                { "Ink", ToolbarMaterialFontName.Ink },
                { "Eraser", ToolbarMaterialFontName.Eraser },
                { "Shape", ToolbarMaterialFontName.Shape },
                { "Stamp", ToolbarMaterialFontName.Stamp },
                { "Signature", ToolbarMaterialFontName.Signature },
                { "StickyNote", ToolbarMaterialFontName.Notes }
            };
            this.AddItems(items);
            // The handlers are only attached when the base class has created a scrollable toolbar;
            // without it the constructor still builds Items but no tap, touch, long-press, scroll
            // or size events are handled.
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Background = this.pdfViewer.MobileToolbarBackgroundColor;
                // Each subscription made here is removed in DisposeItem; a handler added here
                // without a matching removal there would keep firing against a disposed view.
                this.ScrollableToolbar.Tapped += this.BottomToolbar_Tapped;
                this.ScrollableToolbar.ItemTouchInteraction += this.BottomToolbar_Touch;
                this.ScrollableToolbar.ItemLongPressed += this.BottomToolbar_LongPressed;
                this.ScrollableToolbar.ScrollChanged += this.ScrollableToolbar_ScrollChanged;
                this.ScrollableToolbar.SizeChanged +=this.ScrollableToolbar_SizeChanged;
            }
            // Every icon AddItems created has Fixed alignment, so this disables all of them until
            // EnableBottomToolbarIcons is called.
            this.DisableBottomToolbarIcons();
        }

        /// <summary>
        /// Recomputes horizontal icon margins whenever the scrollable toolbar changes size,
        /// choosing fixed margins when the content is wider than the viewer and spreading the spare
        /// width otherwise.
        /// </summary>
        private void ScrollableToolbar_SizeChanged(object? sender, EventArgs e)
        {
            // Requires the viewer and its toolbar grid to exist; after DisposeItem pdfViewer is
            // null, so a late size change does nothing.
            if (this.pdfViewer != null 
                && this.pdfViewer.ToolbarGridView != null
                && this.ScrollableToolbar!=null)
            {
                double width = 0;
                if(this.ScrollableToolbar != null && this.ScrollableToolbar.ToolbarLayout != null)
                {
                  // Full content width of the toolbar layout, which can exceed the visible width
                  // when the icons scroll; it stays 0 if the layout is missing.
                  width = this.ScrollableToolbar.ToolbarLayout.GetContentSize().Width;
                }
                double accumulateWidth = 0;
                if(this.ScrollableToolbar?.Items != null)
                {
                    // Reserves one IconSize per Fixed item, regardless of that item's current
                    // margin, as the space those items take before the rest is shared out.
                    foreach (var item in this.ScrollableToolbar.Items)
                    {
                        if(item!=null && item.Alignment == ToolbarItemAlignment.Fixed)
                        {
                            accumulateWidth += ToolbarConstants.IconSize;  
                        }
                    }
                }
                // Fallback margin when no item lacks Fixed alignment; the division below is
                // skipped then, so there is no divide by zero.
                double margin=12;
                if(this.ScrollableToolbar!=null && this.ScrollableToolbar.Items.Count>0)
                {
                    // Only items whose alignment is not Fixed get their margins rewritten below;
                    // Fixed items are counted above but never modified here.
                    var scrollableToolbarItems = this.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().Where(item => item.Alignment != ToolbarItemAlignment.Fixed)?.ToList();
                    if(scrollableToolbarItems != null && scrollableToolbarItems.Count()>0)
                    {
                     // Half of each item's share of the spare width goes on each side; for
                     // example, a viewer 800 wide with 200 reserved and 4 such items gives (800 −
                     // 200) / 4 / 2 = 75 on the left and right.
                     margin= (this.pdfViewer.Width - accumulateWidth) / scrollableToolbarItems.Count() / 2;
                    }
                 if(scrollableToolbarItems!=null)
                    {
                        foreach (var item in scrollableToolbarItems)
                        {
                            // Items without a view have nothing to lay out and are passed over.
                            if (item.View == null)
                            {
                                continue;
                            }
                          else if (width > this.pdfViewer.Width)
                            {
                                // Content wider than the viewer means the toolbar scrolls, so
                                // fixed margins are used instead of the computed spread: 40
                                // horizontal and 12 vertical on tablets, 12 on every side
                                // elsewhere.
                                item.View.Margin =DeviceInfo.Idiom==DeviceIdiom.Tablet? new Thickness(40, 12, 40, 12):new Thickness(12);
                            }
                          else
                            {
                               // When everything fits, tablets take the computed margin
                               // horizontally and keep their current top and bottom margins, while
                               // other devices get a fixed 40 by 12.
                               item.View.Margin = DeviceInfo.Idiom==DeviceIdiom.Tablet?new Thickness(margin, item.View.Margin.Top, margin, item.View.Margin.Bottom):new Thickness(40,12,40,12);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the ScrollX property change event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ScrollableToolbar_ScrollChanged(object? sender, ScrollChangedEventArgs e)
        {
            // ShowTooltip later subtracts this offset, or mirrors it in right-to-left layouts, to
            // turn an item's layout X into an on-screen X.
            this.scrollX = e.ScrollX;
            // isScrollable stays false until the first ScrollChanged event and becomes true for
            // any reported ScrollX of zero or more.
            this.isScrollable = e.ScrollX >= 0;
        }

        /// <summary>
        /// Disposes the bottom toolbar and its items.
        /// </summary>
        internal void DisposeItem()
        {
            // Handlers are detached before anything is cleared so no tap, touch or size event
            // reaches this object while its toolbars are being torn down.
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Tapped -= this.BottomToolbar_Tapped;
                this.ScrollableToolbar.ItemTouchInteraction -= this.BottomToolbar_Touch;
                this.ScrollableToolbar.ItemLongPressed -= this.BottomToolbar_LongPressed;
                this.ScrollableToolbar.ScrollChanged -= this.ScrollableToolbar_ScrollChanged;
                this.ScrollableToolbar.SizeChanged -= this.ScrollableToolbar_SizeChanged;
            }
            // Each item's view is detached before the item list is cleared, for the scrollable,
            // fixed and overlay toolbars alike.
            if (this.ScrollableToolbar?.Items != null)
            {
                for (int i = 0; i < this.ScrollableToolbar.Items.Count; i++)
                {
                    if (this.ScrollableToolbar.Items[i] is SfToolbarItem item && item.View != null)
                    {
                        item.View = null;
                    }
                }
            }

            // Teardown order is items, children, layout contents, platform handler disconnect,
            // handler reference, Dispose, and finally the field; once it is null, Enable and
            // Disable become no-ops through their null checks.
            this.ScrollableToolbar?.Items?.Clear();
            this.ScrollableToolbar?.Children.Clear();
            this.ScrollableToolbar?.Clear();
            this.ScrollableToolbar?.Handler?.DisconnectHandler();
            if (this.ScrollableToolbar != null) this.ScrollableToolbar.Handler = null;
            this.ScrollableToolbar?.Dispose();
            this.ScrollableToolbar = null;

            // The fixed toolbar gets the same view detach and clear, but no handler disconnect or
            // Dispose call.
            if (this.FixedToolbar?.Items != null)
            {
                for (int i = 0; i < this.FixedToolbar.Items.Count; i++)
                {
                    if (this.FixedToolbar.Items[i] is SfToolbarItem item && item.View != null)
                    {
                        item.View = null;
                    }
                }
            }
            this.FixedToolbar?.Items?.Clear();
            this.FixedToolbar?.Clear();
            this.FixedToolbar = null;

            if (this.OverlayToolbar?.Items != null)
            {
                for (int i = 0; i < this.OverlayToolbar.Items.Count; i++)
                {
                    if (this.OverlayToolbar.Items[i] is SfToolbarItem item && item.View != null)
                    {
                        item.View = null;
                    }
                }
            }
            this.OverlayToolbar?.Items?.Clear();
            this.OverlayToolbar?.Clear();
            this.OverlayToolbar = null;
            // References to the fixed toolbar view and the last pressed icon are dropped so they
            // are not held by this instance.
            this.FixedToolbarView = null;
            this.iconView = null;
            for (int i = 0; i < Items?.toolbarItems?.Count; i++)
            {
                var toolbarItem = Items.toolbarItems[i];
                Items?.toolbarItems.Remove(toolbarItem);
            }
            // Clear runs after the removal loop so the wrapper list is empty before the collection
            // reference is released.
            Items?.toolbarItems.Clear();
            this.Items = null;
            this.Name = null;
            // With the viewer reference gone, BottomToolbar_Tapped returns at its guard and
            // SizeChanged skips its body.
            this.pdfViewer = null;
        }

        /// <summary>
        /// Adds items to the bottom toolbar.
        /// </summary>
        /// <param name="e">The dictionary of items to add.</param>
        internal void AddItems(Dictionary<string, string> e)
        {
            // Creates one icon view per entry, with tablet margins of 40 by 12 and 12 on every
            // side for other idioms; the size-change handler may later overwrite these margins.
            foreach (KeyValuePair<string, string> item in e)
            {
                ToolbarButtonIcon toolbarIcon = new ToolbarButtonIcon(item.Value, null, null)
                {
                    Margin = DeviceInfo.Idiom==DeviceIdiom.Tablet? new Thickness(40, 12, 40, 12):new Thickness(12)
                };
                // Items are added with Fixed alignment and named by the dictionary key; Fixed
                // alignment is what Enable and Disable toggle and what the size-change handler
                // counts as reserved width.
                this.ScrollableToolbar?.Items?.Add(new SfToolbarItem() { View = toolbarIcon, Alignment = ToolbarItemAlignment.Fixed, Name = item.Key });
                // The same icon view instance is also wrapped in a ToolbarItem and added to Items,
                // so both collections refer to one view.
                ToolbarItem toolbarItem = new ToolbarItem(toolbarIcon, item.Key);
                this.Items?.AddExistingItem(toolbarItem);
            }
        }

        /// <summary>
        /// Disables the bottom toolbar icons.
        /// </summary>
        public void DisableBottomToolbarIcons()
        {
            // Only entries with Fixed alignment that are SfToolbarItem instances with a view are
            // disabled; anything else in the toolbar is left untouched.
            if (this.ScrollableToolbar?.Items != null)
            {
                for (int i = 0; i < this.ScrollableToolbar.Items.Count; i++)
                {
                    if (this.ScrollableToolbar.Items[i] != null && this.ScrollableToolbar.Items[i].Alignment == ToolbarItemAlignment.Fixed)
                    {
                        var item = this.ScrollableToolbar.Items[i] as SfToolbarItem;
                        if (item != null && item.View != null)
                        {
                            item.View.IsEnabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables the bottom toolbar icons.
        /// </summary>
        public void EnableBottomToolbarIcons()
        {
            // Mirror of DisableBottomToolbarIcons: turns IsEnabled back on for the same set of
            // Fixed items with views.
            if (this.ScrollableToolbar?.Items != null)
            {
                for (int i = 0; i < this.ScrollableToolbar.Items.Count; i++)
                {
                    if (this.ScrollableToolbar.Items[i] != null && this.ScrollableToolbar.Items[i].Alignment == ToolbarItemAlignment.Fixed)
                    {
                        var item = this.ScrollableToolbar.Items[i] as SfToolbarItem;
                        if (item != null && item.View != null)
                        {
                            item.View.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the toolbar item long-pressed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void BottomToolbar_LongPressed(object? sender, ToolbarItemLongPressedEventArgs e)
        {
            // Long presses on items without a view are ignored because the tooltip is positioned
            // from the view's bounds.
            if (e.ToolbarItem?.View == null) { return; }
            // The item name is passed on as the tooltip key, so it must match one of the names
            // given in the constructor.
            this.ShowTooltip(e.ToolbarItem, e.ToolbarItem.Name);
        }

        /// <summary>
        /// Shows a tooltip for the specified toolbar item.
        /// </summary>
        /// <param name="e">The toolbar item.</param>
        /// <param name="i">The name of the toolbar item.</param>
        private void ShowTooltip(SfToolbarItem e, string? i)
        {
            // Works out the tooltip text from the item name and positions it over the item,
            // adjusting for scrolling and right-to-left layout before asking the viewer to show
            // it.
            Microsoft.Maui.Controls.View? toolbarItemView = null;
            if (e.View != null)
            {
                toolbarItemView = e.View;
            }
            // Maps four item names to their resource keys; other names such as "Ink", "FreeText",
            // "Signature" and "StickyNote" are used as keys unchanged.
            if (i == "Shape")
            {
                i = "Shapes";
            }
            else if (i == "Stamp")
            {
                i = "Stamps";
            }
            else if (i == "Eraser")
            {
                i = "InkEraser";
            }
            else if (i == "TextMarkup")
            {
                i = "TextMarkups";
            }
            double horizontalOffset = 0;
            double verticalOffset = 0;
            double totalWidth = 0;

            if (this.ScrollableToolbar != null && this.ScrollableToolbar.ToolbarLayout != null)
            {
                // Full content width, needed only in the right-to-left scrolling case to find the
                // largest scroll offset.
                totalWidth = this.ScrollableToolbar.ToolbarLayout.GetContentSize().Width;
            }

            if (this.pdfViewer != null && this.pdfViewer.BottomToolbarGridViewMobile != null && toolbarItemView != null)
            {
                // Places the tooltip at the top edge of the bottom toolbar, the viewer height
                // minus the bottom grid height; if the viewer or grid is missing both offsets stay
                // 0.
                verticalOffset = this.pdfViewer.Height - this.pdfViewer.BottomToolbarGridViewMobile.Height;
                // X is the item's position inside the toolbar layout, not on screen, which is why
                // the scroll adjustments below are applied.
                horizontalOffset = toolbarItemView.X;
            }

            string? toolTipText = SfPdfViewerResources.GetLocalizedString(i);

            // Falls back to the key itself when no localized string is found, so the tooltip is
            // never blank for a named item.
            if (string.IsNullOrEmpty(toolTipText))
            {
                toolTipText = i;
            }

            // A horizontal toolbar shows the tooltip above the item; any other orientation shows
            // it to the left.
            var isPortrait = this.ScrollableToolbar?.Orientation == ToolbarOrientation.Horizontal;

            if (toolbarItemView != null)
            {
                Rect itemBounds = new Rect()
                {
                    X = horizontalOffset,
                    Y = verticalOffset,
                    Width = toolbarItemView.Width,
                    Height = toolbarItemView.Height,
                };
                // In right-to-left layout the X is mirrored across the viewer width, for example
                // an item at X 100 with width 40 in a viewer 400 wide gives 400 − 140 = 260.
                if (this.pdfViewer!=null && this.pdfViewer.FlowDirection == FlowDirection.RightToLeft)
                {
                    var prevScrollX = this.scrollX;
                    if (this.isScrollable)
                    {
                        // totalWidth becomes the largest scroll offset, content width minus viewer
                        // width; a raw scrollX of 0 maps to that maximum, otherwise to the maximum
                        // minus scrollX. For example, content 1000 and viewer 400 give 600, and
                        // scrollX 150 gives 450.
                        totalWidth -= this.pdfViewer.Width;
                        if(this.scrollX == 0)
                        {
                          this.scrollX = totalWidth;
                        }
                        else
                        {
                          this.scrollX = totalWidth - this.scrollX;
                        }
                    itemBounds.X = this.pdfViewer.Width - (itemBounds.X + itemBounds.Width) + this.scrollX;
                    // The converted offset was only needed for this calculation, so the raw value
                    // from ScrollChanged is restored for the next tooltip.
                    this.scrollX = prevScrollX;
                    }
                    else
                    {
                        itemBounds.X = this.pdfViewer.Width - (itemBounds.X + itemBounds.Width);
                    }
                }
                else
                {
                    if (this.isScrollable)
                    {
                        // Left-to-right layout only needs the scroll subtracted, for example an
                        // item at X 500 with scrollX 150 shows its tooltip at 350.
                        itemBounds.X -= this.scrollX;
                    }
                }
                TooltipPosition tooltipPosition = isPortrait ? TooltipPosition.Top : TooltipPosition.Left;

                this.pdfViewer?.ShowToolTip(toolTipText, itemBounds, tooltipPosition);
            }
        }

        /// <summary>
        /// Event handler for the toolbar item touch interaction event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void BottomToolbar_Touch(object? sender, ToolbarItemTouchInteractionEventArgs e)
        {
            // The previously pressed icon is reset to transparent before the new one is tracked,
            // so at most one icon shows the pressed colour; views with a Style are never
            // recoloured here, so their styled look is left alone.
            if (this.iconView != null)
            {
                if (this.iconView?.Style == null)
                {
                    this.iconView.BackgroundColor = Colors.Transparent;
                }
            }

            // The touched item's view replaces the tracked icon even when it is null, so a touch
            // without a view just clears the previous highlight.
            this.iconView = e?.ToolbarItem?.View;

            // Only the Pressed action applies the viewer's pressed colour; every other pointer
            // action returns the icon to transparent.
            if (this.iconView != null && e != null && e.PointerActions == ToolbarItemPointerActions.Pressed)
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
                    this.iconView.BackgroundColor = Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Event handler for the toolbar item tapped event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void BottomToolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
        {
            // Dispatches on the tapped item's name, which is a key from the constructor's
            // dictionary.
            var toolbarItem = e.NewToolbarItem?.Name;

            // Returns when the item has no name or after DisposeItem has cleared pdfViewer.
            if (toolbarItem == null || this.pdfViewer == null) { return; }
            if(e?.NewToolbarItem?.View != null)
            {
               // The item name is applied as the view's accessibility name on each tap.
               e.NewToolbarItem.View.SetAccessibility(toolbarItem, "", SemanticHeadingLevel.None);
            }
            // Each editing branch creates its secondary toolbar on first use, registers it in the
            // viewer's Toolbars, sets AnnotationMode, renders that toolbar and hides the
            // more-options, page-settings, zoom-mode and search panels; TextMarkup leaves the mode
            // at None.
            if (toolbarItem.Equals("TextMarkup"))
            {
                this.pdfViewer.CloseSignatureDialog();
                if (this.pdfViewer.TextMarkupToolbarViewMobile == null)
                {
                    this.pdfViewer.TextMarkupToolbarViewMobile = new TextMarkupToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.TextMarkupToolbarViewMobile);
                }
                this.pdfViewer.AnnotationMode = AnnotationMode.None;
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                this.pdfViewer.RenderToolbarView(this.pdfViewer.TextMarkupToolbarViewMobile, true);
                if (this.pdfViewer.PageSettingsLayoutViewMobile != null) this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.ZoomModeViewMobile != null) this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                if (this.pdfViewer.SearchToolbarViewMobile != null && this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null) this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
            }
            else if (toolbarItem.Equals("FreeText"))
            {
                if (this.pdfViewer.FreeTextEditToolbarViewMobile == null)
                {
                    this.pdfViewer.FreeTextEditToolbarViewMobile = new FreeTextSecondaryAnnotationToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.FreeTextEditToolbarViewMobile);
                }
                this.pdfViewer.AnnotationMode = AnnotationMode.FreeText;
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                this.pdfViewer.RenderToolbarView(this.pdfViewer.FreeTextEditToolbarViewMobile, true);
                if (this.pdfViewer.PageSettingsLayoutViewMobile != null) this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.ZoomModeViewMobile != null) this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                if (this.pdfViewer.SearchToolbarViewMobile != null && this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null) this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
            }
            else if (toolbarItem.Equals("Ink"))
            {
                if (this.pdfViewer.InkEditToolbarViewMobile == null)
                {
                    this.pdfViewer.InkEditToolbarViewMobile = new InkSecondaryAnnotationToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.InkEditToolbarViewMobile);
                }
                this.pdfViewer.AnnotationMode = AnnotationMode.Ink;
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                this.pdfViewer.RenderToolbarView(this.pdfViewer.InkEditToolbarViewMobile, true);
                if (this.pdfViewer.PageSettingsLayoutViewMobile != null) this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.ZoomModeViewMobile != null) this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                if (this.pdfViewer.SearchToolbarViewMobile != null && this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null) this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
            }
            else if (toolbarItem.Equals("Eraser"))
            {
                // The eraser branch hides the more-options, page-settings and search panels but
                // leaves the zoom-mode view as it is.
                if (this.pdfViewer.EraserEditToolbarViewMobile == null)
                {
                    this.pdfViewer.EraserEditToolbarViewMobile = new EraserSecondaryAnnotationToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.EraserEditToolbarViewMobile);
                }
                this.pdfViewer.AnnotationMode = AnnotationMode.InkEraser;
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                this.pdfViewer.RenderToolbarView(this.pdfViewer.EraserEditToolbarViewMobile, true);
                if (this.pdfViewer.PageSettingsLayoutViewMobile != null) this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.SearchToolbarViewMobile != null && this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null) this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
            }
            else if (toolbarItem.Equals("Shape"))
            {
                // Closes the signature dialog first and leaves AnnotationMode at None.
                this.pdfViewer.CloseSignatureDialog();
                if (this.pdfViewer.ShapeAnnotationsToolbarViewMobile == null)
                {
                    this.pdfViewer.ShapeAnnotationsToolbarViewMobile = new ShapeAnnotationsToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.ShapeAnnotationsToolbarViewMobile);
                }
                this.pdfViewer.AnnotationMode = AnnotationMode.None;
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                this.pdfViewer.RenderToolbarView(this.pdfViewer.ShapeAnnotationsToolbarViewMobile, true);
                if (this.pdfViewer.PageSettingsLayoutViewMobile != null) this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.ZoomModeViewMobile != null) this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                if (this.pdfViewer.SearchToolbarViewMobile != null && this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null) this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
            }
            else if (toolbarItem.Equals("Stamp"))
            {
                this.pdfViewer.CloseSignatureDialog();
                if (this.pdfViewer.StampEditToolbarViewMobile == null)
                {
                    this.pdfViewer.StampEditToolbarViewMobile = new StampSecondaryAnnotationToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.StampEditToolbarViewMobile);
                }

                // The stamp dialog is created once, spans three grid rows, is added to
                // ToolbarGridView hidden and is marked IsAddedInView, so the toggle below decides
                // its first visibility.
                if (this.pdfViewer.StampViewDialogMobile == null)
                {
                    this.pdfViewer.StampViewDialogMobile = new StampViewDialog(this.pdfViewer);
                    this.pdfViewer.StampViewDialogMobile.IsAddedInView = true;
                    Microsoft.Maui.Controls.Grid.SetRowSpan(this.pdfViewer.StampViewDialogMobile, 3);
                    this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.StampViewDialogMobile);
                    this.pdfViewer.StampViewDialogMobile.IsVisible = false;
                }

                // Tablets get CustomStampDialog and other idioms get CustomStampDialogMobile; each
                // is subscribed to OnCustomStampCreated only when it is created, so repeated taps
                // do not add duplicate handlers.
                if (DeviceInfo.Idiom== DeviceIdiom.Tablet)
                {
                    if (this.pdfViewer.CustomStampViewDialog == null)
                    {
                        this.pdfViewer.CustomStampViewDialog = new CustomStampDialog(this.pdfViewer);
                        this.pdfViewer.CustomStampViewDialog.CustomStampCreated += this.OnCustomStampCreated;
                    }
                }
                else
                {
                    if (this.pdfViewer.CustomStampViewDialogMobile == null)
                    {
                        this.pdfViewer.CustomStampViewDialogMobile = new CustomStampDialogMobile(this.pdfViewer);
                        this.pdfViewer.CustomStampViewDialogMobile.CustomStampCreated += this.OnCustomStampCreated;
                    }
                }

                // Each tap flips the dialog: the first tap after creation shows it and sets Stamp
                // mode, and the next tap hides it and resets the mode to None.
                if (!this.pdfViewer.StampViewDialogMobile.IsAddedInView)
                {
                    this.pdfViewer.AnnotationMode = AnnotationMode.Stamp;
                    this.pdfViewer.StampViewDialogMobile.IsAddedInView = true;
                }
                else
                {
                    this.pdfViewer.StampViewDialogMobile.IsVisible = !this.pdfViewer.StampViewDialogMobile.IsVisible;
                    this.pdfViewer.AnnotationMode = this.pdfViewer.StampViewDialogMobile.IsVisible ? AnnotationMode.Stamp : AnnotationMode.None;
                }
            }
            else if (toolbarItem.Equals("StickyNote"))
            {
                if (this.pdfViewer.StickyNoteEditToolbarViewMobile == null)
                {
                    this.pdfViewer.StickyNoteEditToolbarViewMobile = new StickyNoteSecondaryAnnotationToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.StickyNoteEditToolbarViewMobile);
                }
                this.pdfViewer.AnnotationMode = AnnotationMode.StickyNote;
                // Stamp and Signature do not render a secondary toolbar; StickyNote does and also
                // shows a centred toast prompting the user to place a note.
                this.pdfViewer.ShowToast(SfPdfViewerResources.GetLocalizedString("AddStickyNoteToastMessage"), LayoutOptions.Center);
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                this.pdfViewer.RenderToolbarView(this.pdfViewer.StickyNoteEditToolbarViewMobile, true);
                if (this.pdfViewer.PageSettingsLayoutViewMobile != null) this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.ZoomModeViewMobile != null) this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                if (this.pdfViewer.SearchToolbarViewMobile != null && this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null) this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
            }
            // Only one name can match, so using if rather than else if does not run two branches;
            // Signature resets the mode, hides the stamp dialog and toggles the signature view.
            if (toolbarItem.Equals("Signature"))
            {
                this.pdfViewer.AnnotationMode = AnnotationMode.None;
                if (this.pdfViewer.StampViewDialogMobile != null) this.pdfViewer.StampViewDialogMobile.IsVisible = false;
                this.pdfViewer.ToggleSignatureViewVisibility();
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.PageSettingsLayoutViewMobile != null) this.pdfViewer.PageSettingsLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.ZoomModeViewMobile != null) this.pdfViewer.ZoomModeViewMobile.IsVisible = false;
                if (this.pdfViewer.SearchToolbarViewMobile != null && this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar != null) this.pdfViewer.SearchToolbarViewMobile.ScrollableToolbar.IsVisible = false;
            }
        }

        /// <summary>
        /// Event handler for the custom stamp created event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private async void OnCustomStampCreated(object? sender,  CustomStampEventArgs e)
        {
            // An empty Label stands in when the event has none, so the reads of Text and TextColor
            // below cannot fail on null.
            var label = e?.CustomStampLabel ?? new Microsoft.Maui.Controls.Label();
            var streamFromScreenshot = new MemoryStream();
            StampImage stampImage = new StampImage();
            
            // A zero-radius clip is applied before capture so the screenshot has square corners.
            var clip = new Microsoft.Maui.Controls.Shapes.RoundRectangle();
            clip.CornerRadius = 0;
            if(e?.StampView!=null) e.StampView.StrokeShape = clip;
            if(e != null && e.StampView != null)
            {
            // Nothing is added when there is no stamp view or when the capture returns null.
            IScreenshotResult? screenshotResult = await e.StampView.CaptureAsync();
            if(screenshotResult!=null)
            {
            var screenshot = screenshotResult;
            // The screenshot is copied into a memory stream and rewound to position 0 so readers
            // of ImageStream start at the first byte.
            await screenshot.CopyToAsync(streamFromScreenshot);
            streamFromScreenshot.Position = 0;
            stampImage.ImageStream = streamFromScreenshot;        
            // A second stream is opened from the same screenshot for the image source and for the
            // stamp's StampImageStream, separate from the memory copy.
            var steeamData = await screenshot.OpenReadAsync();
            Stream? streamFromScreenshot2 = steeamData;
            stampImage.Source = Microsoft.Maui.Controls.ImageSource.FromStream(() => streamFromScreenshot2);
            stampImage.HeightRequest = 50;
            stampImage.Aspect = Aspect.AspectFit;
            stampImage.Margin = new Thickness(5);
            if(this.pdfViewer != null)
            {
            // The new stamp takes its border background and width from the captured view, its text
            // and colours from the label, and a fixed border height of 36.
            this.pdfViewer.CreatedCustomStamp = new StandardStamps() {BorderBackground = e?.StampView?.BackgroundColor,LabelText = label.Text, LabelTextColor = label.TextColor, BorderHeight = 36, BorderColor = label.TextColor, BorderWidth = e?.StampView?.Width, StampImageStream = streamFromScreenshot2 };
            // The same stamp object goes into both the stamp dialog's list and the custom stamp
            // list view, and both are flagged as holding a custom stamp.
            this.pdfViewer.StampViewDialogMobile?.StampsData?.CustomStampItems?.Add(this.pdfViewer.CreatedCustomStamp);
            if (this.pdfViewer.StampViewDialogMobile != null) this.pdfViewer.StampViewDialogMobile.CustomStamp = true;
            this.pdfViewer.CustomStampListView?.StampsData?.CustomStampItems?.Add(this.pdfViewer.CreatedCustomStamp);
            if (this.pdfViewer.CustomStampListView != null) this.pdfViewer.CustomStampListView.CustomStamp = true;
                // Only when the sender is a view does the viewer get the modal-disappearing
                // notification and the sender get hidden.
                var view = sender as Microsoft.Maui.Controls.View;
                if (view != null)
                {
                    this.pdfViewer.OnCustomStampModalViewDisappearing(EventArgs.Empty);
                view.IsVisible = false;
                }
            // The viewer is left in Stamp mode once the custom stamp has been added.
            this.pdfViewer.AnnotationMode = AnnotationMode.Stamp;
            } 
            }  
            }
        }

        #region Internal methods

        /// <summary>
        /// Changes the visibility of the bottom toolbar.
        /// </summary>
        /// <param name="e">The visibility state to apply.</param>
        internal override void ChangeVisibility(bool e)
        {
            // Hiding removes the scrollable toolbar from ToolbarGridView and collapses row 2 to
            // zero height; showing only sets row 2 back to 64. Either path indexes row 2, so the
            // grid must have at least three rows.
            if (this.ScrollableToolbar != null) this.ScrollableToolbar.IsVisible = e;
            if (this.pdfViewer?.ToolbarGridView != null)
            {
                if (!e)
                {
                    this.pdfViewer.ToolbarGridView.Children.Remove(this.ScrollableToolbar);
                    this.pdfViewer.ToolbarGridView.RowDefinitions[2].Height = new Microsoft.Maui.GridLength(0);
                }
                else
                {
                    this.pdfViewer.ToolbarGridView.RowDefinitions[2].Height = new Microsoft.Maui.GridLength(64);
                }
            }
        }
        #endregion
    }
}
