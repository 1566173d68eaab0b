using System.Collections.Generic;
using System.Linq;
using Syncfusion.Maui.Core.Annotations;
using Syncfusion.Maui.Core.Internals;
using PointF = Microsoft.Maui.Graphics.PointF;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the SfPdfViewer class that handles PDF document viewing and interaction.
    /// </summary>
    public partial class SfPdfViewer
    {
        #region methods

        internal void CheckAnnotationsLoaderReady()
        {
            if (annotationsLoader == null)
            {
                annotationsLoader = new AnnotationsLoader();
                this.annotationsLoader.EnableDocumentLinkNavigation = this.EnableDocumentLinkNavigation;
                this.annotationsLoader.EnableHyperlinkNavigation = this.EnableHyperlinkNavigation;
                this.annotationsLoader.PanModeChangeRequested += this.AnnotationsLoader_PanModeChangeRequested;
                this.annotationsLoader.AnnotationSelected += this.AnnotationsLoader_AnnotationSelected;
                this.annotationsLoader.AnnotationAdded += this.AnnotationsLoader_AnnotationAdded;
                this.annotationsLoader.AnnotationPropertyChanged += this.AnnotationsLoader_AnnotationPropertyChanged;
                this.annotationsLoader.FormFieldPropertyChanged += this.AnnotationsLoader_FormFieldPropertyChanged;
                this.annotationsLoader.FormWidgetPropertyChanged += this.AnnotationsLoader_FormFieldPropertyChanged;
                this.annotationsLoader.InkErased += this.AnnotationsLoader_InkErased;
                this.annotationsLoader.AnnotationPropertyChanging += this.AnnotationsLoader_AnnotationPropertyChanging;
                this.annotationsLoader.FormFieldFocusChanged += this.AnnotationsLoader_FormFieldFocusChanged;
                this.annotationsLoader.TextBoxKeyBoardAppeared += this.AnnotationsLoader_TextBoxKeyBoardAppeared;
                this.annotationsLoader.TextBoxKeyBoardDisappeared += this.AnnotationsLoader_TextBoxKeyBoardDisappeared;
                this.annotationsLoader.AnnotationDeselected += this.AnnotationsLoader_AnnotationDeselected;
                this.annotationsLoader.PageTapped += this.AnnotationsLoader_PageTapped;
                this.annotationsLoader.PageTappedToAddSignature += this.AnnotationsLoader_PageTappedToAddSignature;
                this.annotationsLoader.FreeTextAnnotationDoubleTapped += this.AnnotationsLoader_FreeTextAnnotationDoubleTapped;
                this.annotationsLoader.InkSessionEnded += this.AnnotationsLoader_InkSessionEnded;
                this.annotationsLoader.Settings = this.AnnotationSettings;

                this.CheckDocumentManagerReady();

                this.annotationsLoader.SetDocumentManager(m_documentManager);
                this.annotationsLoader.LinkTapped += this.AnnotationsLoader_LinkTapped;
                this.annotationsLoader.FormFieldTapped += this.AnnotationsLoader_FormFieldTapped;
                this.annotationsLoader.StickyNoteDoubleTapped += this.AnnotationsLoader_StickyNoteDoubleTapped;
                this.annotationsLoader.StickyNoteSelected += this.AnnotationsLoader_StickyNoteSelected;
                this.annotationsLoader.StickyNotePointerEntered += this.AnnotationsLoader_StickyNotePointerEntered;
                this.annotationsLoader.StickyNotePointerExited += this.AnnotationsLoader_StickyNotePointerExited;
                this.annotationsLoader.AnnotationContainerTapped += this.AnnotationsLoader_AnnotationContainerTapped;
                this.annotationsLoader.BackupAnnotation = this.BackupAnnotations;
            }
        }

        void AnnotationsLoader_AnnotationContainerTapped(object sender, EventArgs e)
        {
        }

        private void AnnotationsLoader_PageTappedToAddSignature(object sender, AnnotationEventArgs e)
        {
            if (e.Annotation != null)
            {
                this.AddAnnotation(e.Annotation);
            }
        }

        private void AnnotationsLoader_StickyNoteSelected(object sender, AnnotationEventArgs e)
        {
        }

        private void AnnotationsLoader_StickyNotePointerExited(object sender, AnnotationEventArgs e)
        {
            if (this.StickyNoteDialog != null && (this.StickyNoteDialog.StickyNoteEditor == null || !this.StickyNoteDialog.StickyNoteEditor.IsEnabled)
                        && (this.StickyNoteDialog.EditButton == null || !this.StickyNoteDialog.EditButton.IsVisible))
            {
                this.CloseDialog(this.StickyNoteDialog, false);
                var annotation = e.Annotation as StickyNoteAnnotation;
                annotation?.Unfocus();
            }
        }

        private void AnnotationsLoader_StickyNotePointerEntered(object sender, AnnotationEventArgs e)
        {
            if (e.Annotation != null && this.focusedStickyNote == null)
            {
                StickyNoteAnnotation? stickyNote = e.Annotation as StickyNoteAnnotation;
                if (stickyNote != null
                    && !string.IsNullOrEmpty(stickyNote.Text))
                {
                    this.ShowStickyNoteDialog(e.Annotation, true);
                    stickyNote.Focus();
                    this.focusedStickyNote = stickyNote;
                }
            }
        }

        private void AnnotationsLoader_FreeTextAnnotationDoubleTapped(object sender, AnnotationEventArgs e)
        {
            if (e.Annotation != null)
            {
                AnnotationModalViewAppearingEventArgs args = new AnnotationModalViewAppearingEventArgs(e.Annotation);
                OnFreeTextModalViewAppearing(args);
                if (!args.Cancel)
                    ShowFreeTextDialog(e.Annotation);
            }
        }

        private void AnnotationsLoader_FormFieldFocusChanged(object sender, FormFieldFocusChangedEvenArgs e)
        {
            if (e.FormField is TextFormField)
                this.CloseComboBoxListView();

            this.FormFieldFocusChanged?.Invoke(this, e);
        }

        private void AnnotationsLoader_TextBoxKeyBoardAppeared(object? sender, AndroidKeyboardEventArgs e)
        {
            if (sender is Widget widget && ScrollView != null && DocumentView != null && m_viewportManager != null && m_documentManager != null)
            {
                var point = new PointF(widget.Bounds.Left, widget.Bounds.Top + 20);
                PointF zeroPoint = new PointF(widget.Bounds.Left, widget.Bounds.Top);
                SfInteractiveScrollViewExt? interactiveScrollView = null;
                if (ScrollView != null)
                {
                    interactiveScrollView = ScrollView;
                }

                if (this.PageLayoutMode == PageLayoutMode.Single && this.SinglePageViewContainer != null)
                {
                    interactiveScrollView = this.GetCurrentSinglePageView(this.PageNumber);
                }

                if (interactiveScrollView != null)
                {
                    PointF newLocation = ConversionUtil.ConvertPagePointToClientPoint(point, widget.PageIndex + 1, interactiveScrollView, DocumentView.Height, m_viewportManager, m_documentManager.PageSizeMultiplier);
                    PointF oldPointF = ConversionUtil.ConvertPagePointToClientPoint(zeroPoint, widget.PageIndex + 1, interactiveScrollView, DocumentView.Height, m_viewportManager, m_documentManager.PageSizeMultiplier);
                    double toolbarHeight = 0;
                    if (this.ShowToolbars && BottomToolbarViewMobile != null && BottomToolbarViewMobile.IsVisible)
                        toolbarHeight = BottomToolbarViewMobile.ScrollableToolbar?.Height ?? 0;
#if ANDROID
                    if (
                        Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.Attributes?.SoftInputMode !=
                        Android.Views.SoftInput.AdjustResize)
#endif
                    {
                        double requiredOffset = newLocation.Y - toolbarHeight - (this.ClientRectangle.Height - e.KeyboardHeight);
                        if (requiredOffset > 0)
                        {
                            double orignalX = this.HorizontalOffset ?? 0;
                            if (newLocation.X < 0)
                            {
                                orignalX += newLocation.X;
                            }
                            double orignalY = this.VerticalOffset ?? 0;
                            ScrollToOffset(orignalX, orignalY + requiredOffset);
                        }
                        else
                        {
                            double originalX = this.HorizontalOffset ?? 0;
                            if (newLocation.X < 0)
                            {
                                originalX += newLocation.X;
                            }
                            double originalY = this.VerticalOffset ?? 0;
                            if (oldPointF.Y < 0)
                            {
                                originalY += oldPointF.Y;
                            }
                            if (newLocation.X < 0 || oldPointF.Y < 0)
                                ScrollToOffset(originalX, originalY);
                        }
                    }
#if ANDROID
                    else
                    {
                        var verticalOffset = this.VerticalOffset ?? 0;
                        var horizontalOffset = this.HorizontalOffset ?? 0;
                        if (oldPointF.Y < 0)
                        {
                            verticalOffset += oldPointF.Y;
                        }
                        else if (newLocation.Y > ClientRectangle.Height)
                        {
                            verticalOffset += oldPointF.Y - (ClientRectangle.Height - toolbarHeight);
                        }
                        if (oldPointF.X < 0)
                        {
                            horizontalOffset += oldPointF.X;
                        }
                        ScrollToOffset(horizontalOffset, verticalOffset);
                    }
#endif
                }
            }
        }

        private void AnnotationsLoader_TextBoxKeyBoardDisappeared(object? sender, AndroidKeyboardEventArgs e)
        {
#if ANDROID
            if (
                   Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.Attributes?.SoftInputMode ==
                   Android.Views.SoftInput.AdjustResize)
            {
                var verticalOffset = this.VerticalOffset ?? 0;
                var horizontalOffset = this.HorizontalOffset ?? 0;
                ScrollToOffset(horizontalOffset, verticalOffset);
            }
#endif
        }

        internal void StickyNoteEditLayout()
        {
            if (this.SelectedAnnotation != null)
            {
                this.ShowStickyNoteDialog(SelectedAnnotation, false);
            }
        }

        private void AnnotationsLoader_StickyNoteDoubleTapped(object sender, AnnotationEventArgs e)
        {
            if (e.Annotation != null && !e.Annotation.Hidden)
            {
                AnnotationModalViewAppearingEventArgs args = new AnnotationModalViewAppearingEventArgs(e.Annotation);
                OnStickyNoteModalViewAppearing(args);
                if (!args.Cancel)
                {
                    if (StickyNoteDialog != null && StickyNoteDialog.StickyNoteEditor != null)
                        StickyNoteDialog.StickyNoteEditor.IsReadOnly = false;
                    this.ShowStickyNoteDialog(e.Annotation);
                }
            }
        }

        private void AnnotationsLoader_InkErased(object? sender, InkErasedEventArgs e)
        {
            this.InkErased(sender, e);
        }

        private void AnnotationsLoader_AnnotationPropertyChanging(object sender, AnnotationPropertyChangingEventArgs e)
        {
            OnAnnotationPropertyChanging(sender, e);
        }

        private void AnnotationsLoader_AnnotationPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnAnnotationPropertyChanged(sender, e);
        }

        void AnnotationsLoader_FormFieldPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is SignatureFormField formField)
            {
                if (e.PropertyName == "Signature")
                {
                    if (formField.Signature != null)
                    {
                        //The Signature that is reflected from the form field needs to be passed to the
                        //methods that responsible for creating a ViewAnnotation
                        var signature = formField.Signature as Annotation;
                        if (signature != null && !Annotations.Contains(signature))
                        {
                            //Add the signature as widget to FormField.
                            AddAnnotation(signature);
                        }
                    }
                    else
                    {
                        if (formField.AssociatedSignature != null && formField.AssociatedSignature is Annotation
                            && formField.Widgets[0].Bounds.IntersectsWith((formField.AssociatedSignature as Annotation)!.BoundingBox))
                        {
                            var signature = formField.AssociatedSignature as Annotation;
                            if (Annotations.Contains(signature!))
                            {
                                //Remove the signature as widget from FormField.
                                RemoveAnnotation(signature!);
                            }
                        }
                    }
                }
                else if (e.PropertyName == "IsHidden")
                {
                    if (formField.IsHidden)
                        CloseSignatureDialog();
                }
            }
            if (sender is ComboBoxFormField comboBoxFormField)
            {
                if (e.PropertyName == "IsHidden")
                {
                    if (comboBoxFormField.IsHidden)
                        CloseComboBoxListView();
                }
            }
            if (sender is ListBoxFormField listBoxformField)
            {
                if (e.PropertyName == "IsHidden")
                {
                    if (listBoxformField.IsHidden)
                        CloseAllDialogs();
                }
            }

            if (e is FormFieldPropertyChangedEventArgs formFieldChangedEventArgs)
            {
                FormField? changedFormField = sender as FormField;
                if (changedFormField != null)
                {
                    var oldValue = formFieldChangedEventArgs.OldValue;
                    var newValue = formFieldChangedEventArgs.NewValue;
                    string? propertyName = formFieldChangedEventArgs.PropertyName;
                    if ((changeTracker == null || !changeTracker.IsBulkFormChangeInProgress) && formFieldChangedEventArgs.PropertyName != "Signature")
                    {
                        CheckChangeTrackerReady();
                        var change = new FormFieldChangeRecord(changedFormField, oldValue, newValue, propertyName);
                        var command = new FormFieldEditCommand(change);
                        changeTracker?.RegisterChange(command);
                    }

                    var change1 = new FormFieldValueChangedEventArgs(changedFormField, oldValue, newValue);
                    FormFieldValueChanged?.Invoke(this, change1);
                }
            }

            if (e is FormFieldPropertyChangedEventArgs formWidgetChangedEventArgs)
            {
                Widget? formWidget = sender as Widget;

                if (formWidget != null)
                {
                    var oldValue = formWidgetChangedEventArgs.OldValue;
                    var newValue = formWidgetChangedEventArgs.NewValue;

                    if (changeTracker == null && formWidgetChangedEventArgs.PropertyName != "Signature")
                    {
                        CheckChangeTrackerReady();
                        if (!string.IsNullOrEmpty(formWidgetChangedEventArgs.PropertyName))
                        {
                            var change = new FormWidgetChangeRecord(formWidget, oldValue, newValue, formWidgetChangedEventArgs.PropertyName);
                            var command = new FormWidgetEditCommand(change);
                            changeTracker?.RegisterChange(command);
                        }
                    }

                    else if (changeTracker != null && formWidgetChangedEventArgs.PropertyName != "Signature")
                    {
                        CheckChangeTrackerReady();
                        if (!string.IsNullOrEmpty(formWidgetChangedEventArgs.PropertyName))
                        {
                            var change = new FormWidgetChangeRecord(formWidget, oldValue, newValue, formWidgetChangedEventArgs.PropertyName);
                            var command = new FormWidgetEditCommand(change);
                            changeTracker?.RegisterChange(command);
                        }
                    }
                }
            }

            modificationMade = true;
            this.UpdateUndoRedoButtons();
        }

        void OnAnnotationPropertyChanging(object sender, AnnotationPropertyChangingEventArgs e)
        {
            if (sender is Annotation annotation)
            {
                if (e.PropertyName == "Color"
                || e.PropertyName == "FillColor"
                || e.PropertyName == "Opacity"
                || e.PropertyName == "BorderWidth"
                || e.PropertyName == "BorderWidth"
                || e.PropertyName == "Name"
                || e.PropertyName == "BoundingBox"
                || e.PropertyName == "IntermediateBounds"
                || e.PropertyName == "Hidden"
                || (annotation is LineAnnotation && e.PropertyName == "Points")
                || (annotation is InkAnnotation && e.PropertyName == "PointsCollection")
                || annotation is StampAnnotation
                || (annotation is StickyNoteAnnotation && e.PropertyName == "Position")
                || (annotation is PolylineAnnotation && e.PropertyName == "Points")
                || (annotation is PolygonAnnotation && e.PropertyName == "Points")
                || (annotation is FreeTextAnnotation && e.PropertyName == "BorderColor")
                || (annotation is FreeTextAnnotation && e.PropertyName == "BorderWidth")
                || (annotation is FreeTextAnnotation && e.PropertyName == "FontSize"))
                {
                    e.CancelChange = !AnnotationSettings.CanEdit(annotation);
                }
            }
        }

        /// <summary>
        /// Method for the event AnnotationsLoader.InkErased
        /// </summary>
        /// <param name="e">The sender</param>
        /// <param name="i">InkErasedEventArgs is used to notify the registered classes about the changes made to the Erased Ink.</param>
        void InkErased(object? e, InkErasedEventArgs i)
        {
            this.CheckChangeTrackerReady();
            List<InkAnnotation> inkList = new List<InkAnnotation>();
            foreach (InkDrawableView item in i.ErasedInkViews)
            {
                if (item is IAnnotationView view && view.Annotation is InkAnnotation inkAnnotation)
                {
                    inkList.Add(inkAnnotation);

                    if (inkAnnotation.PointsCollection.Count == 0)
                    {
                        this.RemoveErasedInkAnnotation(inkAnnotation);
                    }
                    else
                    {
                        var args = new AnnotationEventArgs(inkAnnotation);
                        this.AnnotationEdited?.Invoke(this, args);
                    }
                }
            }
            var command = new InkErasedCommand(inkList, i.OldValue, i.NewValue, this.AddEraseredInkAnnotion, this.RemoveErasedInkAnnotation);
            changeTracker?.RegisterChange(command);
        }

        void OnAnnotationPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is Annotation annotation)
            {
                if (annotation is StampAnnotation stampSignature && e.PropertyName == "Bounds")
                {
                    if (stampSignature!.IsFormFieldSignature)
                    {
                        FormField? formField = FormFields.Where((field) => field is SignatureFormField signatureFormField
                        && signatureFormField.AssociatedSignature == stampSignature).FirstOrDefault();
                        if (formField is SignatureFormField formFieldSignature)
                        {
                            if (formFieldSignature.Widgets[0].Bounds.IntersectsWith(stampSignature.Bounds))
                                formFieldSignature.Signature = stampSignature;
                            else
                                formFieldSignature.Signature = null;
                        }
                    }
                }

                if (annotation is InkAnnotation inkSignature && e.PropertyName == "Bounds")
                {
                    if (inkSignature!.IsFormFieldSignature)
                    {
                        FormField? formField = FormFields.Where((field) => field is SignatureFormField signatureFormField
                        && signatureFormField.AssociatedSignature == inkSignature).FirstOrDefault();
                        if (formField is SignatureFormField formFieldSignature)
                        {
                            if (formFieldSignature.Widgets[0].Bounds.IntersectsWith(inkSignature.Bounds))
                                formFieldSignature.Signature = inkSignature;
                            else
                                formFieldSignature.Signature = null;
                        }
                    }
                }

                if (e.PropertyName == "BorderWidth")
                {
                    if (annotation is InkAnnotation inkAnnotation && e is AnnotationPropertyChangedEventArgs edited)
                    {
                        float oldValue = 0;
                        float newValue = 0;
                        if (edited!.OldValue != null)
                            oldValue = (float)edited!.OldValue;
                        if (edited!.NewValue != null)
                            newValue = (float)edited!.NewValue;

                        inkAnnotation.UpdateBoundsWithThickness(oldValue, newValue);
                    }
                }

                if (this.PageLayoutMode == PageLayoutMode.Continuous)
                    DocumentView?.UpdateAnnotationView(annotation, e.PropertyName);
                else
                    this.SinglePageViewContainer?.UpdateAnnotationView(annotation, e.PropertyName);

                if (this.AnnotationMode == AnnotationMode.Ink && annotation is InkAnnotation inkSignatureAnnotation && inkSignatureAnnotation.State == InkState.Wet)
                {
                    if (e is AnnotationPropertyChangedEventArgs args && args.PropertyName == "PointsCollection")
                    {
                        this.CheckChangeTrackerReady();
                        var command = new AnnotationEditCommand(annotation, args.PropertyName, args.OldValue, args.NewValue);
                        changeTracker?.RegisterChange(command);
                    }
                }
                else
                {
                    if (e.PropertyName != "MarkAnnotationViewDirty" && e.PropertyName != "BoundingBox" && e.PropertyName != "SignatureBounds")
                        this.OnAnnotationEdited(annotation, e as AnnotationPropertyChangedEventArgs);
                }
            }
        }

        private void AnnotationsLoader_InkSessionEnded(object? sender, InkSessionEndedEventArgs e)
        {
            var erasedInks = new List<InkAnnotation>();

            foreach (var ink in e.UnconfirmedInks)
            {
                if (e.PageNumberToSkip == -1 || ink.PageNumber != e.PageNumberToSkip)
                {
                    ink.State = InkState.Dry;
                    AnnotationAdded?.Invoke(this, new AnnotationEventArgs(ink));

                    erasedInks.Add(ink);
                }
            }

            foreach (var item in erasedInks)
            {
                annotationsLoader?.UnconfirmedInks?.Remove(item);
            }

            for (int i = 0; i < DocumentView?.Children.Count; i++)
            {
                if (DocumentView?.Children[i] is PdfPageView pageView && pageView.PageNumber != e.PageNumberToSkip)
                {
                    pageView.ResetInkCanvas();
                }
            }
        }

#if MACIOS || ANDROID
        internal async void ShowToast(string message, LayoutOptions layoutOptions)
        {
            toast.Content = toastText;
            toastText.Text = message;
            toast.VerticalOptions = layoutOptions;
            await toast.FadeTo(1);

            await toast.FadeTo(0, 1000);
        }
#endif

        /// <summary>
        /// Method to create the toast view
        /// </summary>
        internal void CreateToast()
        {
            this.toast = new Border()
            {
                AutomationId = "toast",
                BackgroundColor = this.ToastBackgroundColor,
                Padding = new Thickness(8),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Opacity = 0,
            };
            this.toast.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle() { CornerRadius = 4 };

            this.toastText = new Label() { AutomationId = "toastText", TextColor = ToastTextColor, VerticalOptions = LayoutOptions.Center, VerticalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.Center };

#if MACIOS || ANDROID
            toast.Content = this.toastText;
            toast.InputTransparent = true;
#else
            this.toast.Content = this.toastText;
            this.toast.ZIndex = this.FloatingLayout.ZIndex;
            this.toast.InputTransparent = this.FloatingLayout.InputTransparent;
#endif
            this.Children.Add(this.toast);
        }

        private void AnnotationsLoader_PageTapped(object? sender, EventArgs e)
        {
            this.DeselectAnnotation(this.SelectedAnnotation);
            this.RenderCurrentAnnotationToolbar();

            if (this.signatureViewOverlay != null && this.Children.Contains(signatureViewOverlay))
                this.CloseSignatureDialog();
        }

        private void RenderCurrentAnnotationToolbar()
        {
            if (this.AnnotationMode == AnnotationMode.StrikeOut)
                this.RenderToolbarView(StrikeOutEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Highlight)
                this.RenderToolbarView(HighlightEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Underline)
                this.RenderToolbarView(UnderlineEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Squiggly)
                this.RenderToolbarView(SquigglyEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Ink)
                this.RenderToolbarView(InkEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Circle)
                this.RenderToolbarView(CircleEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Arrow)
                this.RenderToolbarView(ArrowEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Line)
                this.RenderToolbarView(LineEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Square)
                this.RenderToolbarView(RectangleEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Polygon)
                this.RenderToolbarView(PolygonEditToolbarViewMobile, true);
            if (this.AnnotationMode == AnnotationMode.Polyline)
                this.RenderToolbarView(PolylineEditToolbarViewMobile, true);
        }

        /// <summary>
        /// Method to check whether the change tracker is ready or not.
        /// </summary>
        internal void CheckChangeTrackerReady()
        {
            if (changeTracker == null)
            {
                this.changeTracker = new ChangeTracker();
                changeTracker.PropertyChanged += this.ChangeTracker_PropertyChanged;
            }
        }

        private void DisableOrEnableSinglePagePanMode(bool enable)
        {
            for (int i = 0; i < this.SinglePageViewContainer?.Pages.Length; i++)
            {
                var pages = this.SinglePageViewContainer!.Pages[i];
                if (pages != null && pages.m_panZoomListener != null)
                    pages.m_panZoomListener.PanMode = enable ? PanMode.TextSelection : PanMode.None;
            }
        }

        private void DisableOrEnableScrollOrientation(bool enable)
        {
            if (this.PageLayoutMode == PageLayoutMode.Continuous && ScrollView != null)
                ScrollView.Orientation = enable ? ScrollOrientation.Both : ScrollOrientation.Neither;
            else
            {
                for (int i = 0; i < this.SinglePageViewContainer?.Pages.Length; i++)
                {
                    var pages = this.SinglePageViewContainer!.Pages[i];
                    if (pages != null && pages.m_panZoomListener != null)
                        pages.Orientation = enable ? ScrollOrientation.Both : ScrollOrientation.Neither;
                }
            }
        }

        private void ChangeTracker_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var changeTracker = sender as ChangeTracker;
            DispatcherUtils.Dispatch(this, () =>
            {
                if (e.PropertyName == "CanUndo" && this.UndoCommand is Command undoCommand)
                    undoCommand.ChangeCanExecute();
                else if (e.PropertyName == "CanRedo" && this.RedoCommand is Command redoCommand)
                    redoCommand.ChangeCanExecute();
            });
        }

        private bool isNotErasedInkAnnotation(Annotation annotation, AnnotationPropertyChangedEventArgs property)
        {
            if (annotation is InkAnnotation && property != null)
            {
                if (this.AnnotationMode == AnnotationMode.InkEraser && "PointsCollection" == property.PropertyName)
                {
                    return false;
                }
                else
                    return true;
            }
            return true;
        }

        #endregion
    }
}
