/*
 * Tears down the viewer's runtime pieces and routes a document source to the right loader.
 * ReleaseViewerResources detaches handlers from the annotations loader, scroll view, signature
 * overlay and scrollable toolbar, disposes the document, text and toolbar objects, removes views
 * from their grids, and finally empties the control's own children.
 * SubscribeToScrollableToolbarScrollChanged attaches the scroll handler that the release routine
 * later detaches. LoadDocumentAsync unloads on a null source; otherwise it sends a Stream or byte
 * array to the asynchronous or synchronous overloads, depending on m_isAsynchronousLoadRequest,
 * and takes the asynchronous path when that flag is unset. Two small predicates decide whether an
 * annotation may be edited and whether a page view may raise a hyperlink.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Annotations;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
using Syncfusion.Maui.Toolbar;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
namespace Syncfusion.Maui.PdfViewer;
/// <summary>
/// The SfPdfViewer is a powerful control used to view and navigate PDF documents.
/// </summary>
public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
{
    /// <summary>
    /// Most fields are checked for null or accessed with ?., so parts that were never created are
    /// skipped. Order matters throughout: handlers are detached before their sources are disposed,
    /// and references are kept until the last step that still reads them.
    /// </summary>
    void ReleaseViewerResources()
    {
        // Detaching every loader event before Dispose drops the delegates that point back at this
        // viewer. It also stops events from reaching the viewer while it is half released.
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
            // The link, form field, sticky note and container handlers are detached only while a
            // document manager exists. This check must run before m_documentManager is disposed
            // and nulled below.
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

            // The loader is disposed only after all of its events are detached, and then it is
            // dropped.
            annotationsLoader.Dispose();
            annotationsLoader = null;
        }

        // The viewport manager is only dropped, while the document manager is disposed before its
        // reference is cleared.
        m_viewportManager = null;
        m_documentManager?.Dispose();
        m_documentManager = null;
        DocumentView?.Dispose();
        DocumentView = null;
        SinglePageViewContainer?.Dispose();
        SinglePageViewContainer = null;

        // The text info manager is unloaded rather than disposed, and then it is dropped.
        if (m_textInfoManager != null)
        {
            m_textInfoManager.Unload();
            m_textInfoManager = null;
        }

        // The Tapped handler lives on PresentedContent, which can be null, so it is guarded
        // separately. The ScrollView reference is kept after Unload and Dispose because the mobile
        // grid removal below still needs it.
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

        if (LoadingIndicator is not null)
        {
            // Remove returns whether the child was found; that result is discarded.
            _ = Children.Remove(LoadingIndicator);
            LoadingIndicator = null;
        }

        // The indicators and the scrollable toolbar are detached from the bottom grid before the
        // grids are cleared.
        if (BottomToolbarGridViewMobile is not null)
        {
            BottomToolbarGridViewMobile?.Children?.Remove(ScrollableIndicatorStart);
            BottomToolbarGridViewMobile?.Children?.Remove(ScrollableIndicatorEnd);
            BottomToolbarGridViewMobile?.Children?.Remove(BottomToolbarViewMobile?.ScrollableToolbar);
        }

        // ScrollView and ScrollHeadView are still referenced here so they can be taken out of the
        // mobile grid. Both are nulled only after this.
        if (ScrollViewGridMobile is not null)
        {
            if (ScrollView is not null)
                ScrollViewGridMobile.Children?.Remove(ScrollView);
            if (ScrollHeadView is not null)
                ScrollViewGridMobile?.Remove(ScrollHeadView);
        }

        // Each grid gets both Children.Clear and the layout's own Clear.
        ScrollViewGridMobile?.Children?.Clear();
        ScrollViewGridMobile?.Clear();
        BottomToolbarGridViewMobile?.Children.Clear();
        BottomToolbarGridViewMobile?.Clear();

        // DisposeItem is called on the mobile toolbars now, but their references stay set. The
        // ScrollChanged detach and the grid removals below still read BottomToolbarViewMobile and
        // the grids.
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

        // The palettes are disposed and nulled at once, since nothing later in this method reads
        // them.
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

        // These references are dropped now that the scroll view and head view have been removed
        // from the mobile grid.
        ScrollHeadView = null;
        SinglePageScrollHeadView = null;
        ScrollView = null;
        // The mobile grids and indicators are removed from ToolbarGridView by reference before its
        // remaining children are cleared.
        ToolbarGridView?.Children.Remove(TopToolbarGridViewMobile);
        ToolbarGridView?.Children.Remove(BottomToolbarGridViewMobile);
        ToolbarGridView?.Children.Remove(ScrollViewGridMobile);
        ToolbarGridView?.Children.Remove(ScrollableIndicatorEnd);
        ToolbarGridView?.Children.Remove(ScrollableIndicatorStart);

        // This pairs with SubscribeToScrollableToolbarScrollChanged. It must run before
        // BottomToolbarViewMobile is nulled below, or the handler could no longer be reached to
        // detach it.
        if (BottomToolbarViewMobile != null && BottomToolbarViewMobile.ScrollableToolbar != null)
            BottomToolbarViewMobile.ScrollableToolbar.ScrollChanged -= ScrollView_ScrollChanged;

        if (ToolbarGridView is not null)
        {
            // Children are removed from the last index to the first, so each RemoveAt leaves the
            // indexes still to be visited unchanged. For example, with 3 children it removes
            // indexes 2, 1 and then 0.
            for (var i = ToolbarGridView.Children.Count - 1; i >= 0; --i)
            {
                ToolbarGridView.Children.RemoveAt(i);
            }
        }

        ToolbarGridView?.Children.Clear();
        ToolbarGridView?.Clear();

        // Entries are set to null in place, so the list keeps its Count and later readers see null
        // slots rather than an empty list.
        if (Toolbars != null)
        {
            for (var i = 0; i < Toolbars.Count; i++)
            {
                Toolbars[i] = null;
            }
        }

        if (HighlightEditToolbarViewMobile != null)
        {
            HighlightEditToolbarViewMobile = null;
        }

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

        // The overlay's three handlers are detached and its Handler is set to null to disconnect
        // it from the platform view. It is then disposed and removed from this control's children.
        if (signatureViewOverlay != null)
        {
            signatureViewOverlay.CloseRequested -= SignatureViewOverlay_CloseRequested;
            signatureViewOverlay.SignatureCreated -= SignatureViewOverlay_SignatureCreated;
            signatureViewOverlay.IntegratedSignatureViewAppearning -= SignatureViewOverlay_SignatureDialogModalViewAppearning;
            signatureViewOverlay.Handler = null;
            signatureViewOverlay.DisposeItem();
            _ = Children.Remove(signatureViewOverlay);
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

        // The same back-to-front removal is applied to the control's own children, followed by
        // both Clear calls.
        for (var i = Children.Count - 1; i >= 0; --i)
        {
            Children.RemoveAt(i);
        }

        Children.Clear();
        Clear();
    }


    /// <summary>
    /// BottomToolbarViewMobile is dereferenced without a null check, so it must exist before this
    /// is called. ReleaseViewerResources detaches the same handler.
    /// </summary>
    void SubscribeToScrollableToolbarScrollChanged()
    {
        if (BottomToolbarViewMobile.ScrollableToolbar != null)
            BottomToolbarViewMobile.ScrollableToolbar.ScrollChanged += ScrollView_ScrollChanged;
    }


    /// <summary>
    /// Delegates the decision to AnnotationSettings.CanEdit for the given annotation.
    /// </summary>
    bool CanEditAnnotation(Annotation annot) => AnnotationSettings.CanEdit(annot);

    /// <summary>
    /// A page view may raise a hyperlink only when it shows the current page and reports that it
    /// can invoke the event. For example, a view for page 3 while PageNumber is 5 returns false
    /// without calling CanInvokeHyperlinkEvent.
    /// </summary>
    bool CanInvokeHyperlinkOnCurrentPage(PdfPageView pageView) => pageView.PageNumber == PageNumber && pageView.CanInvokeHyperlinkEvent();

    /// <summary>
    /// Loads the document from the specified stream or byte array, asynchronously or synchronously depending on the load request mode.
    /// </summary>
    /// <param name="documentSource">DocumentSource can be a Stream or byte array. </param>
    /// <param name="password">Allows to load the password-protected PDF.</param>
    /// <param name="flattenOptions">Allows to flatten the PDF while loading.</param>
    async void LoadDocumentAsync(object? documentSource, string? password = null, FlattenOptions? flattenOptions = null)
    {
        // A null source unloads the current document and loads nothing.
        if (documentSource is null)
        {
            Unload();
            return;
        }

        // The flag is nullable and null counts as true, so only an explicit false takes the
        // synchronous path.
        if (m_isAsynchronousLoadRequest is not null ? m_isAsynchronousLoadRequest.Value : true)
        {
            // A source that is neither a Stream nor a byte array matches no branch, so nothing is
            // loaded or unloaded.
            if (documentSource is Stream stream)
            {
                // The pattern variable has static type Stream, so overload resolution picks the
                // Stream overload instead of this object-typed method.
                await LoadDocumentAsync(stream, password, flattenOptions);
            }
            else if (documentSource is byte[] documentData)
            {
                // The byte array overload is chosen the same way, by the static type of
                // documentData.
                await this.LoadDocumentAsync(documentData, password, flattenOptions);
            }
        }
        else
        {
            // The synchronous loaders run to completion on the calling thread before this method
            // returns.
            if (documentSource is Stream stream)
            {
                LoadDocument(stream, password, flattenOptions);
            }
            else if (documentSource is byte[] documentData)
            {
                LoadDocument(documentData, password, flattenOptions);
            }
        }
    }
}
