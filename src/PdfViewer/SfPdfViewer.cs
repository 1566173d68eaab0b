using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.ListView.Helpers;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
	/// <summary>
	/// Represents the UI component for displaying and interacting with a PDF document.
	/// </summary>
	/// <remarks>Use the SfPdfViewer class to embed a fully featured PDF viewer within a .NET MAUI application.
	/// It supports navigation, text search, annotation, zooming, and display customization for uploaded PDF files.
	/// The viewer is highly configurable through its properties and can be integrated seamlessly with other
	/// controls. Typical usage includes displaying documents, enabling user interaction, and customizing the viewing
	/// experience.</remarks>
	public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
	{
		#region Private Methods

		/// <summary>
		/// Handles the <see cref="Microsoft.Maui.IElement.HandlerChanged"/> event for the PDF viewer and performs cleanup
		/// of resources and event subscriptions when the handler is removed.
		/// </summary>
		/// <remarks>This method is invoked when the PDF viewer’s handler changes, typically when the
		/// control is being detached from its native view. It ensures that event handlers are unsubscribed, resources
		/// are disposed, and internal references are cleared to prevent memory leaks and unmanaged resource retention.
		/// The cleanup is performed asynchronously on the UI thread to safely dispose of platform-specific objects and
		/// remove child controls.</remarks>
		/// <param name="sender">The source of the event, typically the PDF viewer control being detached from its native view.</param>
		/// <param name="e">An <see cref="EventArgs"/> instance containing event data for the handler change event.</param>
		private void SfPdfViewer_HandlerChanged(object? sender, EventArgs e)
		{
			// Clear platform views while unregistering event
			if (Handler == null)
			{
				// Cleanup is queued on the viewer's dispatcher rather than run inline, so it
				// happens on a later pass after the handler is already gone. Anything that reads
				// these fields before then still sees them set.
				DispatcherUtils.Dispatch(this, () =>
				{
					// Unregister annotation loader events
					if (annotationsLoader != null)
					{
						annotationsLoader.PanModeChangeRequested -= AnnotationsLoader_PanModeChangeRequested;
						annotationsLoader.AnnotationSelected -= AnnotationsLoader_AnnotationSelected;
						annotationsLoader.AnnotationAdded -= AnnotationsLoader_AnnotationAdded;
						annotationsLoader.AnnotationPropertyChanged -= AnnotationsLoader_AnnotationPropertyChanged;
						annotationsLoader.FormFieldPropertyChanged -= AnnotationsLoader_FormFieldPropertyChanged;
						annotationsLoader.InkErased -= AnnotationsLoader_InkErased;
						annotationsLoader.AnnotationPropertyChanging -= AnnotationsLoader_AnnotationPropertyChanging;
						annotationsLoader.FormFieldFocusChanged -= AnnotationsLoader_FormFieldFocusChanged;
						annotationsLoader.TextBoxKeyBoardAppeared -= AnnotationsLoader_TextBoxKeyBoardAppeared;
						annotationsLoader.TextBoxKeyBoardDisappeared -= AnnotationsLoader_TextBoxKeyBoardDisappeared;
						annotationsLoader.AnnotationDeselected -= AnnotationsLoader_AnnotationDeselected;
						annotationsLoader.PageTapped -= AnnotationsLoader_PageTapped;
						annotationsLoader.PageTappedToAddSignature -= AnnotationsLoader_PageTappedToAddSignature;
						annotationsLoader.InkSessionEnded -= AnnotationsLoader_InkSessionEnded;
						annotationsLoader.FreeTextAnnotationDoubleTapped -= AnnotationsLoader_FreeTextAnnotationDoubleTapped;

						// These handlers are detached only while m_documentManager is still set,
						// so this check must stay ahead of the document manager being disposed and
						// nulled below. Otherwise these subscriptions stay on the loader.
						if (m_documentManager != null)
						{
							annotationsLoader.LinkTapped -= AnnotationsLoader_LinkTapped;
							annotationsLoader.FormFieldTapped -= AnnotationsLoader_FormFieldTapped;
							annotationsLoader.StickyNoteDoubleTapped -= AnnotationsLoader_StickyNoteDoubleTapped;
							annotationsLoader.StickyNoteSelected -= AnnotationsLoader_StickyNoteSelected;
							annotationsLoader.StickyNotePointerEntered -= AnnotationsLoader_StickyNotePointerEntered;
							annotationsLoader.StickyNotePointerExited -= AnnotationsLoader_StickyNotePointerExited;
							annotationsLoader.AnnotationContainerTapped -= AnnotationsLoader_AnnotationContainerTapped;
						}

						// The loader is disposed only after every subscription above has been
						// removed from it.
						annotationsLoader.Dispose();
						annotationsLoader = null;
					}

					m_viewportManager = null;
					m_documentManager?.Dispose();
					m_documentManager = null;
					DocumentView?.Dispose();
					DocumentView = null;
					SinglePageViewContainer?.Dispose();
					SinglePageViewContainer = null;

					// Unload runs before the reference is dropped, while the manager is still
					// reachable.
					if (m_textInfoManager != null)
					{
						m_textInfoManager.Unload();
						m_textInfoManager = null;
					}

					// Scroll view events are removed before Unload and Dispose, so no handler runs
					// against a disposed view.
					if (ScrollView != null)
					{
						ScrollView.Loaded -= OnScrollViewLoaded;

						if (ScrollView.PresentedContent != null)
						{
							ScrollView.PresentedContent.Tapped -= OnScrollViewTapped;
						}

						ScrollView.ZoomChangingCompleted -= OnZoomChangingCompleted;
						ScrollView.PropertyChanged -= OnScrollViewPropertyChanged;
						ScrollView?.Unload();
						ScrollView?.Dispose();
					}

					if (m_keyboardGestureManager != null)
						m_keyboardGestureManager = null;

					if (LoadingIndicator != null)
					{
						// Removed from Children before the field is cleared, so the viewer does
						// not keep a view it no longer references.
						Children.Remove(LoadingIndicator);
						LoadingIndicator = null;
					}

					// The indicators and the scrollable toolbar are taken out of the bottom grid
					// before it is cleared and its toolbar views are disposed.
					if (BottomToolbarGridViewMobile != null)
					{
						BottomToolbarGridViewMobile?.Children?.Remove(ScrollableIndicatorStart);
						BottomToolbarGridViewMobile?.Children?.Remove(ScrollableIndicatorEnd);
						BottomToolbarGridViewMobile?.Children?.Remove(BottomToolbarViewMobile?.ScrollableToolbar);
					}

					if (ScrollViewGridMobile != null)
					{
						// ScrollView is still referenced here even though it was disposed above,
						// because it is only nulled further down. Nulling it earlier would leave
						// it inside ScrollViewGridMobile.
						if (ScrollView != null)
							ScrollViewGridMobile.Children?.Remove(ScrollView);

						if (ScrollHeadView != null)
							ScrollViewGridMobile?.Remove(ScrollHeadView);
					}

					ScrollViewGridMobile?.Children?.Clear();
					ScrollViewGridMobile?.Clear();
					BottomToolbarGridViewMobile?.Children.Clear();
					BottomToolbarGridViewMobile?.Clear();
					TopToolbarMobile?.DisposeItem();
					BottomToolbarViewMobile?.DisposeItem();
					HighlightEditToolbarViewMobile?.DisposeItem();
					UnderlineEditToolbarViewMobile?.DisposeItem();
					StrikeOutEditToolbarViewMobile?.DisposeItem();
					SquigglyEditToolbarViewMobile?.DisposeItem();
					ShapeAnnotationsToolbarViewMobile?.DisposeItem();
					StickyNoteIconsViewMobile?.DisposeItem();
					TextMarkupToolbarViewMobile?.DisposeItem();
					LineEditToolbarViewMobile?.DisposeItem();
					ArrowEditToolbarViewMobile?.DisposeItem();
					RectangleEditToolbarViewMobile?.DisposeItem();
					CircleEditToolbarViewMobile?.DisposeItem();
					PolygonEditToolbarViewMobile?.DisposeItem();
					PolylineEditToolbarViewMobile?.DisposeItem();
					FreeTextEditToolbarViewMobile?.DisposeItem();
					InkEditToolbarViewMobile?.DisposeItem();
					EraserEditToolbarViewMobile?.DisposeItem();
					StickyNoteEditToolbarViewMobile?.DisposeItem();
					StampViewDialogMobile?.DisposeItem();
					StampEditToolbarViewMobile?.DisposeItem();
					TopToolbarDesktop?.DisposeItem();
					AnnotationsToolbarViewDesktop?.DisposeItem();
					ShapeAnnotationsToolbarViewDesktop?.DisposeItem();
					FreeTextSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					InkSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					EraserSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					LineSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					ArrowSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					RectangleSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					CircleSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					PolygonSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					PolylineSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					HighlightAnnotationToolbarViewDesktop?.DisposeItem();
					StrikeOutAnnotationToolbarViewDesktop?.DisposeItem();
					UnderlineAnnotationToolbarViewDesktop?.DisposeItem();
					SquigglyAnnotationToolbarViewDesktop?.DisposeItem();
					StickyNoteSecondaryAnnotationToolbarViewDesktop?.DisposeItem();
					StampAnnotationToolbarViewDesktop?.DisposeItem();
					TextMarkupToolbarViewDesktop?.DisposeItem();
					ColorPalette?.DisposeItem();
					ColorPalette = null;
					StrokeAndFillColorPalette?.DisposeItem();
					StrokeAndFillColorPalette = null;
					ThicknessPalette?.DisposeItem();
					ThicknessPalette = null;
					OpacityPalette?.DisposeItem();
					OpacityPalette = null;
					FreeTextColorPalette?.DisposeItem();
					FreeTextColorPalette = null;
					TopToolbarGridViewMobile?.Children.Clear();
					TopToolbarGridViewMobile?.Clear();
					ScrollableIndicatorEnd?.Children.Clear();
					ScrollableIndicatorEnd?.Clear();
					ScrollableIndicatorStart?.Children.Clear();
					ScrollableIndicatorStart?.Clear();
					ScrollHeadView = null;
					SinglePageScrollHeadView = null;
					ScrollView = null;
					// The mobile grids are detached from ToolbarGridView here, before their fields
					// are nulled. After nulling there is no reference left to remove them by.
					ToolbarGridView?.Children.Remove(TopToolbarGridViewMobile);
					ToolbarGridView?.Children.Remove(BottomToolbarGridViewMobile);
					ToolbarGridView?.Children.Remove(ScrollViewGridMobile);
					ToolbarGridView?.Children.Remove(ScrollableIndicatorEnd);
					ToolbarGridView?.Children.Remove(ScrollableIndicatorStart);

					// This detaches the handler that ScrollableIndicator attaches through the
					// dispatcher. It has to run before BottomToolbarViewMobile is nulled further
					// down, or the toolbar keeps a reference to this viewer.
					if (BottomToolbarViewMobile != null && BottomToolbarViewMobile.ScrollableToolbar != null)
						BottomToolbarViewMobile.ScrollableToolbar.ScrollChanged -= ScrollView_ScrollChanged;

					if (ToolbarGridView != null)
					{
						// Children are removed from the end so each RemoveAt leaves the lower
						// indexes unchanged.
						for (int i = ToolbarGridView.Children.Count - 1; i >= 0; i--)
						{
							ToolbarGridView.Children.RemoveAt(i);
						}
					}

					ToolbarGridView?.Children.Clear();
					ToolbarGridView?.Clear();

					if (Toolbars != null)
					{
						// Entries are nulled in place, so the list keeps its count with every slot
						// empty.
						for (int i = 0; i < Toolbars.Count; i++)
						{
							Toolbars[i] = null;
						}
					}

					HighlightEditToolbarViewMobile = null;
					UnderlineEditToolbarViewMobile = null;
					StrikeOutEditToolbarViewMobile = null;
					SquigglyEditToolbarViewMobile = null;
					ShapeAnnotationsToolbarViewMobile = null;
					StickyNoteIconsViewMobile = null;
					TextMarkupToolbarViewMobile = null;
					LineEditToolbarViewMobile = null;
					ArrowEditToolbarViewMobile = null;
					RectangleEditToolbarViewMobile = null;
					CircleEditToolbarViewMobile = null;
					PolygonEditToolbarViewMobile = null;
					PolylineEditToolbarViewMobile = null;
					FreeTextEditToolbarViewMobile = null;
					InkEditToolbarViewMobile = null;
					EraserEditToolbarViewMobile = null;
					StickyNoteEditToolbarViewMobile = null;
					StampEditToolbarViewMobile = null;
					StampViewDialogMobile = null;
					ShapeAnnotationListView?.DisposeItem();
					ShapeAnnotationListView = null;
					FontSizeListView?.DisposeItem();
					FontSizeListView = null;
					PageSizeListView?.DisposeItem();
					PageSizeListView = null;
					TextMarkupAnnotationListView?.DisposeItem();
					TextMarkupAnnotationListView = null;
					// Events are detached and the handler is cleared before the overlay is
					// disposed and taken out of Children. Disposing first would leave the handlers
					// attached to a disposed overlay.
					if (signatureViewOverlay != null)
					{
						signatureViewOverlay.CloseRequested -= SignatureViewOverlay_CloseRequested;
						signatureViewOverlay.SignatureCreated -= SignatureViewOverlay_SignatureCreated;
						signatureViewOverlay.IntegratedSignatureViewAppearning -= SignatureViewOverlay_SignatureDialogModalViewAppearning;
						signatureViewOverlay.Handler = null;
						signatureViewOverlay.DisposeItem();
						Children.Remove(signatureViewOverlay);
						signatureViewOverlay = null;
					}
					StandardStampListView?.DisposeItem();
					StandardStampListView = null;
					CustomStampListView?.DisposeItem();
					CustomStampListView = null;
					StampContextMenu?.DisposeItem();
					StampContextMenu = null;
					OutlineView?.DisposeItem();
					OutlineView = null;
					PrimaryToolbarGridViewDesktop = null;
					TopToolbarDesktop = null;
					SecondaryToolbarGridViewDesktop = null;
					AnnotationsToolbarViewDesktop = null;
					ScrollViewGridDesktop = null;
					MoreOptionToolbarLayoutViewDesktop = null;
					ShapeAnnotationsToolbarViewDesktop = null;
					FreeTextSecondaryAnnotationToolbarViewDesktop = null;
					InkSecondaryAnnotationToolbarViewDesktop = null;
					EraserSecondaryAnnotationToolbarViewDesktop = null;
					LineSecondaryAnnotationToolbarViewDesktop = null;
					ArrowSecondaryAnnotationToolbarViewDesktop = null;
					RectangleSecondaryAnnotationToolbarViewDesktop = null;
					CircleSecondaryAnnotationToolbarViewDesktop = null;
					PolygonSecondaryAnnotationToolbarViewDesktop = null;
					PolylineSecondaryAnnotationToolbarViewDesktop = null;
					HighlightAnnotationToolbarViewDesktop = null;
					StrikeOutAnnotationToolbarViewDesktop = null;
					UnderlineAnnotationToolbarViewDesktop = null;
					SquigglyAnnotationToolbarViewDesktop = null;
					StickyNoteSecondaryAnnotationToolbarViewDesktop = null;
					StampAnnotationToolbarViewDesktop = null;
					TextMarkupToolbarViewDesktop = null;
					ScrollViewGridMobile = null;
					BottomToolbarGridViewMobile = null;
					TopToolbarGridViewMobile = null;
					ScrollableIndicatorEnd = null;
					ScrollableIndicatorStart = null;
					TopToolbarMobile = null;
					BottomToolbarViewMobile = null;
					ToolbarGridView = null;
					m_documentManager = null;
					// All children are removed last, after every named child has been
					// unsubscribed, disposed or detached from its own container.
					for (int i = Children.Count - 1; i >= 0; i--)
					{
						Children.RemoveAt(i);
					}
					Children.Clear();
					base.Clear();
				});
			}
		}


		/// <summary>
		/// Initializes the visual component associated with the <see cref="SfPdfViewer"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The InitializeComponent method is not trim compatible")]
		private void InitializeComponent()
		{
			ApplyDynamicStyles();
			BackgroundColor = ControlBackgroundColor;
			AddScrollView();
			AnnotationConstants.ZoomFactor = ZoomFactor;
			PropertyChanged += OnPdfViewerPropertyChanged;
			SizeChanged += SfPdfViewer_SizeChanged;
			m_keyboardGestureManager = new KeyboardGestureManager(this);
			ToolbarGridView = new Grid();
			ToolbarGridView.RowDefinitions.Add(new RowDefinition() { Height = 64 });
			ToolbarGridView.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
			ToolbarGridView.RowDefinitions.Add(new RowDefinition() { Height = 64 });
			ScrollHeadView = CreateScrollHeadView();
			InitializeMobileToolbarLayout();
			InitializeAnnotationToolbarViewMobile();
			MinZoomFactor = 1;
			AddLoadingIndicator();
			InitializeCommands();

			AnnotationSettings.Ink.PropertyChanged += InkSettings_PropertyChanged;
			AnnotationSettings.InkEraser.PropertyChanged += InkEraserSettings_PropertyChanged;
			CreateToast();
		}

		/// <summary>
		/// Caps the visible stamp lists at two thirds of the viewer's height. For example, a viewer
		/// 900 high gives a cap of 600.
		/// </summary>
		private void SfPdfViewer_SizeChanged(object? sender, EventArgs e)
		{
			if (CustomStampListView != null && CustomStampListView.IsVisible)
			{
				// The custom list is only shrunk, never grown. It is set to the cap when its
				// request or its content already reaches it. A null content comparison is false,
				// so it leaves the height alone.
				if (CustomStampListView.HeightRequest >= this.Bounds.Height / 1.5 ||
				   (CustomStampListView?.Content as SfListView)?.GetVisualContainer().Bounds.Height > this.Bounds.Height / 1.5)
				{
					CustomStampListView.HeightRequest = this.Bounds.Height / 1.5;
				}
			}
			if (StandardStampListView != null && StandardStampListView.IsVisible)
			{
				// The standard list is always set to the cap while it is visible.
				StandardStampListView.HeightRequest = this.Bounds.Height / 1.5;
			}
		}

		/// <summary>
		/// Applies dynamic styles to the PDF viewer, updating its appearance based on theme.
		/// </summary>
		/// <remarks>This method is intended to adjust the PDF viewer's visual properties to reflect
		/// changes  in themes. It should be invoked when the theme is updated or when real-time style adjustments are
		/// required.  Ensure that the method is called on the main thread if it modifies UI elements.</remarks>
		private void ApplyDynamicStyles()
		{
			// "SfPdfViewerTheme" is the key the theme resources are registered under.
			ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
		}

		/// <summary>
		/// Initializes the layout for mobile toolbars and configures their placement within the toolbar grid view.
		/// </summary>
		/// <remarks>This method ensures that the top and bottom toolbar views are properly added to the
		/// toolbar grid view and are visible to the user. It also initializes additional components, such as scrollable
		/// indicators and the scroll view grid, to ensure proper functionality and layout for mobile devices. Ensure that
		/// the toolbar grid view and related controls are properly set up before calling this method.</remarks>
		private void InitializeMobileToolbarLayout()
		{
			// Rows 0, 1 and 2 match the 64, star and 64 row definitions of ToolbarGridView. The
			// top and bottom toolbars each get a fixed 64-unit row.
			TopToolbarGridViewMobile = new Grid();
			TopToolbarMobile = new TopToolbarView(this);
			// Toolbars is only added to when it exists. A toolbar left out here is not nulled by
			// the cleanup loop.
			Toolbars?.Add(TopToolbarMobile);
			Grid.SetRow(TopToolbarGridViewMobile, 0);
			TopToolbarMobile.IsAddedInView = true;
			TopToolbarGridViewMobile.Children.Add(TopToolbarMobile.ScrollableToolbar);
			ToolbarGridView?.Children.Add(TopToolbarGridViewMobile);
			ScrollViewGridMobile = new ScrollableViewContainer();
			Grid.SetRow(ScrollViewGridMobile, 1);
			// The scroll view and scroll head are added only if they were created before this
			// method runs. The scroll head is added second, so it is drawn above the scroll view.
			if (ScrollView != null)
				ScrollViewGridMobile.Children?.Add(ScrollView);

			if (ScrollHeadView != null)
				ScrollViewGridMobile.Children?.Add(ScrollHeadView);

			ToolbarGridView?.Children.Add(ScrollViewGridMobile);
			BottomToolbarGridViewMobile = new Grid();
			BottomToolbarViewMobile = new BottomToolbarView(this);
			Toolbars?.Add(BottomToolbarViewMobile);
			BottomToolbarViewMobile.IsAddedInView = true;

			if (BottomToolbarViewMobile.ScrollableToolbar != null)
			{
				// Pins the toolbar to the bottom edge of its 64-unit row.
				BottomToolbarViewMobile.ScrollableToolbar.VerticalOptions = LayoutOptions.End;
				BottomToolbarGridViewMobile.Children.Add(BottomToolbarViewMobile.ScrollableToolbar);
			}
			// This must follow the assignment of BottomToolbarViewMobile, because
			// ScrollableIndicator checks it. The indicators are added after the toolbar, so they
			// draw over it.
			ScrollableIndicator();
			Grid.SetRow(BottomToolbarGridViewMobile, 2);
			ToolbarGridView?.Children.Add(BottomToolbarGridViewMobile);
			if (ToolbarGridView != null)
				Children?.Add(ToolbarGridView);

			InitializeTooltip();
		}

		void InitializeTooltip()
		{
			// Any tooltip change redraws the viewer, because the tooltip is painted in OnDraw
			// rather than hosted as a child.
			tooltipHelper = new TooltipHelper(() =>
			{
				InvalidateDrawable();
			});
			// Makes OnDraw paint after the children, so the tooltip appears above the toolbars and
			// page content.
			DrawingOrder = DrawingOrder.AboveContent;
			tooltipHelper.Background = TooltipBackground;
			tooltipHelper.TextColor = TooltipTextColor;
			tooltipHelper.FontSize = TooltipTextSize;
			tooltipHelper.Padding = new Thickness(8);
		}

		protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
		{
			// Only the tooltip is drawn here. All other content comes from child views.
			tooltipHelper?.Draw(canvas);
		}

		internal void ShowToolTip(string text, Rect targetRect, TooltipPosition position)
		{
			// Does nothing until InitializeTooltip has run.
			if (tooltipHelper is null)
			{
				return;
			}
			tooltipHelper.Position = position;
			tooltipHelper.Text = text;
			tooltipHelper.Show(Frame, targetRect, true);
		}

		/// <summary>
		/// Configures scrollable indicators for the bottom toolbar in a mobile layout.
		/// </summary>
		/// <remarks>This method initializes two scrollable indicator controls, ScrollableIndicatorEnd and
		/// ScrollableIndicatorStart, which represent visual elements located at the bottom of the screen during a mobile
		/// layout. It also assigns a change event handler to the ScrollChanged event of the bottom toolbar, allowing
		/// dynamic adjustments to the indicator's behavior as the toolbar's scroll position changes.</remarks>
		private void ScrollableIndicator()
		{
			// The 64 by 64 size matches the bottom toolbar row height.
			Grid scrollableIndicatorEnd = new()
			{
				WidthRequest = 64,
				HeightRequest = 64,
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.End,
			};

			// The colour is solid from the right edge to 70% of the width, then fades to
			// transparent at the left edge.
			scrollableIndicatorEnd.Background = new LinearGradientBrush
			{
				StartPoint = new Point(0.7, 0),
				EndPoint = new Point(0.0, 0),
				GradientStops = new GradientStopCollection
				{
					new GradientStop{ Color = ScrollableIndicatorColor,Offset = 0f},
					new GradientStop{ Color = Colors.Transparent,Offset = 1f}
				}
			};

			ScrollableIndicatorEnd = scrollableIndicatorEnd;

			// Hidden at first, so only the end indicator shows initially.
			Grid scrollableIndicatorStart = new()
			{
				WidthRequest = 64,
				HeightRequest = 64,
				IsVisible = false,
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.Start,
			};

			// This is the mirror of the end indicator: solid up to 30% of the width, then fading
			// to transparent at the right edge.
			scrollableIndicatorStart.Background = new LinearGradientBrush
			{
				StartPoint = new Point(0.3, 0),
				EndPoint = new Point(1, 0.0),
				GradientStops = new GradientStopCollection
				{
					new GradientStop{ Color = ScrollableIndicatorColor,Offset = 0f},
					new GradientStop{ Color = Colors.Transparent ,Offset = 1f}
				}
			};

			ScrollableIndicatorStart = scrollableIndicatorStart;

			// The indicators are placed only when the bottom toolbar is visible. Otherwise they
			// exist but belong to no grid, so the Remove calls in cleanup find nothing.
			if (BottomToolbarViewMobile != null && BottomToolbarViewMobile.IsVisible)
			{
				// The subscription runs on a later dispatcher pass, not before this method
				// returns. Cleanup detaches it again.
				Dispatcher.Dispatch(() =>
				{
					if (BottomToolbarViewMobile.ScrollableToolbar != null)
						BottomToolbarViewMobile.ScrollableToolbar.ScrollChanged += ScrollView_ScrollChanged;
				});
				BottomToolbarGridViewMobile?.Children?.Add(ScrollableIndicatorStart);
				BottomToolbarGridViewMobile?.Children?.Add(ScrollableIndicatorEnd);
			}
		}

		#endregion
	}
}
