/*
 * Builds the mobile shape-annotation toolbar for the PDF viewer: a back icon plus seven shape
 * buttons hosted in an overlay toolbar, each button also registered in the inherited Items
 * collection. Tapping a shape sets the viewer's annotation mode and shows that shape's secondary
 * edit toolbar, which is created on first use and registered with the viewer. Tapping the back
 * icon clears the mode and hides this toolbar. Two gradient strips laid over the viewer's toolbar
 * grid hint that more buttons lie off-screen, and their visibility follows the overlay's
 * visibility, flow direction and scroll offset. Long-pressing a button shows a localized tooltip
 * whose X is derived from the item's position and the last recorded scroll offset.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Toolbar;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
	/// <summary>
	/// ShapeAnnotationsToolbarView layout in mobile.
	/// </summary>
	internal class ShapeAnnotationsToolbarView : Toolbar
	{
		/// <summary>
		/// ToolbarView instance of SfPdfViewer.
		/// </summary> 
		private SfPdfViewer pdfViewer;

		/// <summary>
		/// Indicator shown at the end of the toolbar when more items can be scrolled into view.
		/// </summary>
		internal Grid? ScrollableIndicatorEnd;

		/// <summary>
		/// Indicator shown at the start of the toolbar when more items can be scrolled into view.
		/// </summary>
		internal Grid? ScrollableIndicatorStart;

		/// <summary>
		/// Whether the overlay toolbar has reported a scroll position.
		/// </summary>
		private bool isScrollable;

		/// <summary>
		/// The last horizontal scroll position of the overlay toolbar.
		/// </summary>
		private double scrollX;

		/// <summary>
		/// Initializes a new instance of the <see cref="ShapeAnnotationsToolbarView"/> class.
		/// </summary>
		public ShapeAnnotationsToolbarView(SfPdfViewer e)
		{
			this.Name = "ShapeAnnotationsToolbar";
			this.pdfViewer = e;
			// The overlay toolbar must exist before AddItems runs, because AddItems places the
			// back icon and buttons on it and skips them when it is null.
			this.OverlayToolbar = new SfOverlayToolbar();
			this.Items = new ToolbarItemCollection(this);
			// Keys double as item names that the tap handler and tooltip compare against, so
			// renaming a key changes which branch handles it; values are icon glyph names.
			var shapeToolbarItems = new Dictionary<string, string>
			{
				{ "ShapeToolbarBackIcon", ToolbarMaterialFontName.BackIcon },
				{ "Line", ToolbarMaterialFontName.Line },
				{ "Arrow", ToolbarMaterialFontName.Arrow },
				{ "Rectangle", ToolbarMaterialFontName.Rectangle },
				{ "Circle", ToolbarMaterialFontName.Circle },
				{ "Polygon", ToolbarMaterialFontName.Polygon },
				{ "Polyline", ToolbarMaterialFontName.Polyline },
				{ "Cloud", ToolbarMaterialFontName.Cloud }
			};
			this.AddItems(shapeToolbarItems);
			this.OverlayToolbar.Background = pdfViewer.MobileToolbarBackgroundColor;
			// Tap selects a tool, touch gives press feedback, long press shows a tooltip, scroll
			// changes record the offset that tooltips use, and property changes drive the scroll
			// indicators.
			this.OverlayToolbar.Tapped += this.ShapeAnnotationsToolbar_Tapped;
			this.OverlayToolbar.ItemTouchInteraction += this.ShapeAnnotationsToolbar_Touch;
			this.OverlayToolbar.ItemLongPressed += OverlayToolbar_LongPressed;
			this.OverlayToolbar.ScrollChanged += OverlayToolbar_ScrollChanged;
			this.OverlayToolbar.PropertyChanged += this.ScrollableToolbar_PropertyChanged;
			// Creates the indicators after the handlers are wired; they are attached to the
			// toolbar grid only if the overlay is already visible at this point.
			this.ScrollableIndicator();
		}

		/// <summary>
		/// Records the latest horizontal offset for ShowTooltip; isScrollable becomes true once any
		/// event reports an offset of zero or more, and nothing here resets it.
		/// </summary>
		private void OverlayToolbar_ScrollChanged(object? sender, ScrollChangedEventArgs e)
		{
			this.scrollX = e.ScrollX;
			isScrollable = e.ScrollX >= 0 ;
		}

		/// <summary>
		/// Dispose the Shape Annotationl toolbar item.
		/// </summary>
		internal void DisposeItem()
		{
			// The indicators are removed from the viewer's grid first, so the grid holds no views
			// of this toolbar once the fields below are set to null.
			if (this.pdfViewer?.ToolbarGridView is Grid toolbarGrid)
			{
				toolbarGrid?.Children?.Remove(ScrollableIndicatorStart);
				toolbarGrid?.Children?.Remove(ScrollableIndicatorEnd);
			}
			if (this.OverlayToolbar != null)
			{
				this.OverlayToolbar.ScrollChanged -= ScrollView_ScrollChanged;
				this.OverlayToolbar.Tapped -= this.ShapeAnnotationsToolbar_Tapped;
				this.OverlayToolbar.ItemTouchInteraction -= this.ShapeAnnotationsToolbar_Touch;
				this.OverlayToolbar.PropertyChanged -= this.ScrollableToolbar_PropertyChanged;
			}
			// Each item's View is cleared before the collection is emptied, detaching the icon
			// views from their items; the same pattern repeats for the fixed and overlay toolbars.
			if (this.ScrollableToolbar?.Items != null)
			{
				for (var i = 0; i < this.ScrollableToolbar.Items.Count; i++)
				{
					if (this.ScrollableToolbar.Items[i] is SfToolbarItem item && item.View != null)
					{
						item.View = null;
					}
				}
			}
			this.ScrollableToolbar?.Items?.Clear();
			this.ScrollableToolbar?.Clear();
			this.ScrollableToolbar = null;
			if (this.FixedToolbar?.Items != null)
			{
				for (var i = 0; i < this.FixedToolbar.Items.Count; i++)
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
				for (var i = 0; i < this.OverlayToolbar.Items.Count; i++)
				{
					if (this.OverlayToolbar.Items[i] is SfToolbarItem item && item.View != null)
					{
						item.View = null;
					}
				}
			}
			this.OverlayToolbar?.Items?.Clear();
			// The overlay is disposed, emptied and disconnected from its platform handler before
			// the field is set to null, so all these calls must happen while the reference is
			// still held.
			this.OverlayToolbar?.Dispose();
			this.OverlayToolbar?.Children.Clear();
			this.OverlayToolbar?.Clear();
			this.OverlayToolbar?.Handler?.DisconnectHandler();
			if (this.OverlayToolbar != null) this.OverlayToolbar.Handler = null;
			this.OverlayToolbar = null;
			this.FixedToolbarView = null;
			this.ScrollableIndicatorEnd?.Children.Clear();
			this.ScrollableIndicatorEnd?.Clear();
			this.ScrollableIndicatorEnd = null;
			this.ScrollableIndicatorStart?.Children.Clear();
			this.ScrollableIndicatorStart?.Clear();
			this.ScrollableIndicatorStart = null;
		}

		/// <summary>
		/// Add item in toolbar.
		/// </summary>
		internal void AddItems(Dictionary<string, string> e)
		{
			foreach (KeyValuePair<string, string> item in e)
			{
				var sfToolbarIcon = new ToolbarButtonIcon(item.Value, null, null);
				// The back-icon key is not a toolbar item: it becomes the overlay's BackIcon with
				// its own tap recognizer and is not added to Items.
				if (item.Key.Equals("ShapeToolbarBackIcon") && this.OverlayToolbar != null)
				{
					this.OverlayToolbar.BackIcon = sfToolbarIcon;
					// In right-to-left layout the glyph is turned 180 degrees so it faces the
					// other way in the mirrored layout.
					if (pdfViewer.FlowDirection == FlowDirection.RightToLeft)
					{
						this.OverlayToolbar.BackIcon.Rotation = 180;
					}
					TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
					tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
					this.OverlayToolbar.BackIcon.GestureRecognizers.Add(tapGestureRecognizer);
				}
				else
				{
					// Tablets get 24-unit horizontal padding and other idioms get 16; vertical
					// padding is 12 on both.
					sfToolbarIcon.Margin = DeviceInfo.Current.Idiom == DeviceIdiom.Tablet ? new Thickness(24, 12, 24, 12) : new Thickness(16, 12, 16, 12);
					(this.OverlayToolbar?.Items)?.Add(new SfToolbarItem { View = sfToolbarIcon, Alignment = ToolbarItemAlignment.Center, Name = item.Key });
					// The same icon view is also registered in the inherited Items collection
					// under the key name.
					ToolbarItem toolbarItem = new ToolbarItem(sfToolbarIcon, item.Key);
					this.Items?.AddExistingItem(toolbarItem);
				}		
			}
		}

		/// <summary>
		/// Runs on any overlay property change but acts only on Parent and IsVisible. While the
		/// overlay is visible it shows one initial hint: the start indicator in right-to-left
		/// layout and the end indicator otherwise. It hides both when the overlay is hidden or
		/// null, and scroll events later refine which strips show.
		/// </summary>
		private void ScrollableToolbar_PropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "Parent":
				case "IsVisible":
				if(pdfViewer.FlowDirection == FlowDirection.RightToLeft)
				{ 
					if (this.ScrollableIndicatorEnd != null && this.ScrollableIndicatorStart != null)
					{
						if (OverlayToolbar != null && OverlayToolbar!.IsVisible)
						{
							this.ScrollableIndicatorEnd.IsVisible = false;
							this.ScrollableIndicatorStart.IsVisible = true;
						}
						else
						{
							this.ScrollableIndicatorEnd.IsVisible = false;
							this.ScrollableIndicatorStart.IsVisible = false;
						}
					}
				}
				else
				{
					if (this.ScrollableIndicatorEnd != null && this.ScrollableIndicatorStart != null)
					{
						if (OverlayToolbar != null && OverlayToolbar!.IsVisible)
						{
							this.ScrollableIndicatorEnd.IsVisible = true;
							this.ScrollableIndicatorStart.IsVisible = false;
						}
						else
						{
							this.ScrollableIndicatorEnd.IsVisible = false;
							this.ScrollableIndicatorStart.IsVisible = false;
						}
					}
				}
				break;
			}
		}

		/// <summary>
		/// Back-icon handler: clears the annotation mode, hides the more-options layout and hides
		/// the viewer's registered shape toolbar overlay, reached through the viewer rather than
		/// through this instance.
		/// </summary>
		private void TapGestureRecognizer_Tapped(object? sender, TappedEventArgs e)
		{
			this.pdfViewer.AnnotationMode = AnnotationMode.None;
			if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
			if (this.pdfViewer?.ShapeAnnotationsToolbarViewMobile?.OverlayToolbar != null && this.pdfViewer.ShapeAnnotationsToolbarViewMobile.OverlayToolbar.IsVisible)
			{
				this.pdfViewer.ShapeAnnotationsToolbarViewMobile.OverlayToolbar.IsVisible = false; // Hides the ShapeAnnotationsToolbarView
			}
		}

		/// <summary>
		/// Builds two 40 by 64 gradient strips aligned to the bottom edge, at ZIndex 1 so they draw
		/// above the toolbar, both hidden until a visibility or scroll change shows them. The end
		/// strip is solid from x 0.7 to its right edge and fades to transparent at the left; the
		/// start strip mirrors that, solid up to x 0.3 and fading to the right.
		/// </summary>
		void ScrollableIndicator()
		{
			ScrollableIndicatorEnd = new Grid()
			{
				WidthRequest = 40,
				HeightRequest = 64,
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.End,
				Margin = new Thickness(0, 0, 0, 0),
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
							Color = pdfViewer.ScrollableIndicatorColor,
							Offset = 0.0f
						},
						new GradientStop()
						{
							Color = Colors.Transparent,
							Offset = 1.0f
						}
					}
				}
			};

			ScrollableIndicatorStart = new Grid()
			{
				WidthRequest = 40,
				HeightRequest = 64,
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.Start,
				Margin = new Thickness(53, 0, 0, 0),
				ZIndex = 1,
				IsVisible = false,
				Background = new LinearGradientBrush()
				{
					StartPoint = new Point(0.3, 0),
					EndPoint = new Point(1, 0),
					GradientStops = new GradientStopCollection()
					{
						new GradientStop()
						{
							Color = pdfViewer.ScrollableIndicatorColor,
							Offset = 0.0f
						},
						new GradientStop()
						{
							Color = Colors.Transparent,
							Offset = 1.0f
						}
					}
				}
			};

			// Each strip spans three rows of the grid it joins, so it is not confined to a single
			// row.
			Grid.SetRowSpan(ScrollableIndicatorEnd, 3);
			Grid.SetRowSpan(ScrollableIndicatorStart, 3);
			// The scroll handler that toggles the strips is subscribed only in this branch; if the
			// overlay is not visible during construction, the strips are not added here and get no
			// scroll updates from it.
			if ((this.pdfViewer.ToolbarGridView is Grid toolbarGrid) && this.OverlayToolbar != null && this.OverlayToolbar!.IsVisible)
			{
				this.OverlayToolbar.ScrollChanged += ScrollView_ScrollChanged;
				toolbarGrid?.Children?.Add(ScrollableIndicatorStart);
				toolbarGrid?.Children?.Add(ScrollableIndicatorEnd);
			}
		}

		void ScrollView_ScrollChanged(object? sender, ScrollChangedEventArgs e)
		{
			var scrollView = sender as SfInteractiveScrollView;

			if (scrollView == null || ScrollableIndicatorEnd == null || ScrollableIndicatorStart == null)
			{
				return;
			}

			// Shows the end strip while more content lies past the right edge, with a 1-unit
			// tolerance: with content 600 wide and a viewport 400 wide the threshold is 199, so
			// ScrollX 150 shows the strip and ScrollX 199 hides it.
			if (scrollView.Content != null && (scrollView.Content!.Width - (scrollView.Width) - 1) > e.ScrollX)
			{
				ScrollableIndicatorEnd.IsVisible = true;
			}
			else
			{
				ScrollableIndicatorEnd.IsVisible = false;
			}

			// The start strip shows only once the content has scrolled more than 1 unit from its
			// origin.
			if (e.ScrollX > 1)
			{
				ScrollableIndicatorStart.IsVisible = true;
			}
			else
			{
				ScrollableIndicatorStart.IsVisible = false;
			}
		}

		/// <summary>
		/// Items without a view produce no tooltip; the item's Name, which is its dictionary key,
		/// selects the tooltip text.
		/// </summary>
		private void OverlayToolbar_LongPressed(object? sender, ToolbarItemLongPressedEventArgs e)
		{
			if (e.ToolbarItem?.View == null)
			{
				return;
			}

			ShowTooltip(e.ToolbarItem, e.ToolbarItem.Name);
		}

		/// <summary>
		/// Builds a rectangle the size of the item's view, positioned near the item, and asks the
		/// viewer to show the tooltip there; nothing is shown unless the scrollable toolbar and the
		/// item view are both present.
		/// </summary>
		private void ShowTooltip(SfToolbarItem e, string annotationType)
		{
			View? toolbarItem = null;
			if (e.View != null)
			{
				toolbarItem = e.View;
			}

			// The rectangle tool is looked up under the Square name, matching the
			// AnnotationMode.Square that the tap handler sets.
			if (annotationType == "Rectangle")
			{
				annotationType = "Square";
			}

			double xValue = 0;
			double yValue = 0;
			double toolbarWidth = 0;

			SfToolbarLayout? toolbarLayout = null;

			if(OverlayToolbar != null)
			{ 
				toolbarLayout = this.OverlayToolbar.ToolbarLayout;
			}

			if (toolbarLayout != null)
			{
				// toolbarWidth is the full content width of the overlay's layout and is used only
				// by the right-to-left scroll adjustment.
				toolbarWidth = toolbarLayout.GetContentSize().Width;
			}

			// Y sits at the top of the bottom toolbar grid, and X starts one and a quarter item
			// widths past the item's left edge: item X 80 and width 40 give 80 + 50 = 130. Both
			// stay 0 when the bottom grid is absent.
			if ((this.pdfViewer.BottomToolbarGridViewMobile is Grid bottomToolbarGrid) && toolbarItem != null)
			{
				yValue = this.pdfViewer.Height - bottomToolbarGrid.Height;
				var cloneWidth = toolbarItem.Width + (toolbarItem.Width / 4);
				xValue = toolbarItem.X + cloneWidth;
			}
			// Falls back to the raw name when no localized string exists.
			var tooltipText = SfPdfViewerResources.GetLocalizedString(annotationType);
			if (string.IsNullOrEmpty(tooltipText))
			{
				tooltipText = annotationType;
			}
			if (ScrollableToolbar != null)
			{
				var isHorizontal = ScrollableToolbar.Orientation == ToolbarOrientation.Horizontal;
				if (toolbarItem != null)
				{
					var bound = new Rect()
					{
						X = xValue,
						Y = yValue,
						Width = toolbarItem.Width,
						Height = toolbarItem.Height
					};
					if (this.pdfViewer.FlowDirection == FlowDirection.RightToLeft)
					{ 
						var xscrollValue = scrollX;
						if (isScrollable)
						{
							// Turns the overflow into a right-to-left offset: content 700, viewer
							// 400 and item width 40 give 700 - 400 + 50 = 350. A recorded scrollX
							// of 100 then yields 250, while a recorded 0 uses the full 350.
							toolbarWidth = toolbarWidth - this.pdfViewer.Width + toolbarItem.Width + (toolbarItem.Width/4);
							if(scrollX == 0)
							{ 
								scrollX = toolbarWidth;
							}
							else
							{
								scrollX = toolbarWidth - scrollX;
							}
							// Mirrors the left-to-right X and adds that offset; with X 130 and
							// width 40 the result is 400 - 170 + 250 = 480. scrollX is borrowed as
							// a temporary and restored next, so later tooltips still see the
							// recorded offset.
							bound.X = this.pdfViewer.Width - (bound.X + bound.Width) + scrollX;
							scrollX = xscrollValue;
						}
						else
						{
							// With no recorded scroll the X is only mirrored: 400 - (130 + 40) =
							// 230.
							bound.X = this.pdfViewer.Width - (bound.X + bound.Width);
						}
					}
					else
					{
						// In left-to-right layout the recorded offset shifts the tooltip back into
						// view coordinates: 130 - 100 = 30.
						if (isScrollable)
						{
							bound.X = bound.X - this.scrollX;
						}
					}	
					// Horizontal toolbars show the tooltip above the item, and vertical ones show
					// it to its left.
					var position = isHorizontal ? TooltipPosition.Top : TooltipPosition.Left;
					this.pdfViewer.ShowToolTip(tooltipText, bound, position);
				}
			}
		}
		/// <summary>
		/// Paints the viewer's pressed color on the item when the pointer action is Released and
		/// resets it to transparent on every other action.
		/// </summary>
		private void ShapeAnnotationsToolbar_Touch(object? sender, ToolbarItemTouchInteractionEventArgs e)
		{
			var pagView = e?.ToolbarItem?.View;
			if (pagView != null && e?.PointerActions == ToolbarItemPointerActions.Released)
			{
				pagView.BackgroundColor = this.pdfViewer.MobileToolbarIconIsPressedColor;
			}
			else if (pagView != null)
			{
				pagView.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
			}
		}

		/// <summary>
		/// Dispatches on the tapped item's name and ignores items without one. Each of the seven
		/// branches creates its shape's secondary toolbar only when the viewer has none yet, adding
		/// it to the viewer's Toolbars once. It then sets the annotation mode, hides the
		/// more-options layout and renders that secondary toolbar. A name matching no branch only
		/// gets the accessibility label.
		/// </summary>
		private void ShapeAnnotationsToolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
		{
			if (e?.NewToolbarItem?.Name is not string toolName)
			{
				return;
			}
			if (e?.NewToolbarItem?.View != null)
			{
				// The tapped view's accessibility text is set to the tool name on every tap.
				e.NewToolbarItem.View.SetAccessibility(toolName, string.Empty);
			}
			if (toolName.Equals("Line"))
			{
				if (this.pdfViewer.LineEditToolbarViewMobile == null)
				{
					this.pdfViewer.LineEditToolbarViewMobile = new LineSecondaryAnnotationToolbarView(this.pdfViewer);
					this.pdfViewer.Toolbars?.Add(this.pdfViewer.LineEditToolbarViewMobile);
				}
				this.pdfViewer.AnnotationMode = AnnotationMode.Line;
				if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
				this.pdfViewer.RenderToolbarView(this.pdfViewer.LineEditToolbarViewMobile, true);
			}
			else if (toolName.Equals("Arrow"))
			{
				if (this.pdfViewer.ArrowEditToolbarViewMobile == null)
				{
					this.pdfViewer.ArrowEditToolbarViewMobile = new ArrowSecondaryAnnotationToolbarView(this.pdfViewer);
					this.pdfViewer.Toolbars?.Add(this.pdfViewer.ArrowEditToolbarViewMobile);
				}
				this.pdfViewer.AnnotationMode = AnnotationMode.Arrow;
				if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
				this.pdfViewer.RenderToolbarView(this.pdfViewer.ArrowEditToolbarViewMobile, true);
			}
			else if (toolName.Equals("Rectangle"))
			{
				if (this.pdfViewer.RectangleEditToolbarViewMobile == null)
				{
					this.pdfViewer.RectangleEditToolbarViewMobile = new RectangleSecondaryAnnotationToolbarView(this.pdfViewer);
					this.pdfViewer.Toolbars?.Add(this.pdfViewer.RectangleEditToolbarViewMobile);
				}
				this.pdfViewer.AnnotationMode = AnnotationMode.Square;
				if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
				this.pdfViewer.RenderToolbarView(this.pdfViewer.RectangleEditToolbarViewMobile, true);
			}
			else if (toolName.Equals("Circle"))
			{
				if (this.pdfViewer.CircleEditToolbarViewMobile == null)
				{
					this.pdfViewer.CircleEditToolbarViewMobile = new CircleSecondaryAnnotationToolbarView(this.pdfViewer);
					this.pdfViewer.Toolbars?.Add(this.pdfViewer.CircleEditToolbarViewMobile);
				}
				this.pdfViewer.AnnotationMode = AnnotationMode.Circle;
				if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
				this.pdfViewer.RenderToolbarView(this.pdfViewer.CircleEditToolbarViewMobile, true);
			}
			else if (toolName.Equals("Polygon"))
			{
				if (this.pdfViewer.PolygonEditToolbarViewMobile == null)
				{
					this.pdfViewer.PolygonEditToolbarViewMobile = new PolygonSecondaryAnnotationToolbarView(this.pdfViewer);
					this.pdfViewer.Toolbars?.Add(this.pdfViewer.PolygonEditToolbarViewMobile);
				}
				this.pdfViewer.AnnotationMode = AnnotationMode.Polygon;
				// Polygon resets the border to solid because Cloud shares the same polygon mode
				// and settings and sets the border to cloudy.
				this.pdfViewer.AnnotationSettings.Polygon.BorderStyle = BorderStyle.Solid;
				if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
				this.pdfViewer.RenderToolbarView(this.pdfViewer.PolygonEditToolbarViewMobile, true);
			}
			else if (toolName.Equals("Polyline"))
			{
				if (this.pdfViewer.PolylineEditToolbarViewMobile == null)
				{
					this.pdfViewer.PolylineEditToolbarViewMobile = new PolylineSecondaryAnnotationToolbarView(this.pdfViewer);
					this.pdfViewer.Toolbars?.Add(this.pdfViewer.PolylineEditToolbarViewMobile);
				}
				this.pdfViewer.AnnotationMode = AnnotationMode.Polyline;
				if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
				this.pdfViewer.RenderToolbarView(this.pdfViewer.PolylineEditToolbarViewMobile, true);
			}
			else if (toolName.Equals("Cloud"))
			{
				// Cloud reuses the polygon secondary toolbar and AnnotationMode.Polygon and
				// differs only by the cloudy border style, so whichever of the two is tapped first
				// creates that shared toolbar.
				if (this.pdfViewer.PolygonEditToolbarViewMobile == null)
				{
					this.pdfViewer.PolygonEditToolbarViewMobile = new PolygonSecondaryAnnotationToolbarView(this.pdfViewer);
					this.pdfViewer.Toolbars?.Add(this.pdfViewer.PolygonEditToolbarViewMobile);
				}
				this.pdfViewer.AnnotationSettings.Polygon.BorderStyle = BorderStyle.Cloudy;
				this.pdfViewer.AnnotationMode = AnnotationMode.Polygon;
				if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null) this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;
				this.pdfViewer.RenderToolbarView(this.pdfViewer.PolygonEditToolbarViewMobile, true);
			}
		}

		/// <summary>
		/// Change the visibility of a toolbar.
		/// </summary>
		internal override void ChangeVisibility(bool e)
		{
			// The overlay is hidden whatever the argument; when the argument is false it is also
			// removed from the viewer's toolbar grid, and a true argument does nothing more here.
			if(this.OverlayToolbar != null) this.OverlayToolbar.IsVisible = false;

			if (this.pdfViewer?.ToolbarGridView is Grid toolbarGrid)
			{
				if (!e)
				{
					toolbarGrid.Children.Remove(this.OverlayToolbar);
				}
			}
		}
	}
}
