/*
 * Shows a PDF document as a set of page views, creating, rendering and removing one view per page
 * as the viewport manager reports which pages are needed. Page indexes are zero-based and a page
 * view's PageNumber is one-based, so most lookups subtract one. Two lists hold the shared state:
 * the pages that have a view and the pages whose content has been rendered. A page's position in
 * the first list is used as its position in Children, so additions and removals must keep the two
 * in step. Handlers from the text selection, text search and annotation helpers route each change
 * to the page view that owns it, usually through the dispatcher.
 */
using Syncfusion.Maui.Core;
using Syncfusion.Pdf;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Maui.Layouts;

namespace Syncfusion.Maui.PdfViewer
{
	internal partial class PdfDocumentView : SfView
    {
        #region Fields

        /// <summary>
        /// Source of the page bounds, page count, current page and zoom and scroll events. Its
        /// events drive the page life cycle: pages are requested, then their content, then viewport
        /// regions are redrawn.
        /// </summary>
        private ViewportManager? m_viewportManager;

        /// <summary>
        /// Gives access to the loaded document, which AddChild reads to copy each page's rotation
        /// into its view.
        /// </summary>
        private PdfDocumentManager? m_documentManager;

        /// <summary>
        /// Holds the annotations, form fields and form widgets that are drawn onto page views after
        /// their content is rendered.
        /// </summary>
        private AnnotationsLoader? annotationsLoader;

        /// <summary>
        /// Supplies the current selection page, selected line bounds and the bubble-based flag that
        /// the selection handlers read.
        /// </summary>
        private TextInfoManager? _textInfoManager;

        /// <summary>
        /// Zero-based page indexes that currently have a page view, in the order they were
        /// requested. GetChildIndex treats a page's position here as its index in Children.
        /// </summary>
        private List<int>? m_blankPageViewIndexes;

        /// <summary>
        /// Zero-based page indexes whose content rendering has been started. RenderPage uses it to
        /// skip pages it has already rendered.
        /// </summary>
        private List<int>? m_renderedPages;

        private TextSearchManager? m_textSearchManager;

        /// <summary>
        /// Created on the first word selection and reused after that. It is passed to page views so
        /// they can draw the selection ends.
        /// </summary>
        private SelectionEndHelper? _selectionEndHelper;

        /// <summary>
        /// The last selection-changed args passed to ShowContextMenu. When Handled is true, the
        /// context menu is not shown and the zoom and scroll handlers stop early.
        /// </summary>
        private TextSelectionChangedEventArgs? _selectionChangedEventArgs;

		/// <summary>
		/// When true, RenderPage renders pages again even if they are already in the rendered list,
		/// but skips loading annotations and form fields again. RenderPagesContent resets it to
		/// false after each pass.
		/// </summary>
		internal bool RerenderRequiredOnOrientaitonChange { get; set; } = false;

        #endregion Fields

        #region Constructors

		/// <summary>
		/// Centers the view in its parent. It also listens for removed children so both page lists
		/// drop a page whenever its view leaves Children.
		/// </summary>
		internal PdfDocumentView()
		{
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;

            ChildRemoved += PdfDocumentView_ChildRemoved;
		}

        #endregion Constructors

        #region Methods

        #region Public methods

        /// <summary>
        /// Stores the manager and subscribes to its selection events. WireSelectionEvents and
        /// UnwireSelectionAndTextSearchEvents add and remove the same two handlers later.
        /// </summary>
        internal void AssignTextInfoManager(TextInfoManager e)
		{
			_textInfoManager = e;
			if (_textInfoManager != null)
			{
                _textInfoManager.SelectionClearRequested += OnSelectionClearRequested;
				_textInfoManager.WordSelected += OnWordSelected;
			}
		}

		/// <summary>
		/// Only start and end of search are subscribed here. CurrentMatchChanged is added when a
		/// search starts and removed when it ends.
		/// </summary>
		internal void AssignTextSearchManager(TextSearchManager e)
        {
			m_textSearchManager = e;
			if (m_textSearchManager != null)
			{
				m_textSearchManager.SearchStarted += OnSearchStarted;
				m_textSearchManager.SearchEnded += OnSearchEnded;
			}
        }

        internal void AssignDocumentManager(PdfDocumentManager e)
        {
            m_documentManager = e;
        }

		/// <summary>
		/// AssignDocumentManager must be called first. Without a document manager the loader is
		/// ignored and the form widget handler is never attached.
		/// </summary>
		internal void AssignAnnotationsLoader(AnnotationsLoader e)
        {
            if (e != null && m_documentManager != null)
			{
				m_documentManager.annotationsLoader = e;
                this.annotationsLoader = e;
                if (this.annotationsLoader.FormWidgets is ObservableCollection<Widget> formwidgets)
                    formwidgets.CollectionChanged += FormWidgets_CollectionChanged;
            }
        }

        /// <summary>
        /// Only added widgets are handled. A widget whose page has no view yet is skipped here,
        /// because GetPage returns null for it.
        /// </summary>
        private void FormWidgets_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                foreach(Widget item in e.NewItems)
                {
                    int pageIndex = item.PageIndex;
                    var pageView = GetPage(pageIndex);
                    pageView?.AddOrQueueFormWidget(item);
                }
            }

        }

        internal void AssignViewportManager(ViewportManager e)
        {
            m_viewportManager = e;
            if (m_viewportManager != null)
            {
                m_viewportManager.PagesRequested += OnPagesRequested;
                m_viewportManager.PageContentsRequested += OnPageContentsRequested;
                m_viewportManager.ViewportChanged += OnViewportChanged;
                m_viewportManager.ZoomStarted += OnZoomStarted;
                m_viewportManager.ZoomEnded += OnZoomEnded;
                m_viewportManager.ScrollChanged += OnScrollChanged;
            }
        }

		/// <summary>
		/// Refreshes every page in the rendered list. RefreshContent checks again that the page
		/// still has a child view.
		/// </summary>
		internal void RefreshPages()
		{
            if (m_renderedPages == null) return;
            for (int i = 0; i < m_renderedPages.Count; i++)
            {
                RefreshContent(m_renderedPages[i]);
            }
		}

        /// <summary>
        /// The lists are cleared before the children are removed, so the ChildRemoved handler runs
        /// on empty lists. The child removal is dispatched, while the size drops to zero right
        /// away.
        /// </summary>
        internal void Unload()
        {
            m_blankPageViewIndexes?.Clear();
            m_renderedPages?.Clear();

            SizeTo(0, 0);
            DispatcherUtils.Dispatch(this, UnloadChildren);
        }

        internal void SizeTo(double width, double height)
		{
            WidthRequest = width;
            HeightRequest = height;
		}

		/// <summary>
		/// Goes through all children rather than only the current selection page, so no page keeps
		/// a context menu or selection rectangles.
		/// </summary>
		internal void RemoveTextSelection()
		{
			for (int i = 0; i < Children.Count; i++)
			{
				PdfPageView? page = Children[i] as PdfPageView;
				if (page != null)
				{
                    page.ClearContextMenu();
                    page.ClearSelectionRectangles();
				}
			}
		}

        /// <summary>
        /// MatchCollection is keyed by zero-based page index, hence PageNumber - 1. A page with no
        /// entry, or settings that are null, gets no highlight.
        /// </summary>
        private void HighlightMatches(PdfPageView pdfPageView)
        {
            if (m_textSearchManager!= null && m_textSearchManager.MatchCollection.TryGetValue(pdfPageView.PageNumber-1, out List<Rect>? rects) && rects != null)
            {
				TextSearchSettings? searchSettings = m_textSearchManager.Settings;
				if(searchSettings != null)
				pdfPageView.AddSearchHighlights(rects, searchSettings.OtherMatchesHighlightColor);
            }

        }

        /// <summary>
        /// Draws the selected line bounds onto the page. Selection ends are added only for
        /// bubble-based selection once the helper exists. The context menu appears only after
        /// ShowContextMenu has stored args that are not handled.
        /// </summary>
        internal void HighlightSelectedText(PdfPageView? pdfPageView)
		{
            if(_textInfoManager != null)
			{
				List<Rect> matchedRects = _textInfoManager.SelectedTextLineBoundsInPixels;
				pdfPageView?.AddSelectionHighlights(matchedRects);
				if (_textInfoManager.IsSelectionBubbleBased && _selectionEndHelper != null)
				{
					pdfPageView?.AddSelectionEnds(_selectionEndHelper);
				}

				if (_selectionChangedEventArgs != null)
				{
					if (!_selectionChangedEventArgs.Handled)
						pdfPageView?.ShowContextMenu();
				}
			}
		}

		/// <summary>
		/// The helper is created lazily and bound to the stored manager, not the sender. The
		/// selection becomes bubble-based only if the selected page currently has a view.
		/// </summary>
		private void OnWordSelected(object? sender, EventArgs e)
        {
			TextInfoManager? textInfoManager = sender as TextInfoManager;
			if (textInfoManager == null)
				return;

            if(_selectionEndHelper == null)
            {
                _selectionEndHelper = new SelectionEndHelper();

                if (_textInfoManager != null)
                _selectionEndHelper.AssignTextInfoManager(_textInfoManager);
            }

            PdfPageView? pdfPageView = GetPage(textInfoManager.CurrentSelectionPageNumber -1);
            if (pdfPageView != null)
            {
				pdfPageView?.AddSelectionEnds(_selectionEndHelper);
				textInfoManager.IsSelectionBubbleBased = true;
			}

		}
        internal void SetFlowDirection(FlowDirection flowDirection)
        {
            _textInfoManager?.UpdateDirection(flowDirection);
        }

        /// <summary>
        /// The args are stored before the null check, so the zoom, scroll and highlight paths can
        /// read Handled later even when there is no text manager.
        /// </summary>
        internal void ShowContextMenu(TextSelectionChangedEventArgs textSelectionChangedEvent)
        {
            _selectionChangedEventArgs = textSelectionChangedEvent;
            if (_textInfoManager == null)
                return;

            PdfPageView? pdfPageView = GetPage(_textInfoManager.CurrentSelectionPageNumber - 1);
            if (pdfPageView!= null && !textSelectionChangedEvent.Handled)
                pdfPageView.ShowContextMenu();
        }

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Clears everything selection-related on the selected page and resets the bubble-based
		/// flag. If that page has no view, nothing is cleared and the flag stays as it was.
		/// </summary>
		private void OnSelectionClearRequested(object? sender, EventArgs e)
		{
			TextInfoManager? textInfoManager = sender as TextInfoManager;
            if (textInfoManager == null)
                return;

			PdfPageView? page = GetPage(textInfoManager.CurrentSelectionPageNumber - 1);
            if (page != null)
            {
				page.ClearSelectionRectangles();
                page.ClearContextMenu();
                page.RemoveSelectionEnds();
                textInfoManager.IsSelectionBubbleBased = false;
			}
        }

		/// <summary>
		/// Converts a zero-based page index into its page view. It returns null when the page has
		/// no view or its recorded position is past the end of Children.
		/// </summary>
		private PdfPageView? GetPage(int pageIndex)
        {
            int childIndex = GetChildIndex(pageIndex);
            if (childIndex >= 0 && childIndex < Children.Count)
            {
                return Children[childIndex] as PdfPageView;
            }
            return null;
        }

        /// <summary>
        /// Scrolls only when the current match lies outside the viewport. With no viewport manager
        /// the comparison with false fails, so no scroll happens. CurrentInstanceItemIndex selects
        /// the rectangle within that page's matches.
        /// </summary>
        private void ShowCurrentInstance(int pageIndex, DisplayPosition displayPosition)
		{
			if (m_textSearchManager != null && m_textSearchManager.MatchCollection != null && m_textSearchManager.MatchCollection.ContainsKey(pageIndex))
			{
				List<Rect> rects = m_textSearchManager.MatchCollection[pageIndex];
				if (rects != null)
				{
					Rect currentRect = rects[m_textSearchManager.CurrentInstanceItemIndex];
					if (m_viewportManager?.IsRectInsideViewport(currentRect, pageIndex) == false)
					{
                        m_viewportManager?.GoToPageAndBounds(pageIndex, currentRect, displayPosition);
					}
				}
			}

		}

        /// <summary>
        /// Recolors the current match only on the page view that holds it, using the current-match
        /// color. Other pages are left unchanged.
        /// </summary>
        private void EmphasizeCurrentInstance(PdfPageView? pdfPageView)
        {
            if (m_textSearchManager == null || m_textSearchManager.Settings == null)
                return;

            int currentInstancePageIndex = m_textSearchManager.CurrentInstancePageIndex;
            if (currentInstancePageIndex == pdfPageView.PageNumber - 1)
            {
                pdfPageView.ChangeMatchColor(m_textSearchManager.CurrentInstanceItemIndex, m_textSearchManager.Settings.CurrentMatchHighlightColor);
            }
        }

        /// <summary>
        /// Restores the other-matches color on the previous match, so only one match stands out at
        /// a time.
        /// </summary>
        private void DeEmphasizePreviousInstance(PdfPageView? pdfPageView)
        {
            if (m_textSearchManager == null || m_textSearchManager.Settings == null)
                return;

            int previousInstancePageIndex = m_textSearchManager.PreviousInstancePageIndex;
            if (previousInstancePageIndex == pdfPageView.PageNumber - 1)
            {
                pdfPageView.ChangeMatchColor(m_textSearchManager.PreviousInstanceItemIndex, m_textSearchManager.Settings.OtherMatchesHighlightColor);
            }
        }

        /// <summary>
        /// Returns -1 when the list is null or the page has no view. For example, if the list is
        /// [4, 5, 6], page index 5 maps to child 1.
        /// </summary>
        private int GetChildIndex(int pageIndex)
        {
            return m_blankPageViewIndexes?.IndexOf(pageIndex) ?? -1;
        }

        /// <summary>
        /// Only pages that are both in the rendered list and have a view are refreshed.
        /// </summary>
        private void RefreshContent(int pageIndex)
		{
			if (m_renderedPages == null)
            return;

            if (m_renderedPages.Contains(pageIndex))
            {
				int childIndex = GetChildIndex(pageIndex);
                if (childIndex != -1)
				{
					PdfPageView? page = Children[childIndex] as PdfPageView;
					if (page != null)
						page.RefreshContent();
				}
			}

		}

		/// <summary>
		/// Also removes CurrentMatchChanged, in case a search was still active when unwiring.
		/// </summary>
		internal void UnwireSelectionAndTextSearchEvents()
		{
			if (_textInfoManager != null)
			{
				_textInfoManager.SelectionClearRequested -= OnSelectionClearRequested;
				_textInfoManager.WordSelected -= OnWordSelected;
			}

			if (m_textSearchManager != null)
			{
				m_textSearchManager.SearchStarted -= OnSearchStarted;
				m_textSearchManager.SearchEnded -= OnSearchEnded;
                m_textSearchManager.CurrentMatchChanged -= OnCurrentMatchChanged;
			}
		}

		internal void WireSelectionEvents()
		{
			if(_textInfoManager != null)
			{
                _textInfoManager.SelectionClearRequested += OnSelectionClearRequested;
				_textInfoManager.WordSelected += OnWordSelected;
			}
		}

		/// <summary>
		/// The flag is cleared once the render calls have been queued. The dispatched part of
		/// RenderPage reads it when it runs.
		/// </summary>
		private void RenderPagesContent(List<int> pageIndexes)
        {
            for (int i = 0; i < pageIndexes.Count; i++)
            {
                RenderPage(pageIndexes[i]);
            }

			RerenderRequiredOnOrientaitonChange = false;
        }

		/// <summary>
		/// When the annotation's page has no view, the annotation's view is only marked through
		/// SetMarkAnnotationViewDirty(false) and nothing is drawn.
		/// </summary>
		internal void UpdateAnnotationView(Annotation annotation, string propertyToUpdate)
		{
			if(annotation != null)
			{
				var pageView = GetPage(annotation.PageNumber - 1);
				if(pageView != null)
				{
					pageView.UpdateAnnotationView(annotation, propertyToUpdate);
				}
				else
				{
                    annotation.SetMarkAnnotationViewDirty(false);
				}
			}
		}

        /// <summary>
        /// Adds the page to the rendered list at once, so repeated requests are skipped. The view
        /// lookup and rendering run on the dispatcher, after the page's child may have been added.
        /// </summary>
        private void RenderPage(int pageIndex)
        {
            m_renderedPages ??= []; // If null then assign the new instance
            if (m_renderedPages.Contains(pageIndex))
            {
                if (!RerenderRequiredOnOrientaitonChange)
                    return;
            }

            if(!m_renderedPages.Contains(pageIndex))
            m_renderedPages?.Add(pageIndex);
            DispatcherUtils.Dispatch(this, () =>
            {
                int childIndex = GetChildIndex(pageIndex);

                if (childIndex != -1)
                {
                    if (Children.Count > childIndex)
                    {
                        if (Children[childIndex] is PdfPageView pdfPageView)
                        { 
                            // The handler unsubscribes itself in OnContentRendered, so each render
                            // pass adds highlights once.
                            pdfPageView.ContentRendered += OnContentRendered;
                            pdfPageView?.RenderContent();
                            // Update the content avaliable inside the pdfpageView if they were rendered before. For orientation change we are not rendering again.
                            if (!RerenderRequiredOnOrientaitonChange)
                            {
								// Form fields are rendered only when the collection has items.
								// Annotations are always rendered once a loader is present.
								if (annotationsLoader != null && pdfPageView != null)
								{
									ObservableCollection<FormField>? formFields = annotationsLoader.FormFields;
									if (formFields != null && formFields.Any())
										annotationsLoader.RenderFormFields(pdfPageView);
									annotationsLoader.RenderAnnotations(pdfPageView);
								}
								
                            }
                        }
                    }
                }
            });
        }

		/// <summary>
		/// A ZOrder of -1 means not yet assigned. The annotation gets one more than the highest
		/// ZOrder on its page, or 0 when the page has none. For example, existing values 0 and 2
		/// give 3. The query runs before the dispatched add, so the new annotation is not counted.
		/// </summary>
		internal void AddAnnotation(Annotation annotation)
        {
            if (annotationsLoader != null && annotationsLoader.Annotations != null)
            {
                var annotations = annotationsLoader.Annotations.Where(x => x.PageNumber == annotation.PageNumber);
                if (annotation.ZOrder == -1)
                    annotation.ZOrder = annotations.Count() > 0 ? annotations.Max(x => x.ZOrder) + 1 : 0;
                DispatcherUtils.Dispatch(this, () =>
                {
                    // Adding to the collection, queuing on the page view and updating the
                    // removed-annotation collection with false all run together on the dispatcher.
                    annotationsLoader?.Annotations?.Add(annotation);
                    var pdfPageView = GetPage(annotation.PageNumber - 1);
                    pdfPageView?.AddOrQueueAnnotation(annotation);
                    annotationsLoader?.UpdateRemovedAnnotationCollection(annotation, false);
                });
            }
        }

        /// <summary>
        /// The rendered list holds zero-based indexes, which GetPage expects. Each page is updated
        /// in its own dispatched call.
        /// </summary>
        internal void SetTextInfoManager()
        {
			if (m_renderedPages != null)
			{
				foreach (int renderedPageNumber in m_renderedPages)
				{
					DispatcherUtils.Dispatch(this, () =>
					{
						PdfPageView? pdfPageView = GetPage(renderedPageNumber);
						if (pdfPageView != null)
							pdfPageView.SetTextInfoManager();
					});
				}
			}

        }

        /// <summary>
        /// To close the combo box list view
        /// </summary>
		internal void CloseComboBoxListView()
        {
			for (int i = 0; i < Children.Count; i++)
			{
				PdfPageView? page = Children[i] as PdfPageView;
				if (page != null)
				{
                    page.CloseAllComboBoxListView();
				}
			}
        }

        /// <summary>
        /// To unfocus form fields
        /// </summary>
		internal void UnfocusFormFields()
        {
			for (int i = 0; i < Children.Count; i++)
			{
				PdfPageView? page = Children[i] as PdfPageView;
				if (page != null)
				{
					page.UnfocusFormFields();
				}
			}
        }

        /// <summary>
        /// Does nothing when the annotation's page has no view.
        /// </summary>
        internal void EraseInkPoints(Annotation annotation, PointF point, float thickness)
        {
            PdfPageView? pageView = GetPage(annotation.PageNumber - 1);
			pageView?.EraseInkPoints(annotation, point, thickness);
		}
        /// <summary>
        /// To update the ink eraser thickness when it is changed.
        /// </summary>
        /// <param name="pageNumber">The page number</param>
        internal void InkEraserThicknessChanged(int pageNumber)
        {
			PdfPageView? pageView = GetPage(pageNumber - 1);
			pageView?.UpdateInkEraserThickness();
		}
        /// <summary>
        /// Removal goes first from the collection, then from the page view if one exists, then into
        /// the removed-annotation collection with true.
        /// </summary>
        internal void RemoveAnnotation(Annotation annotation)
        {
            if (annotation != null)
            {
                annotationsLoader?.Annotations?.Remove(annotation);
                var pageView = GetPage(annotation.PageNumber - 1);
                pageView?.RemoveAnnotation(annotation);
                annotationsLoader?.UpdateRemovedAnnotationCollection(annotation, true);
            }
        }

        /// <summary>
        /// The IsSelected flag is set even when the page has no view to show the selection.
        /// </summary>
        internal void SelectAnnotation(Annotation annotation)
        {
            annotation.IsSelected = true;
            var pageView = GetPage(annotation.PageNumber - 1);
            pageView?.SelectAnnotation(annotation);
        }

        /// <summary>
        /// When the page has no view, the deselection is reported through the loader with new event
        /// args instead of through the page.
        /// </summary>
        internal void DeselectAnnotation(Annotation annotation)
        {
            if (annotation != null)
            {
                annotation.IsSelected = false;
                var pageView = GetPage(annotation.PageNumber - 1);
                if (pageView != null)
                    pageView?.DeselectAnnotation(annotation);
                else
                {
                    annotationsLoader?.OnAnnotationDeselected(new AnnotationEventArgs(annotation));
                }
            }
        }

        /// <summary>
        /// Clears the list after use, so the list it is given is emptied.
        /// </summary>
        private void RequestPages(List<int> pageIndexes)
		{
			for (int i = 0; i < pageIndexes.Count; i++)
			{
				int pageIndex = pageIndexes[i];
				RequestPage(pageIndex);
			}
			pageIndexes.Clear();
		}

        /// <summary>
        /// The index is recorded right away, but the child is added later on the dispatcher.
        /// GetChildIndex can therefore return a position that Children does not yet reach, which
        /// the bounds checks elsewhere handle.
        /// </summary>
        private void RequestPage(int pageIndex)
        {
			m_blankPageViewIndexes ??= new List<int>();
            m_blankPageViewIndexes?.Add(pageIndex);
            DispatcherUtils.Dispatch(this, () => AddChild(pageIndex));
        }

		/// <summary>
		/// Needs the page bounds to size the view. Without the viewport manager or its bounds, no
		/// child is added, while the index stays in the list.
		/// </summary>
		private void AddChild(int pageIndex)
		{
			if (m_viewportManager == null || m_viewportManager.PagesBoundsInfo == null)
				return;

			Rect bounds = m_viewportManager.PagesBoundsInfo[pageIndex];
			PdfPageView pdfPageView = new PdfPageView() { PageNumber = pageIndex + 1 };
            // The page shows a busy state until its content is rendered.
            pdfPageView.StartShowBusy();
			if (m_documentManager != null && m_documentManager.LoadedDocument != null)
			{
				PdfPageBase pageBase = m_documentManager.LoadedDocument.Pages[pageIndex];
				pdfPageView.PdfPageRotateAngle = pageBase.Rotation;
			}
			pdfPageView.AssignViewportManager(m_viewportManager);
			pdfPageView.AssignDocumentManager(m_documentManager);
			pdfPageView.AssignTextInfoManager(_textInfoManager);
            pdfPageView.AssignAnnotationsLoader(annotationsLoader);
			LayoutView(pdfPageView, bounds);
			// The view is laid out before it is added, so it gets its bounds when it first enters
			// the layout.
			Children.Add(pdfPageView);
		}

		/// <summary>
		/// With XProportional, an X of 0.5 uses AbsoluteLayout's proportional placement to center
		/// the view horizontally. Y, width and height stay in device-independent units from the
		/// page bounds.
		/// </summary>
		private void LayoutView(View view, Rect bounds)
        {
            AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.XProportional);
			bounds.X = 0.5;
			AbsoluteLayout.SetLayoutBounds(view, bounds);
		}

		/// <summary>
		/// Walks backwards because each removal shifts the later children down. Any text extraction
		/// still running for the page is cancelled, then the page is unloaded and detached from its
		/// handler.
		/// </summary>
		private void UnloadChildren()
        {
			int count = Children.Count;
            for (int i = count - 1; i >= 0; i--)
            {
				PdfPageView? page = Children[i] as PdfPageView;
				if (page != null)
				{
                    Children.Remove(page);
                    if (_textInfoManager != null)
						_textInfoManager.CancelExtractTextProcess(page.PageNumber);
					page.Unload();
                    page.Handler = null;
                }
            }
        }

		/// <summary>
		/// Clears the list after use, like RequestPages.
		/// </summary>
		private void RemovePages(List<int> pageIndexes)
		{
			for (int i = 0; i < pageIndexes.Count; i++)
			{
				int pageIndex = pageIndexes[i];
				RemovePage(pageIndex);
			}
			pageIndexes.Clear();
		}

        /// <summary>
        /// The child index is looked up inside the dispatched call, so it reflects the list as it
        /// is when the removal runs.
        /// </summary>
        private void RemovePage(int pageIndex)
		{
            DispatcherUtils.Dispatch(this, () => RemoveChild(GetChildIndex(pageIndex)));
		}

		/// <summary>
		/// Uses UnloadForCurrentPage rather than Unload, which the full document unload uses.
		/// </summary>
		private void RemoveChild(int childIndex)
        {
            if (childIndex != -1)
            {
				if (Children.Count > childIndex)
				{
					PdfPageView? pdfPageView = Children[childIndex] as PdfPageView;
					if (pdfPageView != null)
					{
						Children.Remove(pdfPageView);
						if (_textInfoManager != null)
							_textInfoManager.CancelExtractTextProcess(pdfPageView.PageNumber);
						pdfPageView.UnloadForCurrentPage();
					}
				}
			}
        }

        /// <summary>
        /// Removing the page from both lists keeps page positions and child positions in step for
        /// GetChildIndex.
        /// </summary>
        private void PdfDocumentView_ChildRemoved(object? sender, ElementEventArgs e)
        {
            PdfPageView? pdfpage = e.Element as PdfPageView;
            if (pdfpage != null)
            {
				m_renderedPages?.RemoveAll(x => x == pdfpage.PageNumber - 1);
				m_blankPageViewIndexes?.RemoveAll(x => x == pdfpage.PageNumber - 1);
            }
        }

        /// <summary>
        /// Search highlights and the current match are applied only when a search has matches. The
        /// selection is redrawn only on the page that holds it.
        /// </summary>
        private void OnContentRendered(object? sender, EventArgs e)
        {
            DispatcherUtils.Dispatch(this, () =>
            {
                if (sender is PdfPageView pdfPageView)
                {
                    pdfPageView.ContentRendered -= OnContentRendered;
                    // When search string is rendered, the search highlights in the visible pages are rendered along with the content.
                    if (m_textSearchManager != null && m_textSearchManager.MatchCollection.Count > 0)
                    {
                        HighlightMatches(pdfPageView);
                        EmphasizeCurrentInstance(pdfPageView);
                    }

                    if (_textInfoManager != null && _textInfoManager.CurrentSelectionPageNumber == pdfPageView.PageNumber)
						HighlightSelectedText(pdfPageView);
                }
            });
        }

		/// <summary>
		/// Highlights a newly searched page only if its content is already rendered. Pages rendered
		/// later get their highlights in OnContentRendered. The page index is read before
		/// dispatching, so later progress cannot change it.
		/// </summary>
		internal void OnSearchProgress(TextSearchProgressEventArgs e)
		{
			TextSearchManager? textSearchManager = m_textSearchManager;
			if (textSearchManager != null)
			{
				if (textSearchManager.SearchResults == null || textSearchManager.SearchResults.TotalMatchesCount == 0)
					return;

				int pageIndex = textSearchManager.SearchResults.CurrentParsedPageIndex;
				DispatcherUtils.Dispatch(this, () =>
				{
					if (m_renderedPages != null && m_renderedPages.Contains(pageIndex) && textSearchManager.MatchCollection[pageIndex] != null)
					{
						PdfPageView? pdfPageView = GetPage(pageIndex);
						if (pdfPageView != null && pdfPageView.IsContentRendered)
						{
							HighlightMatches(pdfPageView);
							EmphasizeCurrentInstance(pdfPageView);
						}
					}
				});

			}
		}

		/// <summary>
		/// Clears the search flag on the loader and stops following match changes until the next
		/// search starts.
		/// </summary>
		private void OnSearchEnded(object? sender, EventArgs e)
		{
            if (annotationsLoader != null)
                annotationsLoader.IsSearchStarted = false;
			TextSearchManager? textSearchManager = sender as TextSearchManager;
			if (textSearchManager != null)
			{
                if (m_renderedPages != null && m_renderedPages.Count > 0)
                {
					DispatcherUtils.Dispatch(this, () =>
					{
						// While searching, LTR also applied to the RTL based pages. So realigning to proper direction
						for (int i = 0; i < m_renderedPages.Count; i++)
						{
							PdfPageView? pdfPageView = GetPage(m_renderedPages[i]);
							pdfPageView?.ClearSearchRectangles();
							pdfPageView?.SetTextInfoManager();

						}
					});

				}

                textSearchManager.CurrentMatchChanged -= OnCurrentMatchChanged;
			}
		}

		/// <summary>
		/// Subscribes to match changes for this search and brings the first match into view at the
		/// start of the viewport.
		/// </summary>
		private void OnSearchStarted(object? sender, EventArgs e)
		{
			if(annotationsLoader != null)
				annotationsLoader.IsSearchStarted = true;
			TextSearchManager? textSearchManager = sender as TextSearchManager;
			if(textSearchManager != null)
			{
                textSearchManager.CurrentMatchChanged += OnCurrentMatchChanged;

				int pageIndex = textSearchManager.CurrentInstancePageIndex;
                ShowCurrentInstance(pageIndex, DisplayPosition.Start);
			}

        }

		/// <summary>
		/// Invoke CurrentMatchChanged when the search string is visible in the current viewport. Since CurrentMatchChanged event is not handled based propertyChange as it causes performance issue.
		/// </summary>
		internal void InvokeMatchingTextChanged()
        {
            if (m_textSearchManager != null)
                m_textSearchManager.CurrentMatchChanged += OnCurrentMatchChanged;
        }

        /// <summary>
        /// While the search is still running, the match is shown with Auto placement so scrolling
        /// is less abrupt. After it ends, the match is centered. The previous match is then dimmed
        /// only if its page has a view.
        /// </summary>
        private void OnCurrentMatchChanged(object? sender, EventArgs e)
        {
			TextSearchManager? textSearchManager = sender as TextSearchManager;
			if (textSearchManager != null)
			{
                int pageIndex = textSearchManager.CurrentInstancePageIndex;
                if (textSearchManager.IsSearchProgressing)
                {
                    ShowCurrentInstance(pageIndex, DisplayPosition.Auto);
                }
                else
                    ShowCurrentInstance(pageIndex, DisplayPosition.Center);

                var current = GetPage(pageIndex);
                if (current != null)
                    EmphasizeCurrentInstance(current);

                var previous = GetPage(textSearchManager.PreviousInstancePageIndex);
                if (previous != null)
                    DeEmphasizePreviousInstance(previous);
            }
        }

        /// <summary>
        /// Redraws the viewport region only for rendered pages whose view reports that it needs it.
        /// </summary>
        private void OnViewportChanged(object? sender, EventArgs e)
        {
			if (m_renderedPages == null)
				return;

			PdfPageView? pageView;
			for (int i = 0; i < m_renderedPages.Count; i++)
			{
				int childIndex = GetChildIndex(m_renderedPages[i]);
				if (childIndex != -1)
				{
					if (Children.Count > childIndex && Children[childIndex] is PdfPageView pdfPageView)
					{
						pageView = pdfPageView;
						if (pageView.IsViewportRenderingRequired)
						{
							pageView?.RenderViewportRegion();
						}
					}
				}
			}

        }

        /// <summary>
        /// Sorts the requested pages and adds one neighbour on each side, so nearby pages are
        /// ready. For example, [5, 3, 4] becomes [2, 3, 4, 5, 6] when there are more than 7 pages.
        /// This changes the event's own list. The lists returned by CompareLists are then used to
        /// remove and request pages.
        /// </summary>
        private void OnPagesRequested(object? sender, PagesChangedEventArgs e)
        {
			if (e == null)
				return;

			if (e.CurrentPages != null && e.CurrentPages.Count > 0)
			{
				List<int> pageIndexes = e.CurrentPages;
				pageIndexes.Sort();

				if (pageIndexes.Count > 0 && pageIndexes[0] > 0)
					pageIndexes.Insert(0, pageIndexes[0] - 1);

				if (m_viewportManager != null && pageIndexes[pageIndexes.Count - 1] < m_viewportManager.PageCount - 1)
					pageIndexes.Add(pageIndexes[pageIndexes.Count - 1] + 1);

				CollectionUtils.CompareLists(m_blankPageViewIndexes, pageIndexes, out List<int>? pageIndexesToRequest, out List<int>? pageIndexesToRemove);
				if (pageIndexesToRemove != null && pageIndexesToRemove.Count > 0)
					RemovePages(pageIndexesToRemove);
				if (pageIndexesToRequest != null && pageIndexesToRequest.Count > 0)
					RequestPages(pageIndexesToRequest);
			}
			e.Handled = true;

		}

		/// <summary>
		/// Renders content for every page that has a view. Pages already rendered are skipped
		/// unless a rerender is required.
		/// </summary>
		private void OnPageContentsRequested(object? sender, EventArgs e)
        {
            if (m_blankPageViewIndexes != null && m_blankPageViewIndexes.Count > 0)
            {
                RenderPagesContent(m_blankPageViewIndexes);
            }
        }

        /// <summary>
        /// Only the current page is affected. Selection ends, the context menu and the stored
        /// pointer position are cleared while zooming.
        /// </summary>
        private void OnZoomStarted(object? sender, EventArgs e)
        {
			if (m_viewportManager == null)
				return;

			int childIndex = GetChildIndex(m_viewportManager.CurrentPageNumber - 1);
            if (childIndex != -1)
            {
				if (Children.Count > childIndex)
				{
					if (Children[childIndex] is PdfPageView pdfPageView)
					{
						pdfPageView.IsZoomStarted = true;
						pdfPageView.RemoveSelectionEnds();
						pdfPageView.ClearContextMenu();
						pdfPageView.PointerPressedPosition = null;
					}
				}
			}

		}

		/// <summary>
		/// Ends zoom mode on the current page. If the selection is on that page and not handled, it
		/// restores the selection ends for bubble-based selection and shows the context menu when
		/// lines are selected.
		/// </summary>
		private void OnZoomEnded(object? sender, EventArgs e)
		{
			PdfPageView? pdfPageView;
			PdfPageView? nextPageView = null;
			if (m_viewportManager != null)
			{
				int childIndex = GetChildIndex(m_viewportManager.CurrentPageNumber - 1);
				if (childIndex != -1)
				{
					if (Children.Count > childIndex)
					{
						if (Children[childIndex] is PdfPageView PdfPageView)
						{
							pdfPageView = PdfPageView;
							if (pdfPageView != null)
							{
								nextPageView = pdfPageView;
								pdfPageView.IsZoomStarted = false;
							}
						}
					}
				}
			}


			if (_selectionChangedEventArgs != null && _selectionChangedEventArgs.Handled) 
                return;

			if (m_viewportManager == null) 
                return;

			if (_textInfoManager != null)
			{
                if (_selectionEndHelper != null && _textInfoManager.IsSelectionBubbleBased && _textInfoManager.CurrentSelectionPageNumber == nextPageView?.PageNumber)
				{
					nextPageView?.AddSelectionEnds(_selectionEndHelper);
				}

				if (_textInfoManager.CurrentSelectionPageNumber == nextPageView?.PageNumber)
				{
					if (_textInfoManager.SelectedTextLineBoundsInPixels.Count > 0)
					{
						nextPageView?.ShowContextMenu();
					}
				}
			}
		}

		/// <summary>
		/// When the selection is on the current page and has rectangles, the context menu is
		/// cleared and shown again so it follows the scroll.
		/// </summary>
		private void OnScrollChanged(object? sender, EventArgs e)
        {
			if (_selectionChangedEventArgs != null && _selectionChangedEventArgs.Handled)
				return;

			if (m_viewportManager == null || _textInfoManager == null)
				return;

			int childIndex = GetChildIndex(m_viewportManager.CurrentPageNumber - 1);
			if (childIndex != -1)
			{
				if (Children.Count > childIndex)
				{
					if (Children[childIndex] is PdfPageView pdfPageView)
					{
						if (_textInfoManager.CurrentSelectionPageNumber != pdfPageView.PageNumber)
							return;

						if (pdfPageView?.m_selectionRectangles?.Count <= 0 || pdfPageView?.m_selectionRectangles == null)
							return;

						pdfPageView?.ClearContextMenu();
						pdfPageView?.ShowContextMenu();
                    }
				}
			}

		} 

        #endregion Private methods

        #region Internal methods

        /// <summary>
        /// Discard all the childs from the document view
        /// </summary>
        internal void Dispose()
        {
			int count = Children.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				PdfPageView? page = Children[i] as PdfPageView;
				if (page != null)
				{
					Children.Remove(page);
					page.Unload();
					page.Dispose();
				}
			}

			if (_textInfoManager != null)
				_textInfoManager = null;

			if (_selectionChangedEventArgs != null)
                _selectionChangedEventArgs = null;

			if (annotationsLoader != null)
				annotationsLoader = null;

			if (m_viewportManager != null)
				m_viewportManager = null;

			if (m_documentManager != null)
				m_documentManager = null;
        }

        #endregion Internal methods

		#endregion Methods
	}
}
