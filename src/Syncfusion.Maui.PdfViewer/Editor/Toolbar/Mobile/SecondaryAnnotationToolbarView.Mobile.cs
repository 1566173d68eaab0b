/*
 * Builds a mobile toolbar of annotation-editing buttons and sends each tap on those buttons to the
 * PDF viewer's shared mobile pop-up toolbars. The constructor fills two dictionaries that map item
 * keys to icons. AddItems turns each entry into a button or a separator, places it at the start or
 * end of ScrollableToolbar, registers it in Items, and hides all but the back button, its
 * separator, Thickness and StokeColor. Taps are dispatched by item key: the color buttons share
 * one ColorToolbarView, Thickness, TextSize and Opacity share one SliderToolbarView, and Notes
 * uses a StickyNoteIconsToolbarView, each created on the viewer on first use, added once to
 * ToolbarGridView and then toggled. Touch and long press add a pressed highlight and localized
 * tooltips, and DisposeItem unhooks those handlers and empties every toolbar this view holds.
 */
namespace Syncfusion.Maui.PdfViewer
{
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Maui.Core;
    using Syncfusion.Maui.Core.Internals;
    using Syncfusion.Maui.Toolbar;

    /// <summary>
    /// A class that represents the properties and behavior of the secondary editor toolbar.
    /// </summary>
    internal class SecondaryAnnotationToolbarView : Toolbar
    {
        /// <summary>
        /// A <see cref="SfPdfViewer"/> object stores the reference of the <see cref="SfPdfViewer"/>.
        /// </summary>
        private SfPdfViewer? pdfViewer;

        /// <summary>
        /// A <see cref="View"/> object stores the reference of the icon view.
        /// </summary>
        private View? iconView;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecondaryAnnotationToolbarView"/> class.
        /// </summary>
        /// <param name="pdfViewer">The PDF viewer.</param>
        public SecondaryAnnotationToolbarView(SfPdfViewer pdfViewer)
        {
            // The viewer supplies colors, flow direction, tooltip placement and the shared pop-up
            // toolbars used by the tap handler. AddItems reads it with the null-forgiving
            // operator, so it must be set before the AddItems calls below.
            this.pdfViewer = pdfViewer;
            // Items gets a new collection bound to this toolbar. AddItems appends every item it
            // builds here through AddExistingItem, in addition to placing it in ScrollableToolbar.
            this.Items = new ToolbarItemCollection(this);

            // Start-aligned entries map an item key to its font icon and an optional initial
            // color. The key later serves as the tap dispatch name and the tooltip key, and the
            // icon text "Separator" marks a divider instead of a button.
            Dictionary<string, (string, Color?)> leftItems = new Dictionary<string, (string, Color?)>
            {
                { "SecondaryAnnotationBackIcon", (ToolbarMaterialFontName.BackIcon, null) },
                { "BackIconSeparator", ("Separator", null) }
            };

            // Both icons depend on the runtime subclass of this instance, and a null result leaves
            // the matching item out entirely. For example, a rectangle toolbar gets an
            // AnnotationType item but no BorderStyle item, while a polygon toolbar gets both.
            string? annotationIcon = this.GetAnnotationIcon();
            string? borderStyleIcon = this.GetBorderStyleIcon();

            if (annotationIcon != null)
            {
                leftItems.Add("AnnotationType", (annotationIcon, null));
            }

            // Signature is always added, between the two optional entries, but AddItems starts it
            // hidden, as it does the type, border and text entries.
            leftItems.Add("Signature", (ToolbarMaterialFontName.Signature, null));
            if (borderStyleIcon != null)
            {
                leftItems.Add("BorderStyle", (borderStyleIcon, null));
            }

            // TextColor and TextSize, with their trailing separator, are always created on the
            // start side and always start hidden.
            leftItems.Add("TextColor", (ToolbarMaterialFontName.TextColor, null));
            leftItems.Add("TextSize", (ToolbarMaterialFontName.TextSize, null));
            leftItems.Add("TextPropertySeparator", ("Separator", null));

            // With isLeft true the items get Start alignment, and every start entry except the
            // back icon and its separator is hidden.
            this.AddItems(leftItems, true);

            // End-aligned entries. StokeColor and FillColor carry an initial Color and are the
            // only buttons AddItems binds to SecondaryAnnotationToolbarViewModel; FillColor's icon
            // text is empty. The tap handler and ShowTooltip match the key "StokeColor" with
            // exactly this spelling.
            Dictionary<string, (string, Color?)> rightItems = new Dictionary<string, (string, Color?)>
            {
                { "Edit", (ToolbarMaterialFontName.Edit, null) },
                { "TextFillColor", (ToolbarMaterialFontName.TextFillColor, null) },
                { "Thickness", (ToolbarMaterialFontName.Thickness, null) },
                { "StokeColor", (ToolbarMaterialFontName.StokeColor, new Color()) },
                { "Notes", (ToolbarMaterialFontName.Notes, null) },
                { "FillColor", ("", new Color()) },
                { "Opacity", (ToolbarMaterialFontName.Opacity, null) },
                { "DeleteSeparator", ("Separator", null) },
                { "Delete", (ToolbarMaterialFontName.Delete, null) }
            };
            // With isLeft false only Thickness and StokeColor remain visible; FillColor, Edit,
            // Notes, Opacity, TextFillColor, Delete and its separator start hidden.
            this.AddItems(rightItems, false);

            // The background and the three handlers are applied only when the base class has
            // created ScrollableToolbar; without it the items exist in Items but nothing reacts to
            // taps. DisposeItem removes these same three handlers.
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Background = this.pdfViewer.MobileToolbarBackgroundColor;
                this.ScrollableToolbar.Tapped += this.SecondaryAnnotationToolbar_Tapped;
                this.ScrollableToolbar.ItemTouchInteraction += this.SecondaryAnnotationToolbar_Touch;
                this.ScrollableToolbar.ItemLongPressed += this.SecondaryAnnotationToolbar_LongPressed;
            }
        }

        /// <summary>
        /// Releases the toolbar items and their views.
        /// </summary>
        internal void DisposeItem()
        {
            // Handlers are detached first, while ScrollableToolbar is still referenced, so no tap,
            // touch or long press reaches this view during or after the teardown below.
            if (this.ScrollableToolbar != null)
            {
                this.ScrollableToolbar.Tapped -= this.SecondaryAnnotationToolbar_Tapped;
                this.ScrollableToolbar.ItemTouchInteraction -= this.SecondaryAnnotationToolbar_Touch;
                this.ScrollableToolbar.ItemLongPressed -= this.SecondaryAnnotationToolbar_LongPressed;
            }

            // Clear ScrollableToolbar items and their views
            if (this.ScrollableToolbar?.Items != null)
            {
                // Each SfToolbarItem drops its View, so the icon and separator views built by
                // AddItems are no longer held by the items once the collection is cleared.
                for (int i = 0; i < this.ScrollableToolbar.Items.Count; i++)
                {
                    if (this.ScrollableToolbar.Items[i] is SfToolbarItem toolbarItem)
                    {
                        // Clear the View reference
                        if (toolbarItem.View != null)
                        {
                            toolbarItem.View = null;
                        }
                    }
                }

                this.ScrollableToolbar.Items.Clear();
            }

            // The visual children and the toolbar's own Clear are handled separately from Items,
            // so both the item list and any child views are emptied.
            this.ScrollableToolbar?.Children.Clear();

            this.ScrollableToolbar?.Clear();

            // The platform handler is disconnected first, while it is still attached, and only
            // then is Handler set to null.
            this.ScrollableToolbar?.Handler?.DisconnectHandler();

            if (this.ScrollableToolbar != null)
            {
                // Set Handler to null to break reference from parent Grid.Children
                this.ScrollableToolbar.Handler = null;
            }

            // After Dispose the field is nulled, so later calls here that guard on
            // ScrollableToolbar, such as ChangeVisibility's IsVisible step, skip their work.
            this.ScrollableToolbar?.Dispose();
            this.ScrollableToolbar = null;

            // Clear FixedToolbar items and their views
            if (this.FixedToolbar?.Items != null)
            {
                // The fixed toolbar gets the same release of item views as the scrollable one, but
                // it is only cleared and dropped, not disconnected or disposed.
                for (int i = 0; i < this.FixedToolbar.Items.Count; i++)
                {
                    if (this.FixedToolbar.Items[i] is SfToolbarItem toolbarItem)
                    {
                        // Clear the View reference
                        if (toolbarItem.View != null)
                        {
                            toolbarItem.View = null;
                        }
                    }
                }

                this.FixedToolbar.Items.Clear();
            }
            
            this.FixedToolbar?.Clear();
            this.FixedToolbar = null;
            // The overlay toolbar follows the same pattern as the fixed toolbar: its item views
            // are released, its items cleared, and the field nulled.
            if (this.OverlayToolbar?.Items != null)
            {
                for (int i = 0; i < this.OverlayToolbar.Items.Count; i++)
                {
                    if (this.OverlayToolbar.Items[i] is SfToolbarItem toolbarItem)
                    {
                        // Clear the View reference
                        if (toolbarItem.View != null)
                        {
                            toolbarItem.View = null;
                        }
                    }
                }

                this.OverlayToolbar.Items.Clear();
            }

            this.OverlayToolbar?.Clear();
            this.OverlayToolbar = null;
            // The fixed view and the remembered pressed icon are dropped last, so the touch
            // handler's state no longer points into the cleared toolbars.
            this.FixedToolbarView = null;
            this.iconView = null;
        }

        /// <summary>
        /// Adds the items to the toolbar.
        /// </summary>
        /// <param name="items">A dictionary that contains the icon and name of the items.</param>
        /// <param name="isLeft">Boolean that checks the icons should be added to the start of the toolbar or not.</param>
        internal void AddItems(Dictionary<string, (string, Color?)> items, bool isLeft)
        {
            // Each entry yields one view that is registered twice: as an SfToolbarItem in
            // ScrollableToolbar and as a ToolbarItem in Items. Both carry the key as their name,
            // so taps and tooltips can be dispatched by it.
            foreach (var item in items)
            {
                View? itemView;
                // The test is on the icon text, not the key, so any entry whose icon is
                // "Separator" becomes a divider whatever its key. The 20.5 top and bottom margins
                // leave the divider shorter than the button row.
                if (item.Value.Item1.Equals("Separator"))
                {
                    itemView = new SeparatorView(true);
                    itemView.Background = this.pdfViewer!.MobileSeparatorColor;
                    itemView.Margin = new Thickness(0, 20.5, 0, 20.5);
                }
                else
                {
                    // Only the two color buttons receive the viewer's
                    // SecondaryAnnotationToolbarViewModel. Because of the null-forgiving
                    // operators, the viewer and its view model must exist before a toolbar with
                    // these keys is built.
                    if (item.Key.Equals("FillColor") || item.Key.Equals("StokeColor"))
                    {
                        itemView = new ToolbarButtonIcon(item.Value.Item1, item.Value.Item2, this.pdfViewer!.SecondaryAnnotationToolbarViewModel!);
                    }
                    else
                    {
                        itemView = new ToolbarButtonIcon(item.Value.Item1, item.Value.Item2, null);
                    }

                    // Buttons get 4 units of horizontal and 12 units of vertical margin, against
                    // the separators' zero horizontal and 20.5 vertical.
                    itemView.Margin = new Thickness(4, 12, 4, 12);
                }

                if (isLeft)
                {
                    // The pattern match requires both ScrollableToolbar and its Items to be
                    // non-null. Without them the view is still built and added to Items below, but
                    // it never appears in the scrollable row.
                    if (this.ScrollableToolbar is { Items: not null })
                    {
                        this.ScrollableToolbar.Items.Add(new SfToolbarItem()
                        {
                            View = itemView,
                            Alignment = ToolbarItemAlignment.Start,
                            Name = item.Key,
                        });
                    }

                    if (item.Key.Equals("SecondaryAnnotationBackIcon"))
                    {
                        // In a right-to-left layout the back glyph is rotated 180 degrees, so it
                        // points the other way to match the reversed order of the row.
                        if (this.pdfViewer!.FlowDirection == FlowDirection.RightToLeft)
                        {
                            itemView.Rotation = 180;
                        }
                    }

                    // These start entries are hidden on creation. The flag lives on the view
                    // itself, so code that later sets IsVisible on that same view, through either
                    // registration, shows it.
                    if (item.Key.Equals("TextColor") || item.Key.Equals("TextSize") || item.Key.Equals("TextPropertySeparator") || item.Key.Equals("AnnotationType") || item.Key.Equals("BorderStyle") || item.Key.Equals("Signature"))
                    {
                        itemView!.IsVisible = false;
                    }
                }
                else
                {
                    if (this.ScrollableToolbar is { Items: not null })
                    {
                        this.ScrollableToolbar.Items.Add(new SfToolbarItem()
                        {
                            View = itemView,
                            Alignment = ToolbarItemAlignment.End,
                            Name = item.Key,
                        });
                    }

                    // These end entries are hidden on creation in the same way; Thickness and
                    // StokeColor are the only end entries left visible.
                    if (item.Key.Equals("FillColor") || item.Key.Equals("Edit") || item.Key.Equals("Notes") || item.Key.Equals("DeleteSeparator") || item.Key.Equals("Delete") || item.Key.Equals("TextFillColor") || item.Key.Equals("Opacity"))
                    {
                        itemView!.IsVisible = false;
                    }
                }

                // The same itemView instance is wrapped again here, so Items and ScrollableToolbar
                // refer to one view, and a visibility change made through either is seen by both.
                ToolbarItem toolbarItem = new ToolbarItem(itemView, item.Key);

                // Items is accessed null-conditionally: if it were null, the item would still
                // appear in ScrollableToolbar but be missing from Items.
                this.Items?.AddExistingItem(toolbarItem);
            }
        }

        /// <summary>
        /// Gets the annotation border icon.
        /// </summary>
        /// <returns>Returns the border of the icon.</returns>
        private string? GetBorderStyleIcon()
        {
            // This runs during construction, yet the type test sees the runtime subclass because
            // an object's type is fixed before any constructor body runs. Only the polygon toolbar
            // gets the cloud border icon; every other type returns null and gets no BorderStyle
            // item.
            string? fontIcon = null;
            if (this is PolygonSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Cloud;
            }

            return fontIcon;
        }

        /// <summary>
        /// Gets the annotation icon.
        /// </summary>
        /// <returns>Returns the annotation icon.</returns>
        private string? GetAnnotationIcon()
        {
            // Uses the same runtime type test as GetBorderStyleIcon, with checks run in order so
            // the first matching type wins. A type matching none of them, including this base
            // class itself, returns null, and the constructor then adds no AnnotationType item.
            string? fontIcon = null;
            if (this is RectangleSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Rectangle;
            }
            else if (this is CircleSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Circle;
            }
            else if (this is LineSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Line;
            }
            else if (this is ArrowSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Arrow;
            }
            else if (this is PolylineSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Polyline;
            }
            else if (this is PolygonSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Polygon;
            }
            else if (this is HighlightAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Highlight;
            }
            else if (this is StrikeOutAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.StrikeThrough;
            }
            else if (this is UnderlineAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Underline;
            }
            else if (this is SquigglyAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Squiggly;
            }
            else if (this is InkSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Ink;
            }
            else if (this is StickyNoteSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.StickyNoteIcons;
            }
            else if (this is EraserSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Eraser;
            }
            else if (this is StampSecondaryAnnotationToolbarView)
            {
                fontIcon = ToolbarMaterialFontName.Stamp;
            }

            return fontIcon;
        }

        /// <summary>
        /// Handles the toolbar item long press event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ToolbarItemLongPressedEventArgs"/> instance containing the event data.</param>
        private void SecondaryAnnotationToolbar_LongPressed(object? sender, ToolbarItemLongPressedEventArgs e)
        {
            // Items without a view have nothing to anchor a tooltip to, so they are ignored.
            if (e.ToolbarItem?.View == null)
            {
                return;
            }

            // AnnotationType is the only key excluded from tooltips. Every other key, including
            // those for hidden items, is passed on as its own tooltip key.
            if (!e.ToolbarItem.Name.Equals("AnnotationType"))
            {
                this.ShowTooltip(e.ToolbarItem, e.ToolbarItem.Name);
            }
        }

        /// <summary>
        /// Show tooltip for the toolbar items.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="toolTip">The tool tip.</param>
        private void ShowTooltip(SfToolbarItem? item, string toolTip)
        {
            // item is dereferenced with the null-forgiving operator, so callers must pass a
            // non-null item; the long-press handler passes one only after checking its View.
            View? view = null;
            if (item!.View != null)
            {
                view = item.View;
            }

            // Some keys are renamed to the resource key used for lookup, for example "StokeColor"
            // becomes "Stroke" and "Notes" becomes "Note"; all other keys are used unchanged.
            if (toolTip == "SecondaryAnnotationBackIcon")
            {
                toolTip = "Back";
            }
            else if (toolTip == "Notes")
            {
                toolTip = "Note";
            }
            else if (toolTip == "TextSize")
            {
                toolTip = "FontSize";
            }
            else if (toolTip == "FillColor")
            {
                toolTip = "Fill";
            }
            else if (toolTip == "StokeColor")
            {
                toolTip = "Stroke";
            }

            // Without a bottom toolbar grid or a view, the anchor stays at 0,0. With both, y is
            // the top edge of the bottom toolbar area: an 800-high viewer with a 120-high bottom
            // grid gives y = 680. x is the item's X within its parent.
            double x = 0, y = 0;
            if (this.pdfViewer!.BottomToolbarGridViewMobile != null && view != null)
            {
                y = this.pdfViewer.Height - this.pdfViewer!.BottomToolbarGridViewMobile.Height;
                x = view!.X;
            }

            // If the lookup returns null or an empty string, the key itself is shown as the
            // tooltip text.
            string tooltipText = SfPdfViewerResources.GetLocalizedString(toolTip);
            if (string.IsNullOrEmpty(tooltipText))
            {
                tooltipText = toolTip;
            }

            SfToolbar? scrollableToolbar = this.ScrollableToolbar;

            // Orientation decides placement: on a horizontal toolbar the tooltip goes to the right
            // of the item. Any other case, including a missing toolbar, places it below-left.
            bool isHorizontalOrientation = scrollableToolbar?.Orientation == ToolbarOrientation.Horizontal;

            if (view is not null)
            {
                Rect rect = new Rect
                {
                    X = x,
                    Y = y,
                    Width = view.Width,
                    Height = view.Height,
                };

                // In a right-to-left layout the rectangle is mirrored across the viewer width: a
                // width of 400, an X of 50 and an item width of 40 give X = 400 - (50 + 40) = 310.
                if (this.pdfViewer.FlowDirection == FlowDirection.RightToLeft)
                {
                    rect.X = this.pdfViewer.Width - (rect.X + rect.Width);
                }

                TooltipPosition position = isHorizontalOrientation ? TooltipPosition.Right : TooltipPosition.BelowLeft;

                this.pdfViewer.ShowToolTip(tooltipText, rect, position);
            }
        }

        /// <summary>
        /// Toolbar touch events for mobile. This will provide the touch effect to the icon.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments for toolbar item touch interaction.</param>
        private void SecondaryAnnotationToolbar_Touch(object? sender, ToolbarItemTouchInteractionEventArgs? e)
        {
            // The previously touched icon is reset first, so only one icon at a time shows the
            // pressed color even when touch moves from one item to another. Views with a Style are
            // never repainted, which leaves their background to the style.
            if (this.iconView != null)
            {
                if (this.iconView is { Style: null })
                {
                    this.iconView.BackgroundColor = Colors.Transparent;
                }
            }

            // The touched view replaces the remembered one even when it is null, so a touch event
            // without a view just clears the old highlight.
            this.iconView = e?.ToolbarItem?.View;

            // Only a Pressed action on an enabled view paints the pressed color. Any other pointer
            // action, or a disabled view, resets the background to transparent.
            if (this.iconView != null && e != null && e.PointerActions == ToolbarItemPointerActions.Pressed && this.iconView.IsEnabled)
            {
                if (this.iconView is { Style: null })
                {
                    this.iconView.BackgroundColor = this.pdfViewer?.MobileToolbarIconIsPressedColor;
                }
            }
            else if (this.iconView != null)
            {
                if (this.iconView is { Style: null })
                {
                    this.iconView.BackgroundColor = Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Even handling for Toolbar item tapped.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ToolbarTappedEventArgs"/> instance containing the event data.</param>
        private void SecondaryAnnotationToolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
        {
            // Every dispatch below is keyed on the tapped item's name, which is the dictionary key
            // from the constructor; a tap on an item without a name does nothing.
            string? name = e.NewToolbarItem?.Name;
            if (name == null)
            {
                return;
            }

            if (e?.NewToolbarItem?.View != null)
            {
                // On each tap the item's view gets its key as accessibility text.
                e.NewToolbarItem.View.SetAccessibility(name, "", SemanticHeadingLevel.None);
            }

            // Back leaves annotation editing. It clears the annotation mode, deselects the current
            // annotation, and hides the more-options layout, the slider and palette rows and their
            // mode flags, before showing a parent toolbar again.
            if (name.Equals("SecondaryAnnotationBackIcon") && this.pdfViewer != null)
            {
                this.pdfViewer.AnnotationMode = AnnotationMode.None;
                this.pdfViewer.DeselectAnnotation(this.pdfViewer.SelectedAnnotation);
                if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                if (this.pdfViewer.SliderToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsFillOpacityToolbarVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                }

                if (this.pdfViewer.ColorToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                }

                // Undo and redo views on every TopToolbarView in the viewer's Toolbars are hidden
                // only when this toolbar was still showing; a tap while it is already hidden skips
                // this step.
                if (this.ScrollableToolbar != null && this.ScrollableToolbar.IsVisible)
                {
                    this.ScrollableToolbar.IsVisible = false;
                    for (int i = 0; i < this.pdfViewer!.Toolbars?.Count; i++)
                    {
                        if (this.pdfViewer.Toolbars[i] is TopToolbarView topToolbarView)
                        {
                            if (topToolbarView?.UndoView?.View != null)
                            {
                                topToolbarView.UndoView.View.IsVisible = false;
                            }

                            if (topToolbarView?.RedoView?.View != null)
                            {
                                topToolbarView.RedoView.View.IsVisible = false;
                            }
                        }
                    }
                }

                // This toolbar's Name selects which parent toolbar is rendered again: the six
                // shape edit toolbars return to the shape annotations toolbar.
                if (this.Name != null && (this.Name.Equals("RectangleAnnotationEditToolbar") || this.Name.Equals("CircleAnnotationEditToolbar") || this.Name.Equals("LineAnnotationEditToolbar") || this.Name.Equals("ArrowAnnotationEditToolbar") || this.Name.Equals("PolygonAnnotationEditToolbar") || this.Name.Equals("PolylineAnnotationEditToolbar")))
                {
                    this.pdfViewer?.RenderToolbarView(this.pdfViewer.ShapeAnnotationsToolbarViewMobile, true);

                    if (this.pdfViewer != null && this.pdfViewer.ShapeAnnotationsToolbarViewMobile != null &&
                        this.pdfViewer.ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd != null &&
                        this.pdfViewer.ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart != null)
                    {
                        // The start indicator is shown in a right-to-left layout and the end
                        // indicator otherwise; the other one is hidden.
                        if (this.pdfViewer.FlowDirection == FlowDirection.RightToLeft)
                        {
                            this.pdfViewer.ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.IsVisible = false;
                            this.pdfViewer.ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart.IsVisible = true;
                        }
                        else
                        {
                            this.pdfViewer.ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.IsVisible = true;
                            this.pdfViewer.ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart.IsVisible = false;
                        }
                    }
                }

                // The four text markup edit toolbars return to the text markup toolbar; any other
                // Name renders no parent toolbar here.
                if (this.Name != null && (this.Name.Equals("HighlightAnnotationEditToolbar") || this.Name.Equals("StrikeOutAnnotationEditToolbar") || this.Name.Equals("UnderlineAnnotationEditToolbar") || this.Name.Equals("SquigglyAnnotationEditToolbar")))
                {
                    this.pdfViewer?.RenderToolbarView(this.pdfViewer.TextMarkupToolbarViewMobile, true);
                }

                // The sticky note icon row is hidden here, as it is in most other branches, so it
                // does not stay open after leaving.
                if (this.pdfViewer?.StickyNoteIconsViewMobile != null && this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                    this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
            }
            else if (this.pdfViewer != null && (name.Equals("Thickness") || name.Equals("TextSize")))
            {
                // Thickness and TextSize share one SliderToolbarView on the viewer, created on
                // first use and reused afterwards. Its mode flags decide which slider it shows.
                if (this.pdfViewer.SliderToolbarViewMobile == null)
                {
                    this.pdfViewer.SliderToolbarViewMobile = new SliderToolbarView(this.pdfViewer);
                }

                // Opening a slider closes the color palette row first, so the two rows are not
                // shown together.
                if (this.pdfViewer?.ColorToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                }

                if (this.pdfViewer?.SliderToolbarViewMobile?.FixedToolbarView != null)
                {
                    // All slider and color-text modes other than the tapped one are cleared before
                    // the requested mode is set.
                    this.pdfViewer.SliderToolbarViewMobile.IsFillOpacityToolbarVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsStrokeOpacityToolbarVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsFreeTextFontColorPalatteVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsFreetextFillColorChanging = false;

                    if (name.Equals("Thickness"))
                    {
                        this.pdfViewer.SliderToolbarViewMobile.IsTextSizeToolbarVisible = false;
                        this.pdfViewer.SliderToolbarViewMobile.IsThicknessToolbarVisible = true;
                    }
                    else if (name.Equals("TextSize"))
                    {
                        if (this.pdfViewer.ColorToolbarViewMobile != null)
                        {
                            this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging = false;
                        }

                        this.pdfViewer.SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                        this.pdfViewer.SliderToolbarViewMobile.IsTextSizeToolbarVisible = true;
                    }

                    // On first use the slider row is placed into ToolbarGridView once:
                    // bottom-aligned, 64 high, spanning three rows, shown, and loaded with values.
                    // IsAddedInView prevents the same view from being added to the grid twice.
                    if (!this.pdfViewer.SliderToolbarViewMobile.IsAddedInView)
                    {
                        this.pdfViewer.SliderToolbarViewMobile.IsAddedInView = true;
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView!.VerticalOptions = LayoutOptions.End;
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.HeightRequest = 64;
                        Grid.SetRowSpan(this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView, 3);
                        this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView);
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = true;
                        this.pdfViewer.SliderToolbarViewMobile.SetSliderValues();
                    }
                    else
                    {
                        // Later taps toggle the row's visibility, and slider values are refreshed
                        // only when it becomes visible.
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = !this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible;

                        if (this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible)
                            this.pdfViewer.SliderToolbarViewMobile.SetSliderValues();
                    }

                    if (this.pdfViewer.ColorToolbarViewMobile != null)
                    {
                        this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                        this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                    }

                    // The 64 bottom margin lifts the bottom-aligned row 64 units above the grid's
                    // bottom edge.
                    this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.Margin = new Thickness(0, 0, 0, 64);
                }

                if (this.pdfViewer?.StickyNoteIconsViewMobile != null && this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                    this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
            }
            else if (this.pdfViewer != null && (name.Equals("StokeColor") || name.Equals("FillColor") || name.Equals("TextFillColor") || name.Equals("TextColor")))
            {
                // All four color buttons share one ColorToolbarView, created on first use. Its
                // four flags record which color the palette is editing.
                if (this.pdfViewer.ColorToolbarViewMobile == null)
                {
                    this.pdfViewer.ColorToolbarViewMobile = new ColorToolbarView(this.pdfViewer);
                }

                if (this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView != null)
                {
                    // On first use the palette is added to the grid once, with the same placement
                    // as the slider row, and shown.
                    if (!this.pdfViewer.ColorToolbarViewMobile.IsAddedInView)
                    {
                        this.pdfViewer.ColorToolbarViewMobile.IsAddedInView = true;
                        this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.VerticalOptions = LayoutOptions.End;
                        this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.HeightRequest = 64;
                        Grid.SetRowSpan(this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView, 3);
                        this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.Margin = new Thickness(0, 0, 0, 64);
                        this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView);
                        this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = true;
                    }
                    else
                    {
                        // If the slider row is open, it is closed and the palette is forced
                        // hidden, so the toggle below always ends with the palette visible.
                        // Switching from a slider to a color button therefore opens the palette.
                        if (this.pdfViewer.SliderToolbarViewMobile?.FixedToolbarView != null && this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible)
                        {
                            this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                            if (this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible)
                            {
                                this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                            }
                        }
                        else
                        {
                            // With no slider open, a tap on a color button other than the active
                            // one toggles here and again below, leaving the palette open while the
                            // mode switches. A tap on the active button toggles only below, which
                            // closes the palette. Example: with the palette open for stroke,
                            // tapping FillColor hides and re-shows it and then sets the fill flag.
                            if ((name.Equals("StokeColor") && (this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible || this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging || this.pdfViewer.ColorToolbarViewMobile.IsFreetextFillColorChanging))
                                    || (name.Equals("FillColor") && (this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible || this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging || this.pdfViewer.ColorToolbarViewMobile.IsFreetextFillColorChanging))
                                    || (name.Equals("TextColor") && (this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible || this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible || this.pdfViewer.ColorToolbarViewMobile.IsFreetextFillColorChanging))
                                    || (name.Equals("TextFillColor") && (this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible || this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible || this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging)))
                            {
                                this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = !this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible;
                            }
                        }

                        this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = !this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible;
                    }
                }

                // Each color key toggles its own flag and clears the other three, so at most one
                // color mode is set. Tapping the same key twice turns its mode off again as the
                // palette closes.
                if (name.Equals("StokeColor"))
                {
                    this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = !this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible;
                    this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFreetextFillColorChanging = false;
                }

                if (name.Equals("FillColor"))
                {
                    this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = !this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible;
                    this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFreetextFillColorChanging = false;
                }

                if (name.Equals("TextColor"))
                {
                    this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging = !this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging;
                    this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFreetextFillColorChanging = false;
                    // TextColor also clears the slider's text-size mode.
                    if (this.pdfViewer.SliderToolbarViewMobile != null)
                    {
                        this.pdfViewer.SliderToolbarViewMobile.IsTextSizeToolbarVisible = false;
                    }
                }

                if (name.Equals("TextFillColor"))
                {
                    this.pdfViewer.ColorToolbarViewMobile.IsFreetextFillColorChanging = !this.pdfViewer.ColorToolbarViewMobile.IsFreetextFillColorChanging;
                    this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFreetextFontColorChanging = false;
                }

                // Opening or switching the palette hides the sticky note icon row.
                if (this.pdfViewer?.StickyNoteIconsViewMobile != null && this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                    this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
            }
            else if (this.pdfViewer != null && name.Equals("Notes"))
            {
                // The sticky note icon toolbar is created once and registered in the viewer's
                // Toolbars list.
                if (this.pdfViewer.StickyNoteIconsViewMobile == null)
                {
                    this.pdfViewer.StickyNoteIconsViewMobile = new StickyNoteIconsToolbarView(this.pdfViewer);
                    this.pdfViewer.Toolbars?.Add(this.pdfViewer.StickyNoteIconsViewMobile);
                }

                // The row is placed or toggled only when the StickyNoteIconsToolbarView itself is
                // visible and has a ScrollableToolbar. On first use it is added to the grid like
                // the other pop-up rows; later taps toggle it.
                if (this.pdfViewer.StickyNoteIconsViewMobile.IsVisible && this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                {
                    if (!this.pdfViewer.StickyNoteIconsViewMobile.IsAddedInView)
                    {
                        this.pdfViewer.StickyNoteIconsViewMobile.IsAddedInView = true;
                        this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.VerticalOptions = LayoutOptions.End;
                        this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.HeightRequest = 64;
                        Grid.SetRowSpan(this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar, 3);
                        this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.Margin = new Thickness(0, 0, 0, 64);
                        this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar);
                        this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = true;
                    }
                    else if (this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                    {
                        this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = !this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible;
                    }
                }

                // Opening the note icon row closes the palette and slider rows and resets some of
                // their mode flags.
                if (this.pdfViewer.ColorToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                }

                if (this.pdfViewer.SliderToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsFillOpacityToolbarVisible = false;
                }
            }
            else if (name.Equals("Delete") && this.pdfViewer != null && this.pdfViewer.SelectedAnnotation != null)
            {
                // Delete runs only with a selected annotation, and every pop-up row is closed
                // before the annotation is removed.
                if (this.pdfViewer.ColorToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                }

                if (this.pdfViewer.SliderToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsFillOpacityToolbarVisible = false;
                }

                if (this.pdfViewer.StickyNoteIconsViewMobile != null && this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                    this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                // After removal, the edit toolbar for the current annotation mode is rendered
                // again through RenderCurrentAnnotationToolbar.
                this.pdfViewer.RemoveAnnotation(this.pdfViewer.SelectedAnnotation);
                this.RenderCurrentAnnotationToolbar();
            }
            else if (name.Equals("Edit") && this.pdfViewer?.SelectedAnnotation != null)
            {
                // Edit also requires a selected annotation. It calls the viewer's
                // StickyNoteEditLayout before closing the pop-up rows.
                this.pdfViewer.StickyNoteEditLayout();
                if (this.pdfViewer.StickyNoteIconsViewMobile != null && this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                    this.pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;

                if (this.pdfViewer.ColorToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                    this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                }

                if (this.pdfViewer.SliderToolbarViewMobile?.FixedToolbarView != null)
                {
                    this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsFillOpacityToolbarVisible = false;
                }
            }

            // Opacity is checked outside the else-if chain, but since a name equals only one key,
            // this never runs together with another branch.
            if (this.pdfViewer != null && name.Equals("Opacity"))
            {
                // Opacity uses the same SliderToolbarView as Thickness and TextSize, switched to
                // fill-opacity mode.
                if (this.pdfViewer.SliderToolbarViewMobile == null)
                {
                    this.pdfViewer.SliderToolbarViewMobile = new SliderToolbarView(this.pdfViewer);
                }

                if (this.pdfViewer?.SliderToolbarViewMobile?.FixedToolbarView != null)
                {
                    if (this.pdfViewer.ColorToolbarViewMobile?.FixedToolbarView != null)
                    {
                        this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                        this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                        this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                    }

                    this.pdfViewer.SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                    this.pdfViewer.SliderToolbarViewMobile.IsFillOpacityToolbarVisible = true;
                    // On first use the row is added to the grid with the same placement as the
                    // other slider paths, and its slider values are loaded.
                    if (!this.pdfViewer.SliderToolbarViewMobile.IsAddedInView)
                    {
                        this.pdfViewer.SliderToolbarViewMobile.IsAddedInView = true;
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.VerticalOptions = LayoutOptions.End;
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.HeightRequest = 64;
                        Grid.SetRowSpan(this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView, 3);
                        this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView);
                        this.pdfViewer.SliderToolbarViewMobile.SetSliderValues();
                    }
                    else
                    {
                        // Later taps toggle the row, and values are refreshed only when it becomes
                        // visible.
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = !this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible;
                        if (this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible)
                            this.pdfViewer.SliderToolbarViewMobile.SetSliderValues();
                    }

                    this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.Margin = new Thickness(0, 0, 0, 64);
                }
            }
        }

        /// <summary>
        /// To render the current annotation toolbar.
        /// </summary>
        private void RenderCurrentAnnotationToolbar()
        {
            // Renders again the edit toolbar that matches the viewer's current AnnotationMode, if
            // that toolbar exists. Square maps to the rectangle toolbar, and modes not listed
            // here, such as None, render nothing. Each test is independent, but the mode holds one
            // value, so at most one toolbar is rendered.
            if (this.pdfViewer != null)
            {
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Highlight && this.pdfViewer.HighlightEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.HighlightEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Underline && this.pdfViewer.UnderlineEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.UnderlineEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.StrikeOut && this.pdfViewer.StrikeOutEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.StrikeOutEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Squiggly && this.pdfViewer.SquigglyEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.SquigglyEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Square && this.pdfViewer.RectangleEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.RectangleEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Arrow && this.pdfViewer.ArrowEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.ArrowEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Circle && this.pdfViewer.CircleEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.CircleEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Line && this.pdfViewer.LineEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.LineEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Polygon && this.pdfViewer.PolygonEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.PolygonEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Polyline && this.pdfViewer.PolylineEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.PolylineEditToolbarViewMobile, true);
                if (this.pdfViewer.AnnotationMode == AnnotationMode.Ink && this.pdfViewer.InkEditToolbarViewMobile != null)
                    this.pdfViewer.RenderToolbarView(this.pdfViewer.InkEditToolbarViewMobile, true);
            }
        }

        /// <summary>
        /// Change the visibility of the toolbar.
        /// </summary>
        /// <param name="isVisible">Boolean that specifies the visibility of the toolbar.</param>
        internal override void ChangeVisibility(bool isVisible)
        {
            // Only ScrollableToolbar's visibility is changed. When hiding, it is also removed from
            // ToolbarGridView's children; showing only sets IsVisible and does not add it back to
            // the grid.
            if (this.ScrollableToolbar != null)
                this.ScrollableToolbar.IsVisible = isVisible;

            if (this.pdfViewer?.ToolbarGridView != null)
            {
                if (!isVisible)
                {
                    this.pdfViewer.ToolbarGridView.Children.Remove(this.ScrollableToolbar);
                }
            }
        }
    }
}
