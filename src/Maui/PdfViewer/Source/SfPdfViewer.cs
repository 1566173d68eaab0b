/*
 * Handles the annotation lifecycle for the viewer: edits, additions, removals and deselection,
 * plus undo and redo. Each change handler first calls CheckChangeTrackerReady, registers an
 * undoable command with changeTracker, marks the document as modified and refreshes the undo/redo
 * buttons. Public events are raised only when no undo or redo replay is in progress, so handlers
 * see just the user's own changes. Add and remove commands are built from AddAnnotation and
 * RemoveAnnotation, with the two delegates passed in opposite order. Deselection and removal also
 * put the mobile edit toolbars back into a default state and hide the color, slider and
 * sticky-note icon panels.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
using Syncfusion.Maui.Toolbar;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The PDF viewer control that helps users to easily view and perform complete annotation,
    /// form-filling, bookmark, hyperlink, signature, magnification and data extraction operations on popular PDF documents.
    /// </summary>
    public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
    {
        #region annotation

        /// <summary>
        /// Records a property change on an annotation as an undoable edit and reports it through
        /// AnnotationEdited.
        /// </summary>
        private void OnAnnotationEdited(Annotation annotation, AnnotationPropertyChangedEventArgs info)
        {
            // Edits that fail isNotErasedInkAnnotation are neither registered nor reported, but
            // they still fall through to set modificationMade and refresh the buttons below.
            if (annotation != null && info != null && isNotErasedInkAnnotation(annotation, info))
            {
                // Runs before changeTracker is read; the null-conditional call below still skips
                // registration if no tracker exists.
                CheckChangeTrackerReady();
                // A single command holds the property name together with its old and new values.
                AnnotationEditCommand? annotationEditCommand = new AnnotationEditCommand(annotation, info.PropertyName, info.OldValue, info.NewValue);
                changeTracker?.RegisterChange(annotationEditCommand);

                AnnotationEventArgs? e = new AnnotationEventArgs(annotation);
                // With no tracker the event is always raised; with a tracker it is raised only
                // outside undo/redo replay, so replayed edits are not reported again.
                if (changeTracker == null || !changeTracker.UndoRedoOperationInProgress)
                    AnnotationEdited?.Invoke(this, e);
            }
            // Set outside the if, so even filtered or null input counts as a modification.
            modificationMade = true;
            UpdateUndoRedoButtons();
        }
        #region undo redo

        /// <summary>
        /// Marks the method as unsafe under trimming, so callers get trimming warnings.
        /// </summary>
        [RequiresUnreferencedCode("The Undo method is not trim compatible")]
        internal void Undo()
        {
            // After the tracker steps back, the undo button stays enabled only if UndoStack still
            // has entries. For example, one entry becomes zero after this call, so the button is
            // disabled.
            changeTracker?.Undo();
            CloseAllDialogs();
            if (TopToolbarMobile?.UndoView?.View != null)
            {
                if (changeTracker != null && changeTracker.UndoStack.Count > 0)
                {
                    TopToolbarMobile.UndoView.View.IsEnabled = true;
                }
                else
                {
                    TopToolbarMobile.UndoView.View.IsEnabled = false;
                }
            }
            // The redo button is enabled without checking RedoStack.
            if (TopToolbarMobile?.RedoView?.View != null) TopToolbarMobile.RedoView.View.IsEnabled = true;
        }

        /// <summary>
        /// Mirror of Undo: the redo button follows the remaining RedoStack count and the undo
        /// button is enabled without a check.
        /// </summary>
        [RequiresUnreferencedCode("The Redo method is not trim compatible")]
        internal void Redo()
        {
            changeTracker?.Redo();
            CloseAllDialogs();
            if (TopToolbarMobile?.RedoView?.View != null)
            {
                if (changeTracker != null && changeTracker.RedoStack.Count > 0)
                {
                    TopToolbarMobile.RedoView.View.IsEnabled = true;
                }
                else
                {
                    TopToolbarMobile.RedoView.View.IsEnabled = false;
                }
            }
            if (TopToolbarMobile?.UndoView?.View != null) TopToolbarMobile.UndoView.View.IsEnabled = true;
        }

        #endregion undo redo

        /// <summary>
        /// Restores gestures and mobile toolbars after an annotation loses selection, then raises
        /// AnnotationDeselected.
        /// </summary>
        private void AnnotationsLoader_AnnotationDeselected(object? sender, AnnotationEventArgs e)
        {
            // Double-tap zoom is switched back on here if it was off, so zooming works again once
            // nothing is selected.
            if (ScrollView != null && ScrollView.m_panZoomListener != null && !ScrollView.m_panZoomListener.AllowDoubleTapZoom)
                ScrollView.m_panZoomListener.AllowDoubleTapZoom = true;

            DisableOrEnableSinglePagePanMode(true);
            this.SelectedAnnotation = null;
            // Each of the nine per-type edit toolbars gets every item re-enabled by index; null
            // items or items without a view are skipped, and missing toolbars are ignored.
            if (InkEditToolbarViewMobile != null && InkEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < InkEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = InkEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }
            if (FreeTextEditToolbarViewMobile != null && FreeTextEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < FreeTextEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = FreeTextEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }
            if (CircleEditToolbarViewMobile != null && CircleEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < CircleEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = CircleEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }
            if (RectangleEditToolbarViewMobile != null && RectangleEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < RectangleEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = RectangleEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }
            if (LineEditToolbarViewMobile != null && LineEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < LineEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = LineEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }
            if (ArrowEditToolbarViewMobile != null && ArrowEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < ArrowEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = ArrowEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }
            if (PolygonEditToolbarViewMobile != null && PolygonEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < PolygonEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = PolygonEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }
            if (StickyNoteEditToolbarViewMobile != null && StickyNoteEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < StickyNoteEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = StickyNoteEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }
            if (StampEditToolbarViewMobile != null && StampEditToolbarViewMobile.Items != null)
            {
                for (int i = 0; i < StampEditToolbarViewMobile.Items.Count; i++)
                {
                    var item = StampEditToolbarViewMobile.Items[i];
                    if (item != null && item.View != null) item.View.IsEnabled = true;
                }
            }              
            // Hides the color popup and clears its stroke, fill and free-text font color flags, so
            // the next selection starts with the popup closed.
            if (ColorToolbarViewMobile?.FixedToolbarView != null)
            {
                ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                ColorToolbarViewMobile.IsFreetextFontColorChanging = false;
            }
            if (SliderToolbarViewMobile?.FixedToolbarView != null)
            {
                SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                SliderToolbarViewMobile.IsFillOpacityToolbarVisible = false;
            }
            if (StickyNoteIconsViewMobile?.ScrollableToolbar != null)
            {
                StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
            }
            // Items are looked up by ID string and the first match is used. Thickness, Undo and
            // Redo are shown and Opacity is hidden; a missing ID leaves nothing to change.
            if (InkEditToolbarViewMobile != null)
            {
                var thicknessView = InkEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.ID == "Thickness")?.View;
                if (thicknessView != null) thicknessView.IsVisible = true;
                var opacityView = InkEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.ID == "Opacity")?.View;
                if (opacityView != null) opacityView.IsVisible = false;
                var undoView = InkEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.ID == "Undo")?.View;
                if (undoView != null) undoView.IsVisible = true;
                var redoView = InkEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.ID == "Redo")?.View;
                if (redoView != null) redoView.IsVisible = true;
            }
            // The stamp toolbar is reset to show Height and Angle and to hide Width.
            if (StampEditToolbarViewMobile != null)
            {
                var heightView = StampEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.ID == "Height")?.View;
                if (heightView != null) heightView.IsVisible = true;
                var widthView = StampEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.ID == "Width")?.View;
                if (widthView != null) widthView.IsVisible = false;
                var angleView = StampEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.ID == "Angle")?.View;
                if (angleView != null) angleView.IsVisible = true;
            }
            // Suppressed during undo/redo replay, the same rule as the other lifecycle events.
            if (changeTracker == null || !changeTracker.UndoRedoOperationInProgress)
                AnnotationDeselected?.Invoke(this, e);
        }

        /// <summary>
        /// Unlinks a removed annotation from any signature field, records the removal and cleans up
        /// unconfirmed ink.
        /// </summary>
        private void OnAnnotationRemoved(Annotation e)
        {
            var annotation = e;
            // Only the first signature field whose Signature is this annotation is cleared, so the
            // field no longer points at the removed annotation.
            var signature = FormFields.Where<FormField>(field => field is SignatureFormField s && s.Signature == annotation).FirstOrDefault();
            if (signature is SignatureFormField s2) s2.Signature = null;
            CheckChangeTrackerReady();
            // The delegates are in the opposite order from OnAnnotationAdded, which passes
            // RemoveAnnotation first.
            IChangeCommand? annotationRemoveCommand = new AnnotationAddRemoveCommand(annotation, AddAnnotation, RemoveAnnotation);
            changeTracker?.RegisterChange(annotationRemoveCommand);
            if (changeTracker == null || !changeTracker.UndoRedoOperationInProgress)
                AnnotationRemoved?.Invoke(this, new AnnotationEventArgs(annotation));
            // The document is marked modified even when the event was suppressed during replay.
            modificationMade = true;
            UpdateUndoRedoButtons();
            // A wet ink stroke still listed in UnconfirmedInks is dropped from that list, and the
            // ink canvas of its page is reset so the stroke is not left drawn.
            if (annotation is InkAnnotation ink && ink.State == InkState.Wet && annotationsLoader != null && annotationsLoader.UnconfirmedInks != null && annotationsLoader.UnconfirmedInks.Contains(ink))
            {
                annotationsLoader.UnconfirmedInks.Remove(ink);
                // If DocumentView is null the comparison is false, so the loop does not run. Every
                // page view with a matching page number is reset.
                for (int i = 0; i < DocumentView?.Children.Count; i++)
                {
                    if (DocumentView.Children[i] is PdfPageView page && page.PageNumber == ink.PageNumber)
                        page.ResetInkCanvas();
                }
            }
            // Unlike deselection, this does not reset IsFreetextFontColorChanging.
            if(ColorToolbarViewMobile?.FixedToolbarView != null)
            {
                ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
            }
            if (SliderToolbarViewMobile?.FixedToolbarView != null)
            {
                SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                SliderToolbarViewMobile.IsFillOpacityToolbarVisible = false;
            }

            if (StickyNoteIconsViewMobile?.ScrollableToolbar != null)
            {
                StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
            }
        }

        /// <summary>
        /// This method and the seven after it only forward the given args to the matching public
        /// modal-view event, with the viewer as sender.
        /// </summary>
        internal void OnFreeTextModalViewAppearing (AnnotationModalViewAppearingEventArgs e)
        {
            FreeTextModalViewAppearing?.Invoke(this, e);
        }

        internal void OnStickyNoteModalViewAppearing (AnnotationModalViewAppearingEventArgs e)
        {
            StickyNoteModalViewAppearing?.Invoke(this, e);
        }

        internal void OnSignatureModalViewAppearing (FormFieldModalViewAppearingEventArgs e)
        {
            SignatureModalViewAppearing?.Invoke(this, e);
        }

        internal void OnCustomStampModalViewAppearing (AnnotationModalViewAppearingEventArgs e)
        {
            CustomStampModalViewAppearing?.Invoke(this, e);
        }

        internal void OnFreeTextModalViewDisappearing (EventArgs e)
        {
            FreeTextModalViewDisappearing?.Invoke(this, e);
        }

        internal void OnStickyNoteModalViewDisappearing (EventArgs e)
        {
            StickyNoteModalViewDisappearing?.Invoke(this, e);
        }

        internal void OnSignatureModalViewDisappearing (EventArgs e)
        {
            SignatureModalViewDisappearing?.Invoke(this, e);
        }

        internal void OnCustomStampModalViewDisappearing (EventArgs e)
        {
            CustomStampModalViewDisappearing?.Invoke(this, e);
        }

        /// <summary>
        /// Links a newly added annotation to its signature field, records the addition and ends
        /// one-shot annotation modes.
        /// </summary>
        private void OnAnnotationAdded(Annotation e)
        {
            var annotation = e;
            // The field is matched on AssociatedSignature, and the annotation then becomes that
            // field's Signature.
            var signature = FormFields.Where<FormField>(field => field is SignatureFormField s && s.AssociatedSignature == annotation).FirstOrDefault();
            if (signature is SignatureFormField s2) s2.Signature = annotation;
            CheckChangeTrackerReady();
            IChangeCommand? annotationAddCommand = new AnnotationAddRemoveCommand(annotation, RemoveAnnotation, AddAnnotation);
            changeTracker?.RegisterChange(annotationAddCommand);
            if (changeTracker == null || !changeTracker.UndoRedoOperationInProgress)
                AnnotationAdded?.Invoke(this, new AnnotationEventArgs(annotation));
            modificationMade = true;
            UpdateUndoRedoButtons();
            // Sticky note and free text modes end after one placement, which returns
            // AnnotationMode to None; other modes stay active.
            if (annotation is StickyNoteAnnotation && this.AnnotationMode == AnnotationMode.StickyNote)
                this.AnnotationMode = AnnotationMode.None;
            else if (annotation is FreeTextAnnotation && this.AnnotationMode == AnnotationMode.FreeText)
                this.AnnotationMode = AnnotationMode.None;
            // The toolbar in previousToolbar is hidden only when no annotation mode remains
            // active.
            if (previousToolbar != null && this.AnnotationMode == AnnotationMode.None)
                previousToolbar.IsVisible = false;
        }

        /// <summary>
        /// Handles additions reported by the annotations loader. The command is registered only for
        /// a non-null annotation, but the document is marked modified in every case.
        /// </summary>
        private void AnnotationsLoader_AnnotationAdded(object? sender, AnnotationEventArgs e)
        {
            CheckChangeTrackerReady();
            modificationMade = true;
            UpdateUndoRedoButtons();
            IChangeCommand? annotationAddCommand;
            if (e.Annotation != null)
            {
                annotationAddCommand = new AnnotationAddRemoveCommand(e.Annotation, RemoveAnnotation, AddAnnotation);
                changeTracker?.RegisterChange(annotationAddCommand);
            }

            // When ink strokes are aggregated in ink mode, the public event is skipped here even
            // though the undo command was already registered. This handler has no check for
            // undo/redo replay before raising the event, unlike OnAnnotationAdded.
            if (e.Annotation is InkAnnotation && this.AnnotationMode == AnnotationMode.Ink && this.AnnotationSettings.Ink.AggregateInkStrokes)
                return;

            AnnotationAdded?.Invoke(this, e);
        }
        #endregion
    }
}
