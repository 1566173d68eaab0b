/*
 * Builds a mobile toolbar of sticky-note icon buttons for the PDF viewer, where tapping a button
 * applies that icon to the selected sticky note, or to the default for new notes, and then hides
 * the icon bar and the more-options layout. The constructor builds the buttons from a
 * name-to-glyph dictionary and wires tap, touch and property events on ScrollableToolbar. It then
 * creates two gradient grids in the viewer's ToolbarGridView that mark the toolbar's scrollable
 * edges. Scroll, parent and visibility changes toggle those edge grids. DisposeItem undoes the
 * wiring, empties the scrollable, fixed and overlay toolbars, and drops the edge grids.
 */
using System.ComponentModel;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Toolbar;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a toolbar with annotation properties.
    /// </summary>
    class StickyNoteIconsToolbarView : Toolbar
    {
        #region Fields

        /// <summary>
        /// Fade overlay at the right edge, shown while content lies beyond the right edge. It is
        /// created in ScrollableIndicator and set to null by DisposeItem, which is why every
        /// handler null-checks it.
        /// </summary>
        internal Grid ScrollableIndicatorEnd;

        /// <summary>
        /// Mirror of ScrollableIndicatorEnd for the left edge, shown once the toolbar has been
        /// scrolled away from its start.
        /// </summary>
        internal Grid ScrollableIndicatorStart;

        /// <summary>
        /// Viewer that supplies colours, the host grid, annotation settings and the current
        /// selection. Several members dereference it with the null-forgiving operator, so it must
        /// be non-null while this toolbar is live.
        /// </summary>
        private SfPdfViewer? pdfViewer; 
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of StickyNoteIconsToolbarView class
        /// </summary>
        public StickyNoteIconsToolbarView(SfPdfViewer? e)
        {
            Name = "StickyNoteIconsToolbar";
            pdfViewer = e;
            // Each key becomes the item name that StickyNoteIconsToolbar_Tapped matches with a
            // case-sensitive Equals. Renaming a key therefore needs the matching branch renamed
            // too, or the button does nothing beyond setting its accessibility text.
            var options = new Dictionary<string, string>();
            // Items must exist before AddItems runs, because AddItems adds to it through a
            // null-conditional call that would otherwise skip every item without an error.
            Items = new ToolbarItemCollection(this);
            options.Add("Note", ToolbarMaterialFontName.Notes);
            options.Add("Insert", ToolbarMaterialFontName.Insert);
            options.Add("Comment", ToolbarMaterialFontName.Comment);
            options.Add("Key", ToolbarMaterialFontName.Key);
            options.Add("Help", ToolbarMaterialFontName.Help);
            options.Add("Paragraph", ToolbarMaterialFontName.Paragraph);
            options.Add("New Paragraph", ToolbarMaterialFontName.NewParagraph);
            AddItems(options);
            // If ScrollableToolbar is null, no handlers are attached, and ScrollableIndicator
            // later skips adding the edge grids to the viewer.
            if (ScrollableToolbar != null)
            {
                ScrollableToolbar.Background = pdfViewer?.MobileToolbarBackgroundColor;
                ScrollableToolbar.Tapped += StickyNoteIconsToolbar_Tapped;
                ScrollableToolbar.ItemTouchInteraction += StickyNoteIconsToolbar_Touch;
                ScrollableToolbar.PropertyChanged += ScrollableToolbar_PropertyChanged;
            }

            // ScrollableIndicator reads pdfViewer!.ScrollableIndicatorColor, so a null viewer
            // passed to the constructor throws here despite the nullable parameter.
            ScrollableIndicator();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Undoes the constructor's setup. The edge grids are removed from the viewer grid first,
        /// then the handlers are detached, including ScrollChanged, which ScrollableIndicator
        /// attached. Each toolbar then has its item views detached and its collections cleared. The
        /// toolbar references end up null, so a second call finds nothing left to clear in them.
        /// </summary>
        internal void DisposeItem()
        {

            if (pdfViewer?.ToolbarGridView != null)
            {
                pdfViewer.ToolbarGridView.Children?.Remove(ScrollableIndicatorStart);
                pdfViewer.ToolbarGridView.Children?.Remove(ScrollableIndicatorEnd);
            }
            if (ScrollableToolbar != null)
            {
                ScrollableToolbar.Tapped -= StickyNoteIconsToolbar_Tapped;
                ScrollableToolbar.ItemTouchInteraction -= StickyNoteIconsToolbar_Touch;
                ScrollableToolbar.PropertyChanged -= ScrollableToolbar_PropertyChanged;
                ScrollableToolbar.ScrollChanged -= ScrollView_ScrollChanged;
            }

            if (ScrollableToolbar?.Items != null)
            {
                for (int i = 0; i < ScrollableToolbar.Items.Count; i++)
                {
                    // Clearing View detaches the shared ToolbarButtonIcon from its SfToolbarItem
                    // before the collection is emptied.
                    if (ScrollableToolbar.Items[i] is Syncfusion.Maui.Toolbar.SfToolbarItem toolbarItem && toolbarItem.View != null)
                    {
                        toolbarItem.View = null;
                    }
                }
            }

            ScrollableToolbar?.Items?.Clear();
            ScrollableToolbar?.Children.Clear();
            ScrollableToolbar?.Clear();
            // The platform handler is disconnected and cleared before Dispose, so the native view
            // is let go before the managed object is disposed.
            ScrollableToolbar?.Handler?.DisconnectHandler();
            if (ScrollableToolbar != null) ScrollableToolbar.Handler = null;
            ScrollableToolbar?.Dispose();
            ScrollableToolbar = null;

            if (FixedToolbar?.Items != null)
            {
                for (int i = 0; i < FixedToolbar.Items.Count; i++)
                {
                    if (FixedToolbar.Items[i] is Syncfusion.Maui.Toolbar.SfToolbarItem toolbarItem && toolbarItem.View != null)
                    {
                        toolbarItem.View = null;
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
                    if (OverlayToolbar.Items[i] is Syncfusion.Maui.Toolbar.SfToolbarItem toolbarItem && toolbarItem.View != null)
                    {
                        toolbarItem.View = null;
                    }
                }
            }

            OverlayToolbar?.Items?.Clear();
            OverlayToolbar?.Clear();
            OverlayToolbar = null;

            FixedToolbarView = null;
            // These grids were already removed from the viewer's grid at the top of this method,
            // so only their own contents are cleared here.
            ScrollableIndicatorEnd?.Children.Clear();
            ScrollableIndicatorEnd?.Clear();
            ScrollableIndicatorEnd = null;
            ScrollableIndicatorStart?.Children.Clear();
            ScrollableIndicatorStart?.Clear();
            ScrollableIndicatorStart = null;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Sets the starting state of the edge grids when the toolbar is attached or shown, before
        /// any scrolling happens. In right-to-left layout only the start grid shows while the
        /// toolbar is visible. In left-to-right layout only the end grid shows, and only while both
        /// this toolbar and the viewer's StickyNoteIconsViewMobile are visible. Hiding clears both
        /// grids. Once the user scrolls, ScrollView_ScrollChanged updates them.
        /// </summary>
        private void ScrollableToolbar_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Parent":
                case "IsVisible":
                    if (pdfViewer!.FlowDirection == Microsoft.Maui.FlowDirection.RightToLeft)
                    {
                        if (ScrollableIndicatorEnd != null && ScrollableIndicatorStart != null)
                        {
                            if (ScrollableToolbar != null && ScrollableToolbar.IsVisible)
                            {
                                ScrollableIndicatorEnd.IsVisible = false;
                                ScrollableIndicatorStart.IsVisible = true;
                            }
                            else
                            {
                                ScrollableIndicatorEnd.IsVisible = false;
                                ScrollableIndicatorStart.IsVisible = false;
                            }
                        }
                    }
                    else
                    {
                        // In left-to-right layout, a null StickyNoteIconsViewMobile leaves both
                        // grids unchanged rather than hiding them.
                        if (ScrollableIndicatorEnd != null && ScrollableIndicatorStart != null && pdfViewer != null && pdfViewer.StickyNoteIconsViewMobile != null)
                        {
                            if (ScrollableToolbar != null && ScrollableToolbar.IsVisible && pdfViewer.StickyNoteIconsViewMobile.IsVisible)
                            {
                                ScrollableIndicatorEnd.IsVisible = true;
                                ScrollableIndicatorStart.IsVisible = false;
                            }
                            else
                            {
                                ScrollableIndicatorEnd.IsVisible = false;
                                ScrollableIndicatorStart.IsVisible = false;
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// To Add items for a toolbar
        /// </summary>
        internal void AddItems(Dictionary<string, string> args)
        {
            // Each entry produces one ToolbarButtonIcon shared by two wrappers. One is an
            // SfToolbarItem in ScrollableToolbar, whose Name the tap handler reads. The other is a
            // ToolbarItem added to Items under the same key.
            foreach (var item in args)
            {
                ToolbarButtonIcon toolbarButton = new(item.Value, null);
                // Tablets get 40 units of horizontal and 12 units of vertical margin. Every other
                // idiom gets 12 units on all sides.
                toolbarButton.Margin = Microsoft.Maui.Devices.DeviceInfo.Current.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Tablet ? new Microsoft.Maui.Thickness(40, 12, 40, 12) : new Microsoft.Maui.Thickness(12);
                ScrollableToolbar?.Items?.Add(new Syncfusion.Maui.Toolbar.SfToolbarItem() { View = toolbarButton, Alignment = ToolbarItemAlignment.Center, Name = item.Key });
                ToolbarItem toolbarItem = new ToolbarItem(toolbarButton, item.Key);
                Items?.AddExistingItem(toolbarItem);
            }
        }

        /// <summary>
        /// To handle touch pointer events for icons
        /// </summary>
        private void StickyNoteIconsToolbar_Touch(object? sender, ToolbarItemTouchInteractionEventArgs e)
        {
            // Only Border views are tinted. Any other view type leaves item null, and the handler
            // then changes nothing.
            var item = e?.ToolbarItem?.View is Border border ? e.ToolbarItem?.View as Border : null;
            // A press paints the pressed colour, and any other pointer action restores
            // transparency. Borders with a Style set are never repainted, so their styled
            // background is kept.
            if (item != null && e != null && e.PointerActions == ToolbarItemPointerActions.PointerPressed)
            {
                if (item is Border && item.Style == null)
                    item.BackgroundColor = pdfViewer?.MobileToolbarIconIsPressedColor;
            }
            else
            {
                if (item != null && item is Border && item.Style == null)
                    item.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
            }
        }
        private void StickyNoteIconsToolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
        {
            // Items with no name end the handler before any accessibility text or icon is applied.
            var name = e.NewToolbarItem?.Name;
            if (name == null)
                return;
            if (e?.NewToolbarItem?.View != null)
            {
                // The item's name is used as its accessibility text, with an empty hint.
                e.NewToolbarItem.View.SetAccessibility(name, "");
            }
            if (name.Equals("Note"))
            {
                var icon = StickyNoteIcon.Note;
                // A selected sticky note takes precedence. Only its icon changes, and the default
                // in AnnotationSettings stays as it was. With no sticky note selected, the default
                // changes and applies to notes created afterwards.
                if (pdfViewer!.SelectedAnnotation is StickyNoteAnnotation stickyAnnotation)
                {
                    stickyAnnotation.Icon = icon;
                }
                else
                {
                    pdfViewer.AnnotationSettings.StickyNote.Icon = icon;
                }
                // Both pop-ups are closed after a choice, so each tap picks one icon and dismisses
                // the picker. Each later branch repeats these steps with its own icon.
                if (pdfViewer.StickyNoteIconsViewMobile != null && pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                {
                    pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
            else if (name.Equals("Insert"))
            {
                var icon = StickyNoteIcon.Insert;
                if (pdfViewer!.SelectedAnnotation is StickyNoteAnnotation stickyAnnotation)
                {
                    stickyAnnotation.Icon = icon;
                }
                else
                {
                    pdfViewer.AnnotationSettings.StickyNote.Icon = icon;
                }
                if (pdfViewer.StickyNoteIconsViewMobile != null && pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                {
                    pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
            else if (name.Equals("Comment"))
            {
                var icon = StickyNoteIcon.Comment;
                if (pdfViewer!.SelectedAnnotation is StickyNoteAnnotation stickyAnnotation)
                {
                    stickyAnnotation.Icon = icon;
                }
                else
                {
                    pdfViewer.AnnotationSettings.StickyNote.Icon = icon;
                }
                if (pdfViewer.StickyNoteIconsViewMobile != null && pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                {
                    pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
            else if (name.Equals("Key"))
            {
                var icon = StickyNoteIcon.Key;
                if (pdfViewer!.SelectedAnnotation is StickyNoteAnnotation stickyAnnotation)
                {
                    stickyAnnotation.Icon = icon;
                }
                else
                {
                    pdfViewer.AnnotationSettings.StickyNote.Icon = icon;
                }
                if (pdfViewer.StickyNoteIconsViewMobile != null && pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                {
                    pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
            else if (name.Equals("Help"))
            {
                var icon = StickyNoteIcon.Help;
                if (pdfViewer!.SelectedAnnotation is StickyNoteAnnotation stickyAnnotation)
                {
                    stickyAnnotation.Icon = icon;
                }
                else
                {
                    pdfViewer.AnnotationSettings.StickyNote.Icon = icon;
                }
                if (pdfViewer.StickyNoteIconsViewMobile != null && pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                {
                    pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
            else if (name.Equals("Paragraph"))
            {
                var icon = StickyNoteIcon.Paragraph;
                if (pdfViewer!.SelectedAnnotation is StickyNoteAnnotation stickyAnnotation)
                {
                    stickyAnnotation.Icon = icon;
                }
                else
                {
                    pdfViewer.AnnotationSettings.StickyNote.Icon = icon;
                }
                if (pdfViewer.StickyNoteIconsViewMobile != null && pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                {
                    pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
            else if (name.Equals("New Paragraph"))
            {
                // The key contains a space, matching the "New Paragraph" dictionary entry exactly.
                var icon = StickyNoteIcon.NewParagraph;
                if (pdfViewer!.SelectedAnnotation is StickyNoteAnnotation stickyAnnotation)
                {
                    stickyAnnotation.Icon = icon;
                }
                else
                {
                    pdfViewer.AnnotationSettings.StickyNote.Icon = icon;
                }
                if (pdfViewer.StickyNoteIconsViewMobile != null && pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar != null)
                {
                    pdfViewer.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
                if (pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                    pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
        }

        /// <summary>
        /// To Add scroll indicator.
        /// </summary>
        private void ScrollableIndicator()
        {
            // End grid, 80 by 64 units, anchored at bottom-right with a 64-unit bottom margin.
            // ZIndex 1 draws it above the toolbar buttons. The gradient runs from x = 0.7 back to
            // x = 0, so the right 30% is solid indicator colour, fading to transparent at the left
            // edge.
            ScrollableIndicatorEnd = new Grid()
            {
                WidthRequest = 80,
                HeightRequest = 64,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Microsoft.Maui.Thickness(0, 0, 0, 64),
                ZIndex = 1,
                IsVisible = false,
                Background = new LinearGradientBrush()
                {
                    StartPoint = new Point(0.7, 0),
                    EndPoint = new Point(0, 0),
                    GradientStops = new GradientStopCollection()
                    {
                        new GradientStop()
                        {
                            Color = pdfViewer!.ScrollableIndicatorColor,
                            Offset = 0f
                        },
                        new GradientStop()
                        {
                            Color = Microsoft.Maui.Graphics.Colors.Transparent,
                            Offset = 1.0f
                        }
                    }
                }
            };

            // The start grid mirrors the end grid at bottom-left. It is solid up to 30% of its
            // width and fades to transparent at its right edge.
            ScrollableIndicatorStart = new Grid()
            {
                WidthRequest = 80,
                HeightRequest = 64,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Microsoft.Maui.Thickness(0, 0, 0, 64),
                ZIndex = 1,
                IsVisible = false,
                Background = new LinearGradientBrush()
                {
                    // The gradient direction is set from 
                    // left to right
                    StartPoint = new Point(0.3, 0),
                    EndPoint = new Point(1, 0),
                    GradientStops = new GradientStopCollection()
                    {
                        new GradientStop()
                        {
                            Color = pdfViewer.ScrollableIndicatorColor,
                            Offset = 0f
                        },
                        new GradientStop()
                        {
                            Color = Microsoft.Maui.Graphics.Colors.Transparent,
                            Offset = 1.0f
                        }
                    }
                }
            };

            // Spanning three rows lets the bottom-aligned grid sit over the toolbar row of the
            // viewer's grid.
            Grid.SetRowSpan(ScrollableIndicatorEnd, 3);
            Grid.SetRowSpan(ScrollableIndicatorStart, 3);
            // Without a host grid or ScrollableToolbar, the edge grids exist but are never added
            // and ScrollChanged is never wired, so they stay hidden.
            if (pdfViewer!.ToolbarGridView != null && ScrollableToolbar != null)
            {
                ScrollableToolbar.ScrollChanged += ScrollView_ScrollChanged;
                pdfViewer.ToolbarGridView.Children?.Add(ScrollableIndicatorStart);
                pdfViewer.ToolbarGridView.Children?.Add(ScrollableIndicatorEnd);
            }
        }

        /// <summary>
        /// Sets a property passing in ScrollChanged event in the ScrollableToolbar
        /// </summary>
        private void ScrollView_ScrollChanged(object? sender, Core.Internals.ScrollChangedEventArgs e)
        {
            if (sender is not Core.Internals.SfInteractiveScrollView sfScrollView || ScrollableIndicatorEnd == null || ScrollableIndicatorStart == null)
            {
                return;
            }
            // The end grid stays visible while more than one unit of content is still off-screen
            // to the right. For example, with content 500 wide and a 300 viewport, the test is 199
            // > ScrollX. It shows at ScrollX 150 and hides at 199 and beyond. The one-unit
            // allowance keeps it hidden when the scroll is within a unit of the end.
            if (sfScrollView.Content != null && sfScrollView.Content.Width - sfScrollView.Width - 1 > e.ScrollX)
            {
                ScrollableIndicatorEnd.IsVisible = true;
            }
            else
            {
                ScrollableIndicatorEnd.IsVisible = false;
            }
            // The start grid appears once the offset passes 1. At ScrollX 0 or 0.8 it is hidden,
            // and at 1.5 it is shown.
            if (e.ScrollX > 1)
            {
                ScrollableIndicatorStart.IsVisible = true;
            }
            else
            {
                ScrollableIndicatorStart.IsVisible = false;
            }
        }

        #endregion

        #region Internal Method

        /// <summary>
        /// Changes the visibility of scrollable toolbars based on the input value.
        /// </summary>
        internal override void ChangeVisibility(bool arg)
        {
            // Setting IsVisible raises the toolbar's IsVisible property change, which
            // ScrollableToolbar_PropertyChanged uses to update the edge grids.
            if (ScrollableToolbar != null)
                ScrollableToolbar.IsVisible = arg;
            if (pdfViewer?.ToolbarGridView != null)
            {
                // Hiding also removes the toolbar from the viewer's grid. Showing only sets
                // IsVisible to true and never adds the toolbar back.
                if (!arg)
                {
                    pdfViewer.ToolbarGridView.Children.Remove(ScrollableToolbar);
                }
            }
        }
        #endregion
    }
}
