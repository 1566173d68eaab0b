using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using System;
using System.Linq;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Interactive;

#if MACCATALYST || IOS
using UIKit;
#endif

#if WINDOWS
using Colors = Microsoft.UI.Colors;
#endif
using System.Collections.Generic;
using Syncfusion.Maui.Core.Annotations;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Representing a PDF viewer control, which provides an easy way to view a PDF document.
    /// </summary>
    public partial class SfPdfViewer : SfView, ITouchListener, Syncfusion.Maui.Themes.IThemeElement
    {
        #region Methods

        /// <summary>
        /// Check whether hyperlink event can invoke
        /// </summary>
        /// <returns>Check whether <see cref="CanInvokeHyperlinkClickedEvent"/> event can invoke or not.</returns>
        private bool CanInvokeHyperlinkClickedEvent()
        {
            if (this.PageLayoutMode == PageLayoutMode.Continuous && this.DocumentView != null)
            {
                return this.DocumentView.Children.OfType<PdfPageView>().Any(x => x.CanInvokeHyperlinkEvent());
            }
            else if (this.SinglePageViewContainer != null)
            {
                var singlePageView = this.GetCurrentSinglePageView(this.PageNumber);
                if (singlePageView?.Content is PdfPageView pdfPageView)
                {
                    return pdfPageView.CanInvokeHyperlinkEvent();
                }
            }
            return false;
        }

        private void CancelCurrentProgress()
        {
            if (m_cancellationTokenSource != null)
            {
                m_cancellationTokenSource?.Cancel();
                m_cancellationTokenSource = null;
            }
        }

        internal void UnloadViews()
        {
            this.ScrollView?.Unload();
            this.UpdateExtentDimensions();
            this.DocumentView?.Unload();
            this.SinglePageViewContainer?.Unload();
            this.CloseDialog(this.messageDialog);
            this.CloseDialog(this.hyperlinkDialog);
            this.CloseDialog(this.comboBoxFormFieldListDialog);
            this.CloseDialog(this.listBoxFormFieldListDialog);
            this.freeTextDialog?.FreeTextEditor?.HideKeyboard();
            this.StickyNoteDialog?.StickyNoteEditor?.HideKeyboard();
            this.CustomStampViewDialogMobile?.customStampDialogLayout?.CustomEntry?.HideKeyboard();
            this.ScrollHeadView?.PageNavigationDialog?.PageEntry?.HideKeyboard();
            if (SearchToolbarViewMobile is SearchToolbar searchToolBar)
            {
                searchToolBar.searchEntry?.HideKeyboard();
            }
            CloseDialog(this.ScrollHeadView?.PageNavigationDialog);
            this.CloseDialog(this.freeTextDialog);
            this.CloseDialog(this.StickyNoteDialog, false);
            this.UnloadOutlineView();
            if (SearchToolbarViewMobile is SearchToolbar mobileSearchToolbar)
            {
                if (mobileSearchToolbar.searchEntry != null)
                    mobileSearchToolbar.searchEntry.Text = string.Empty;
                if (mobileSearchToolbar.ScrollableToolbar != null && mobileSearchToolbar.ScrollableToolbar.IsVisible)
                {
                    mobileSearchToolbar.ScrollableToolbar.IsVisible = false;
                }
            }
            this.ScrollHeadView?.CanShow(false);
            SinglePageScrollHeadView?.CanShow(false);
        }

        private void CloseComboBoxListView()
        {
            DocumentView?.CloseComboBoxListView();
        }

        internal void CloseAllDialogs()
        {
            CloseDialog(this.passwordDialog);
            CloseDialog(this.messageDialog);
            CloseDialog(this.hyperlinkDialog);
            CloseDialog(this.StickyNoteDialog, false);
            this.CloseDialog(this.comboBoxFormFieldListDialog);
            this.CloseDialog(this.listBoxFormFieldListDialog);
            this.CloseSignatureDialog();
        }

        internal void CloseOverlayToolbar(bool e = false)
        {
            this.HideTextMarkupAnnotationDialog();
            this.HideShapeAnnotationDialog();
            this.CloseColorPalette();
            this.CloseOpacityPalette();
            this.CloseFreeTextColorPalette();
            this.CloseThicknessPalette();
            this.CloseStrokeAndFillColorPalette();
            this.CloseSearchDialog(e);
            this.CloseStampDialogs();
            this.CloseStickyNoteIconsListViewDesktop();
            this.CloseViewModeListViewDesktop();
            this.ClosePageSizeListView();
            this.CloseFontSizeListView();
        }

        internal void UnfocusFormFields()
        {
            CloseComboBoxListView();
            DocumentView?.UnfocusFormFields();
            this.SinglePageViewContainer?.UnfocusFormFields();
        }

        private void UnloadOutlineView()
        {
            this.documentOutline?.Clear();
            if (this.OutlineView != null)
            {
                this.OutlineView.Unload();
            }
        }

        /// <summary>
        /// Unload the content in PdfViewer.
        /// </summary>
        public void UnloadDocument()
        {
            Unload();
            LoadingIndicator?.CanShowBusy(false);
            DispatcherUtils.Dispatch(this, () =>
            {
                passwordDialog?.Reset();
            });
        }
#region internal
        internal void ResetState()
        {
            CloseComboBoxListView();
            this.changeTracker?.ClearStacks();
            this.SelectedAnnotation = null;
            this.AnnotationMode = AnnotationMode.None;
        }

        internal void Unload()
        {
            this.ResetState();
            m_isDocumentLoaded = false;
            this.UnloadDocumentResources();
            m_textSearchManager?.Clear();
            m_textSearchManager = null;
            this.focusedStickyNote = null;
            SignatureHelper.CurrentSignatureItem = null;
            DispatcherUtils.Dispatch(this, () =>
            {
                UnloadViews();
                DocumentUnloaded?.Invoke(this, EventArgs.Empty);
            });
            DispatcherUtils.Dispatch(this, () =>
            {
                TopToolbarMobile?.DisableTopToolbarIcons();
                BottomToolbarViewMobile?.DisableBottomToolbarIcons();
            });
            if (this.SliderToolbarViewMobile?.FixedToolbarView != null && this.SliderToolbarViewMobile.FixedToolbarView.IsVisible)
            {
                this.SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
            }

            if (this.ColorToolbarViewMobile?.FixedToolbarView != null && this.ColorToolbarViewMobile != null)
            {
                this.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                this.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                this.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
            }

            if (this.StickyNoteIconsViewMobile != null && this.StickyNoteIconsViewMobile.ScrollableToolbar != null && this.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible)
            {
                this.StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
            }
        }

        private Rect GetCurrentPageBounds(int pageNumber)
        {
            // Returns rectangle for the current page number
            if (m_documentManager != null && m_documentManager.PagesBoundsInfo != null && pageNumber != 0)
            {
                var pagesBounds = m_documentManager.PagesBoundsInfo;
                var currentPageBounds = pagesBounds[pageNumber - 1];
                if (this.PageLayoutMode == PageLayoutMode.Single)
                    currentPageBounds.Y = 0;
                return currentPageBounds;
            }
            else
                // Returns default rectangle
                return new Rect(0, 0, -1, -1);
        }

        private Size GetCurrentContentSize()
        {
            // Returns content size of Scroll View
            if (this.ScrollView != null)
            {
                Size contentSize = this.ScrollView.ContentSize;
                if (this.PageLayoutMode == PageLayoutMode.Single)
                {
                    var singlePageView = this.GetCurrentSinglePageView(this.PageNumber);
                    if (singlePageView != null && singlePageView.ContentSize is Size)
                        contentSize = singlePageView.ContentSize;
                }
                return contentSize;
            }
            else
                // Returns default size
                return new Size(-1, -1);
        }

        private Size GetCurrentExtentSize()
        {
            // Returns Extent size of Scroll View
            if (this.ScrollView != null)
            {
                Size? extentSize = this.ScrollView.ExtentSize;
                if (this.PageLayoutMode == PageLayoutMode.Single)
                {
                    var singlePageView = this.GetCurrentSinglePageView(this.PageNumber);
                    if (singlePageView != null && singlePageView.ExtentSize is Size)
                        extentSize = singlePageView.ExtentSize.Value;
                }
                return extentSize ?? new Size(-1, -1);
            }
            else
                // Returns default size
                return new Size(-1, -1);
        }

        private double GetScrollYforSinglePageView(double verticalOffset)
        {
            // Calculate the ScrollY for Single page view
            if (this.PageLayoutMode == PageLayoutMode.Single)
            {
                var singlePageView = this.GetCurrentSinglePageView(this.PageNumber);
                if (singlePageView?.ViewportManager != null)
                {
                    verticalOffset = singlePageView.ViewportManager.VerticalOffset;
                    if (singlePageView.ExtentSize != null && verticalOffset > singlePageView.ExtentSize.Value.Height)
                        // Returns zero for scroll value when it is greater than the extend height
                        verticalOffset = 0;
                }
            }
            return verticalOffset;
        }

        /// <summary>
        /// Converts client point to its respective page point.
        /// </summary>
        /// <param name="clientPoint">A structure that represents the point within the PDF document view.</param>
        /// <param name="pageNumber">The ponit(<paramref name="clientPoint"/>) belongs to the <paramref name="pageNumber"/> of PDF document.</param>
        /// <returns>Page point corresponding to client point.</returns>
        public Point ConvertClientPointToPagePoint(Point clientPoint, int pageNumber)
        {
            if (m_documentManager != null && this.ScrollView != null && this.DocumentView != null)
            {
                if (pageNumber > 0 && m_documentManager.PagesBoundsInfo != null)
                {
                    double horizontalOffset = 0, verticalOffset = 0;
                    if (this.HorizontalOffset != null)
                        horizontalOffset = (double)this.HorizontalOffset;
                    if (this.VerticalOffset != null)
                        verticalOffset = (double)this.VerticalOffset;

                    var currentPageBounds = GetCurrentPageBounds(pageNumber);
                    Size contentSize = GetCurrentContentSize();
                    verticalOffset = GetScrollYforSinglePageView(verticalOffset);

                    var pageTop = currentPageBounds.Top / m_documentManager.PageSizeMultiplier;
                    var gapX = (contentSize.Width - (currentPageBounds.Width * this.ZoomFactor)) / 2;
                    var gapY = (contentSize.Height - (this.PageLayoutMode == PageLayoutMode.Single ? GetCurrentExtentSize().Height : this.DocumentView!.Height * this.ZoomFactor)) / 2;

                    var pointX = (clientPoint.X - gapX + horizontalOffset) / (m_documentManager.PageSizeMultiplier * this.ZoomFactor);
                    var pointY = (clientPoint.Y - gapY + verticalOffset) / (m_documentManager.PageSizeMultiplier * this.ZoomFactor) - pageTop;
                    return new Point(pointX, pointY);
                }
                else
                    // Returns default point
                    return Point.Zero;
            }
            else
                // Returns default point
                return Point.Zero;
        }

        /// <summary>
        /// Converts the specified page point to a client point within the viewport.
        /// </summary>
        /// <param name="pagePoint">A structure that represents the point within the page.</param>
        /// <param name="pageNumber">The page number the point belongs to.(<paramref name="pagePoint" /> belongs to the <paramref name="pageNumber" />th page of PDF document.)</param>
        /// <returns>A <see cref="Point" /> that represents the client coordinates corresponding to <paramref name="pagePoint" />.</returns>
        public Point ConvertPagePointToClientPoint(Point pagePoint, int pageNumber)
        {
            if (m_documentManager != null && this.ScrollView != null && this.ScrollView.ExtentSize is Size)
            {
                if (pageNumber > 0 && m_documentManager.PagesBoundsInfo != null)
                {
                    double horizontalOffset = (this.HorizontalOffset != null) ? (double)this.HorizontalOffset : 0;
                    double verticalOffset = (this.VerticalOffset != null) ? (double)this.VerticalOffset : 0;
                    Rect currentPageBounds = GetCurrentPageBounds(pageNumber);
                    Size contentSize = GetCurrentContentSize();
                    Size extentSize = GetCurrentExtentSize();
                    verticalOffset = GetScrollYforSinglePageView(verticalOffset);
                    var pageTop = currentPageBounds.Top * this.ZoomFactor;
                    var gapX = (contentSize.Width - currentPageBounds.Width * this.ZoomFactor) / 2;
                    var gapY = (contentSize.Height - extentSize.Height) / 2;
                    var x = (pagePoint.X * m_documentManager.PageSizeMultiplier * this.ZoomFactor) - horizontalOffset + gapX;
                    var y = (pagePoint.Y * m_documentManager.PageSizeMultiplier * this.ZoomFactor) + pageTop - verticalOffset + gapY;
                    return new Point(x, y);
                }
                else
                    // Returns default point
                    return Point.Zero;
            }
            else
                // Returns default point
                return Point.Zero;
        }

        /// <summary>
        /// Converts page point to scroll point.
        /// </summary>
        /// <param name="pagePoint">A structure that represents the point within the page.</param>
        /// <param name="pageNumber">The page number the point belongs to.(<paramref name="pagePoint" /> belongs to the <paramref name="pageNumber" />th page of PDF document.)</param>
        /// <returns>Scroll point corresponding to page point.</returns>
        public Point ConvertPagePointToScrollPoint(Point pagePoint, int pageNumber)
        {
            if (pageNumber > 0)
            {
                double horizontalOffset = 0, verticalOffset = 0;
                if (this.HorizontalOffset != null)
                    horizontalOffset = (double)this.HorizontalOffset;
                if (this.VerticalOffset != null)
                    verticalOffset = (double)this.VerticalOffset;
                var clientPoint = ConvertPagePointToClientPoint(pagePoint, pageNumber);
                return new Point(clientPoint.X + horizontalOffset, clientPoint.Y + verticalOffset);
            }
            else
                return Point.Zero;
        }

        /// <summary>
        /// Gets page number from client point.
        /// </summary>
        /// <param name="clientPoint">A structure that represents the point within the PDF document view.</param>
        /// <returns>Page number from client point.</returns>
        public int GetPageNumberFromClientPoint(Point clientPoint)
        {
            if (m_viewportManager != null && m_documentManager != null && m_viewportManager.CurrentViewportInfo != null && m_documentManager.PagesBoundsInfo != null)
            {
                double horizontalOffset = 0, verticalOffset = 0;
                if (this.HorizontalOffset != null)
                    horizontalOffset = (double)this.HorizontalOffset;
                if (this.VerticalOffset != null)
                    verticalOffset = (double)this.VerticalOffset;
                Point scrollPoint = new Point(clientPoint.X + horizontalOffset, clientPoint.Y + verticalOffset);

                if (this.PageLayoutMode == PageLayoutMode.Continuous)
                {
                    var startPageIndex = m_viewportManager.StartingPageNumber - 1;
                    for (int n = startPageIndex; n < startPageIndex + m_viewportManager.CurrentViewportInfo.Count; n++)
                    {
                        var bounds = m_documentManager.PagesBoundsInfo[n];
                        var contentSize = this.ScrollView?.ContentSize;
                        if (contentSize is Size)
                        {
                            bounds.Width *= this.ZoomFactor;
                            bounds.Height *= this.ZoomFactor;
                            bounds.X = (contentSize.Value.Width - bounds.Width) / 2;
                            bounds.Y *= this.ZoomFactor;

                            if (bounds.Contains(scrollPoint))
                            {
                                return n + 1;
                            }
                        }
                    }
                }
                else
                {
                    var bounds = m_documentManager.PagesBoundsInfo[PageNumber - 1];
                    bounds.Y = 0;
                    var contentSize = this.GetCurrentSinglePageView(PageNumber)?.ContentSize;
                    if (contentSize is Size)
                    {
                        bounds.Width *= this.ZoomFactor;
                        bounds.Height *= this.ZoomFactor;
                        bounds.X = (contentSize.Value.Width - bounds.Width) / 2;
                        bounds.Y = (contentSize.Value.Height - bounds.Height) / 2;

                        if (bounds.Contains(scrollPoint))
                        {
                            return PageNumber;
                        }
                    }
                }
            }
            return -1;
        }
#endregion
#endregion

#region ITouchListener Implementation

        void ITouchListener.OnTouch(PointerEventArgs e)
        {
            bool isTouchTrue = true;

            var TouchPoint = e.TouchPoint;

            if (this.AnnotationSettings.Ink.TouchScreenInputMode == TouchScreenInputMode.Stylus)
            {
                if ((e.PointerDeviceType != PointerDeviceType.Stylus))
                {
                    isTouchTrue = false;
                    switch (e.Action)
                    {
                        case PointerActions.Cancelled:
                            eraserPressed = false;
                            break;
                        case PointerActions.Moved:
                            if (eraserPointer != null)
                            {
                                if (TouchPoint.Y < eraserPointer.Bounds.Height / 4)
                                {
                                    eraserPointer.IsVisible = false;
                                }
                                else
                                {
                                    eraserPointer.IsVisible = true;
                                }

                                float left = (float)TouchPoint.X - this.AnnotationSettings.InkEraser.Thickness / 2;
                                float top = (float)TouchPoint.Y - this.AnnotationSettings.InkEraser.Thickness / 2;
                                float width = this.AnnotationSettings.InkEraser.Thickness;
                                float height = this.AnnotationSettings.InkEraser.Thickness;
                                AbsoluteLayout.SetLayoutBounds(eraserPointer, new RectF(left, top, width, height));
                                eraserPressed = false;
                            }
                            break;
                    }
                }
            }
            if (eraserPointer != null & isTouchTrue)
            {
                switch (e.Action)
                {
                    case PointerActions.Pressed:
                        eraserPressed = true;
                        if (eraserPointer != null)
                        {
                            if (this.ScrollView != null)
                                this.ScrollView.IsScrolling = true;

                            if (m_viewportManager != null)
                            {
                                int pageNumber = ConversionUtil.GetPageNumberFromClientPoint(TouchPoint, m_viewportManager, PageLayoutMode);

                                List<Annotation> annotations = (from Annotation? x in Annotations
                                                                where x is InkAnnotation && x.PageNumber == pageNumber
                                                                select x).ToList();

                                foreach (InkAnnotation ink in annotations)
                                {
                                    InkAnnotation inkNew = new InkAnnotation(ink.PointsCollection, pageNumber);
                                    BackUpAnnotations.Add(inkNew);                                    
                                }

                                var p=PointF.Zero ;

                                if (this.ScrollView != null && this.DocumentView != null && m_viewportManager != null && m_documentManager != null)
                                    p = ConversionUtil.ConvertClientPointToPagePoint(TouchPoint, pageNumber, this.ScrollView.ContentSize, this.DocumentView.Height, m_viewportManager, m_documentManager.PageSizeMultiplier, this.PageLayoutMode);


                                if (this.PageLayoutMode == PageLayoutMode.Single)
                                {
                                    var singlepageview = GetCurrentSinglePageView(PageNumber);
                                    if (singlepageview != null && singlepageview.Content != null)
                                        if (m_viewportManager != null && m_documentManager != null)
                                            p = ConversionUtil.ConvertClientPointToPagePoint(TouchPoint, PageNumber, singlepageview.ContentSize, singlepageview.Content.Height, m_viewportManager, m_documentManager.PageSizeMultiplier, this.PageLayoutMode);
                                }

                                List<Annotation> annotations2 = (from Annotation? x in Annotations
                                                                 where x is InkAnnotation ink && x.PageNumber == pageNumber
                                                                 && ink.Bounds.Contains(p)
                                                                 select x).ToList();

                                if (annotations2.Count > 0)
                                {
                                    foreach (InkAnnotation? inkAnnotation in annotations2)
                                    {
                                        if (inkAnnotation != null && !inkAnnotation.IsSignature)
                                        {
                                            if (this.PageLayoutMode == PageLayoutMode.Continuous)
                                                this.DocumentView?.EraseInkPoints(inkAnnotation, p, eraserPointer.Thickness);
                                            else
                                                this.SinglePageViewContainer?.EraseInkPoints(inkAnnotation, p, eraserPointer.Thickness);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case PointerActions.Moved:
                        if (TouchPoint.Y < eraserPointer.Bounds.Height / 4)
                        {
                            eraserPointer.IsVisible = false;
                        }
                        else
                        {
                            eraserPointer.IsVisible = true;
                        }

                        float left = (float)TouchPoint.X - this.AnnotationSettings.InkEraser.Thickness / 2;
                        float top = (float)TouchPoint.Y - this.AnnotationSettings.InkEraser.Thickness / 2;
                        float width = this.AnnotationSettings.InkEraser.Thickness;
                        float height = this.AnnotationSettings.InkEraser.Thickness;
                        AbsoluteLayout.SetLayoutBounds(eraserPointer, new RectF(left, top, width, height));
                        if (eraserPressed && this.DocumentView != null && this.ScrollView!=null && m_viewportManager!=null && m_documentManager!=null)
                        {
                            int pageNumber = ConversionUtil.GetPageNumberFromClientPoint(TouchPoint, m_viewportManager, PageLayoutMode);

                            PointF p = ConversionUtil.ConvertClientPointToPagePoint(TouchPoint, pageNumber, this.ScrollView.ContentSize, this.DocumentView.Height, m_viewportManager, m_documentManager.PageSizeMultiplier, this.PageLayoutMode);
                            if (this.PageLayoutMode == PageLayoutMode.Single)
                            {
                                pageNumber = PageNumber;
                                var singlepageview = GetCurrentSinglePageView(PageNumber);
                                if (singlepageview != null && singlepageview.Content != null)
                                        if(m_viewportManager != null)
                                        p = ConversionUtil.ConvertClientPointToPagePoint(TouchPoint, pageNumber, singlepageview.ContentSize, singlepageview.Content.Height, m_viewportManager, m_documentManager.PageSizeMultiplier, this.PageLayoutMode);
                            }
                            
                                List<Annotation> annotations2 = (from Annotation? x in Annotations
                                                                 where x is InkAnnotation ink && x.PageNumber == pageNumber
                                                                 && ink.Bounds.Contains(p)
                                                                 select x).ToList();
                            if (annotations2.Count > 0)
                            {
                                foreach (InkAnnotation? inkAnnotation in annotations2)
                                {
                                    if (inkAnnotation != null && !inkAnnotation.IsSignature)
                                    {
                                        if (this.PageLayoutMode == PageLayoutMode.Continuous)
                                            this.DocumentView?.EraseInkPoints(inkAnnotation, p, eraserPointer.Thickness);
                                        else
                                            this.SinglePageViewContainer?.EraseInkPoints(inkAnnotation, p, eraserPointer.Thickness);
                                        this.LastTouchPoint = TouchPoint;
                                    }
                                }                                
                            }
                        }
                        break;
                    case PointerActions.Released:
                        eraserPressed = false;
                        if (this.ScrollView != null)
                            this.ScrollView.IsScrolling = false;
                        break;
                    case PointerActions.Cancelled:
                        eraserPressed = false;
                        break;
                }
            }
        }
        #endregion
    }
}
