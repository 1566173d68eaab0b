/*
 * Builds the mobile text-markup toolbar for the PDF viewer: an overlay toolbar holding a back icon
 * and four markup buttons (Highlight, Underline, StrikeOut, Squiggly). The constructor fills a
 * name-to-icon dictionary and hands it to AddItems, which wires the back icon's tap gesture and
 * the overlay's Tapped and touch events. Tapping a markup item creates the matching edit toolbar
 * on the viewer the first time, registers it in the viewer's Toolbars, and sets AnnotationMode.
 * The back icon resets the mode to None and hides the overlay. ChangeVisibility toggles the
 * overlay, and DisposeItem tears down all three toolbars and leaves their references null.
 */
namespace Syncfusion.Maui.PdfViewer
{
    using Syncfusion.Maui.Buttons;
    using Syncfusion.Maui.Core;
    using Syncfusion.Maui.Toolbar;
    using System;
    using System.Collections.Generic;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Devices;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Layouts;
    using Syncfusion.Pdf;
    using Syncfusion.Pdf.Graphics;
    using Syncfusion.Pdf.Parsing;

    internal class TextMarkupToolbarView : Toolbar
    {
        /// <summary>
        /// Viewer that owns this toolbar; the handlers use it to reach sibling toolbars and to set
        /// AnnotationMode. It is only assigned in the constructor.
        /// </summary>
        SfPdfViewer pdfViewer;
        public TextMarkupToolbarView(SfPdfViewer e)
        {
            pdfViewer = e;
            this.Name = "TextMarkupToolbar";
            // The overlay must exist before AddItems runs, because AddItems skips the back icon
            // and all overlay item adds when OverlayToolbar is null.
            OverlayToolbar = new SfOverlayToolbar();
            this.Items = new ToolbarItemCollection(this);
            // The keys become item names, and TextMarkupToolbar_Tapped matches them by exact
            // string, so a renamed key here must also change there.
            Dictionary<string, (string, Color)> TextMarkupToolbarItems = new Dictionary<string, (string, Color)>();
            TextMarkupToolbarItems.Add("TextMarkupToolbarBackIcon", (ToolbarMaterialFontName.BackIcon, null));
            TextMarkupToolbarItems.Add("Highlight", (ToolbarMaterialFontName.Highlight, null));
            TextMarkupToolbarItems.Add("Underline", (ToolbarMaterialFontName.Underline, null));
            TextMarkupToolbarItems.Add("StrikeOut", (ToolbarMaterialFontName.StrikeThrough, null));
            TextMarkupToolbarItems.Add("Squiggly", (ToolbarMaterialFontName.Squiggly, null));
            AddItems(TextMarkupToolbarItems);
            ((VisualElement)OverlayToolbar).Background = (Brush)pdfViewer.MobileToolbarBackgroundColor;
        }
        /// <summary>
        /// For each of the scrollable, fixed and overlay toolbars, this detaches every item's View,
        /// then clears the items and nulls the reference. A second call finds all references null
        /// and does nothing.
        /// </summary>
        internal void DisposeItem()
        {
            if (ScrollableToolbar?.Items != null)
            {
                for (int i = 0; i < ScrollableToolbar.Items.Count; i++)
                {
                    if (ScrollableToolbar.Items[i] is SfToolbarItem item && item.View != null)
                    {
                        item.View = null;
                    }
                }
            }
            ScrollableToolbar?.Items?.Clear();
            ScrollableToolbar?.Clear();
            ScrollableToolbar = null;
            if (FixedToolbar?.Items != null)
            {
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
            FixedToolbar = null;
            if (OverlayToolbar?.Items != null)
            {
                for (int i = 0; i < OverlayToolbar.Items.Count; i++)
                {
                    if (OverlayToolbar.Items[i] is SfToolbarItem item && item.View != null)
                    {
                        item.View = null;
                    }
                }
            }
            OverlayToolbar?.Items?.Clear();
            // The overlay gets extra teardown beyond the other two: it is disposed, its children
            // are cleared, and its handler is disconnected.
            OverlayToolbar?.Dispose();
            OverlayToolbar?.Children.Clear();
            OverlayToolbar?.Clear();
            OverlayToolbar?.Handler?.DisconnectHandler();
            // After disconnecting, the handler reference is cleared as well, so the overlay no
            // longer points at a platform handler.
            if (OverlayToolbar != null) OverlayToolbar.Handler = null;
            OverlayToolbar = null;
            FixedToolbarView = null;
        }
        /// <summary>
        /// Each entry becomes either the overlay's back icon or a centered overlay item. The same
        /// icon view is also registered in this toolbar's Items.
        /// </summary>
        internal void AddItems(Dictionary<string, (string, Color)> e)
        {
            foreach (KeyValuePair<string, (string, Color)> item in e)
            {
                ToolbarButtonIcon toolbarIcon = new ToolbarButtonIcon(item.Value.Item1, item.Value.Item2, null);
                // The back icon is not added as an item. It becomes the overlay's BackIcon and
                // gets its own tap recognizer. If OverlayToolbar is null, this test fails, so the
                // back entry takes the else branch and is added to Items like a normal button.
                if (item.Key.Equals("TextMarkupToolbarBackIcon") && OverlayToolbar != null)
                {
                    OverlayToolbar.BackIcon = toolbarIcon;
                    // In right-to-left layouts, the back icon is turned 180 degrees so it points
                    // the other way.
                    if (pdfViewer.FlowDirection == FlowDirection.RightToLeft) OverlayToolbar.BackIcon.Rotation = (double)180;
                    TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
                    OverlayToolbar.BackIcon.GestureRecognizers.Add(tapGestureRecognizer);
                }
                else
                {
                    // Tablets get 49 units of horizontal padding on each side. Phones get 16 on
                    // the left and 20 on the right. Both use 12 on top and bottom.
                    toolbarIcon.Margin = DeviceInfo.Idiom == DeviceIdiom.Tablet ? new Thickness(49, 12, 49, 12) : new Thickness(16, 12, 20, 12);
                    OverlayToolbar?.Items?.Add(new SfToolbarItem()
                    {
                        View = toolbarIcon,
                        Alignment = ToolbarItemAlignment.Center,
                        Name = item.Key,
                    });
                    // The same toolbarIcon instance is shared by the overlay item and this
                    // ToolbarItem, so both refer to one view.
                    ToolbarItem icon = new ToolbarItem(toolbarIcon, item.Key);
                    Items?.AddExistingItem(icon);
                }
            }
            // The item events are subscribed once per AddItems call, after all entries are
            // processed.
            if (OverlayToolbar != null)
            {
                OverlayToolbar.Tapped += TextMarkupToolbar_Tapped;
                OverlayToolbar.ItemTouchInteraction += TextMarkupToolbar_Touch;
            }
        }
        /// <summary>
        /// Back-icon handler. It clears the annotation mode and hides the more-option layout. It
        /// hides the overlay through the viewer's TextMarkupToolbarViewMobile reference, not
        /// through this instance directly.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
        {
            pdfViewer.AnnotationMode = AnnotationMode.None;
            if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
            {
                pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
            if (pdfViewer.TextMarkupToolbarViewMobile?.OverlayToolbar != null && pdfViewer.TextMarkupToolbarViewMobile.OverlayToolbar.IsVisible)
            {
                pdfViewer.TextMarkupToolbarViewMobile.OverlayToolbar.IsVisible = false;
            }
        }
        /// <summary>
        /// Gives pressed feedback. A Pressed action paints the viewer's pressed color, and any
        /// other pointer action resets the background to transparent. Views that have a Style are
        /// left alone, so their styled background is kept.
        /// </summary>
        private void TextMarkupToolbar_Touch(object? sender, Syncfusion.Maui.Toolbar.ToolbarItemTouchInteractionEventArgs e)
        {
            View? view = e?.ToolbarItem?.View ?? null;
            if (view != null && e != null && e.PointerActions == ToolbarItemPointerActions.Pressed)
            {
                if (view != null && view.Style is null)
                {
                    view.BackgroundColor = pdfViewer?.MobileToolbarIconIsPressedColor;
                }
            }
            else if (view != null)
            {
                if (view != null && view.Style is null)
                {
                    view.BackgroundColor = Colors.Transparent;
                }
            }
        }
        /// <summary>
        /// Dispatches on the tapped item's name. A null name or a missing viewer returns early.
        /// Names that match no branch change nothing.
        /// </summary>
        private void TextMarkupToolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
        {
            string toolbarItemName = e.NewToolbarItem?.Name ?? null;
            if (toolbarItemName == null || pdfViewer == null)
            {
                return;
            }
            if (e?.NewToolbarItem?.View != null)
            {
                // The item name is set as the view's accessibility text on each tap.
                e.NewToolbarItem.View.SetAccessibility(toolbarItemName, "");
            }
            if (toolbarItemName.Equals("Highlight"))
            {
                // The edit toolbar is created once, stored on the viewer, and added to Toolbars
                // only at creation, so later taps reuse it without adding duplicates.
                if (pdfViewer.HighlightEditToolbarViewMobile == null)
                {
                    pdfViewer.HighlightEditToolbarViewMobile = new HighlightAnnotationToolbarView(pdfViewer);
                    pdfViewer.Toolbars?.Add(pdfViewer.HighlightEditToolbarViewMobile);
                }
                // The mode is set only after the edit toolbar exists. The more-option layout is
                // then hidden.
                pdfViewer.AnnotationMode = AnnotationMode.Highlight;
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                {
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                }
                return;
            }
            else if (toolbarItemName.Equals("Underline"))
            {
                if (pdfViewer.UnderlineEditToolbarViewMobile == null)
                {
                    pdfViewer.UnderlineEditToolbarViewMobile = new UnderlineAnnotationToolbarView(pdfViewer);
                    pdfViewer.Toolbars?.Add(pdfViewer.UnderlineEditToolbarViewMobile);
                }
                pdfViewer.AnnotationMode = AnnotationMode.Underline;
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                {
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                }
                return;
            }
            else if (toolbarItemName.Equals("StrikeOut"))
            {
                if (pdfViewer.StrikeOutEditToolbarViewMobile == null)
                {
                    pdfViewer.StrikeOutEditToolbarViewMobile = new StrikeOutAnnotationToolbarView(pdfViewer);
                    pdfViewer.Toolbars?.Add(pdfViewer.StrikeOutEditToolbarViewMobile);
                }
                pdfViewer.AnnotationMode = AnnotationMode.StrikeOut;
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                {
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                }
                return;
            }
            else if (toolbarItemName.Equals("Squiggly"))
            {
                // Same lazy create-and-register pattern as the other branches. As the last branch,
                // it needs no return.
                if (pdfViewer.SquigglyEditToolbarViewMobile == null)
                {
                    pdfViewer.SquigglyEditToolbarViewMobile = new SquigglyAnnotationToolbarView(pdfViewer);
                    pdfViewer.Toolbars?.Add(pdfViewer.SquigglyEditToolbarViewMobile);
                }
                pdfViewer.AnnotationMode = AnnotationMode.Squiggly;
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                {
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                }
            }
        }
        /// <summary>
        /// Passing false hides the overlay and removes it from the viewer's ToolbarGridView.
        /// Passing true only sets IsVisible and does not add the overlay back to the grid.
        /// </summary>
        internal override void ChangeVisibility(bool e)
        {
            if (OverlayToolbar != null)
            {
                OverlayToolbar.IsVisible = e;
            }
            if (this.pdfViewer?.ToolbarGridView != null)
            {
                if (!e)
                {
                    this.pdfViewer.ToolbarGridView.Children.Remove((IView)OverlayToolbar);
                }
            }
        }
    }
}
