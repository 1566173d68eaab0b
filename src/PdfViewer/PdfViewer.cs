using Microsoft.Maui;
using Microsoft.Maui.Controls.Shapes;
using Shape = Microsoft.Maui.Controls.Shapes.Shape;
using System.ComponentModel;
using Syncfusion.Maui.Core;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Syncfusion.Maui.Core.Internals;
using Rectangle = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;
using Color = Microsoft.Maui.Graphics.Color;
using RectF = Microsoft.Maui.Graphics.RectF;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Security;
using Syncfusion.Pdf;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Stream = System.IO.Stream;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Graphics;
using System.Globalization;
using System.Windows.Input;
using Image = Microsoft.Maui.Controls.Image;
using Point = Microsoft.Maui.Graphics.Point;
using Syncfusion.Maui.Toolbar;
using Grid = Microsoft.Maui.Controls.Grid;

using Microsoft.Maui.Platform;
#if ANDROID
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
#endif
#if IOS
using global::UIKit;
using Microsoft.Maui.Storage;
#endif
#if MACCATALYST
using UIKit;
using Microsoft.Maui.Storage;
#endif
#if WINDOWS
using Microsoft.Maui.Storage;
#endif
using Syncfusion.Maui.Themes;
using Syncfusion.Maui.Buttons;
using System.Reflection.Metadata;
using Syncfusion.Maui.Sliders;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a PDF viewer control that displays PDF documents in maui platforms.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The <see cref="SfPdfViewer"/> provides comprehensive PDF viewing capabilities including:
    /// - PDF document rendering with high fidelity
    /// - Page navigation and zoom controls
    /// - Text search and selection
    /// - Annotation support (highlight, underline, strikethrough, notes, etc.)
    /// - Form field interaction and filling
    /// - Bookmark navigation
    /// - Thumbnail navigation
    /// - Document properties access
    /// - Keyboard shortcuts and accessibility support
    /// </para>
    /// <para>
    /// <strong>Key Features:</strong>
    /// - <strong>Load PDF Documents:</strong> Load PDF from URI, byte[] data, or Stream object
    /// - <strong>PDF Navigation:</strong> Navigate between pages using multiple methods
    /// - <strong>Toolbar:</strong> Built-in toolbar for common operations
    /// - <strong>Search:</strong> Text search with highlighting and navigation
    /// - <strong>Annotations:</strong> Add, edit, and delete annotations
    /// - <strong>Form Fields:</strong> Interactive form field support
    /// - <strong>Bookmarks:</strong> Navigate using PDF outline/bookmarks
    /// - <strong>Thumbnails:</strong> Navigate using page thumbnails
    /// - <strong>Zoom:</strong> Customizable zoom levels with ZoomStep support
    /// - <strong>Theming:</strong> Support for light and dark themes
    /// </para>
    /// </remarks>
    public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
    {
        #region Public Properties

        /// <summary>
        /// Gets a collection of <see cref="Annotation"/> objects representing all annotations in the loaded PDF document.
        /// This collection provides access to all annotation types including ink, shapes, text markups, stickynote, stamps, and free text annotations.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <strong>Async Loading:</strong> The PDF document is loaded asynchronously. Always ensure the document is fully loaded before accessing this property.
        /// Use the <see cref="DocumentLoaded"/> event or <see cref="IsDocumentLoaded"/> property to check the loading status.
        /// </para>
        /// </remarks>
        /// <example>
        /// <para><strong>Basic annotation access with null checks:</strong></para>
        /// <code language="C#">
        /// // Always check if PDF viewer and annotations are available
        /// if (pdfViewer?.Annotations != null)
        /// {
        ///     // Iterate through all annotations
        ///     foreach (var annotation in pdfViewer.Annotations)
        ///     {
        ///         Console.WriteLine($"Page {annotation.PageNumber}: {annotation.GetType().Name}");
        ///         
        ///         // Example: Add tags to freetext annotations
        ///         if (annotation is FreeTextAnnotation freeTextAnnotation)
        ///         {
        ///             if (string.IsNullOrEmpty(freeTextAnnotation.Text))
        ///                 freeTextAnnotation.Text = "(Untagged)";
        ///         }
        ///     }
        /// }
        /// </code>
        /// <para><strong>Processing specific annotation types:</strong></para>
        /// <code language="C#">
        /// int inkCount = 0, shapeCount = 0, markupCount = 0;
        /// 
        /// foreach (var annotation in pdfViewer.Annotations)
        /// {
        ///     switch (annotation)
        ///     {
        ///         case InkAnnotation ink:
        ///             inkCount++;
        ///             Console.WriteLine($"Ink annotation on page {ink.PageNumber}");
        ///             break;
        ///             
        ///         case CircleAnnotation circle:
        ///             shapeCount++;
        ///             Console.WriteLine($"Circle annotation on page {circle.PageNumber}");
        ///             break;
        ///             
        ///         case RectangleAnnotation rectangle:
        ///             shapeCount++;
        ///             Console.WriteLine($"Rectangle annotation on page {rectangle.PageNumber}");
        ///             break;
        ///             
        ///         case HighlightAnnotation highlight:
        ///             markupCount++;
        ///             Console.WriteLine($"Highlight annotation on page {highlight.PageNumber}");
        ///             break;
        ///     }
        /// }
        /// 
        /// Console.WriteLine($"Total: {inkCount} ink, {shapeCount} shapes, {markupCount} markups");
        /// </code>
        /// </example>
        public ReadOnlyObservableCollection<Annotation> Annotations
        {
            get => new ReadOnlyObservableCollection<Annotation>(annotationsLoader.Annotations);
        }

        /// <summary>
        /// Gets the collection of custom bookmarks associated with the current PDF document.
        /// </summary>
        /// <value>
        /// An <see cref="ObservableCollection{Bookmark}"/> containing all custom bookmarks in the current document.
        /// Contains an empty collection if no custom bookmarks exist.
        /// </value>
        /// <remarks>
        /// <para>This property provides access to custom bookmarks that have been added to the PDF document.</para>
        /// </remarks>
        public ObservableCollection<Bookmark> CustomBookmarks => annotationsLoader.CustomBookmarks;

        /// <summary>
        /// Gets the text search settings for configuring search behavior.
        /// </summary>
        /// <value>A <see cref="TextSearchSettings"/> instance that controls the text search behavior including case sensitivity (MatchCase) and whole word matching (WholeWord).</value>
        /// <remarks>
        /// Use this property to configure search options when performing text searches in the PDF document.
        /// The settings include:
        /// - MatchCase: Determines if search should be case sensitive
        /// - WholeWord: Determines if only whole words should be matched
        /// </remarks>
        /// <example>
        /// <code language="C#">
        /// // Configure case-sensitive search
        /// pdfViewer.TextSearchSettings.MatchCase = true;
        /// pdfViewer.TextSearchSettings.WholeWord = false;
        /// </code>
        /// </example>
        public TextSearchSettings TextSearchSettings { get => (TextSearchSettings)GetValue(TextSearchSettingsProperty); set => SetValue(TextSearchSettingsProperty, value); }
        #endregion

        #region Public Methods
        /// <summary>
        /// Occurs when a property value is changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data containing information about the property change.</param>
        private void OnPdfViewerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Handle FlowDirection property change
            if (e.PropertyName == nameof(FlowDirection))
            {
                // Update FlowDirection for ScrollHeadView
                if (ScrollHeadView != null)
                {
                    ScrollHeadView.FlowDirection = this.FlowDirection;
                }

                // Update FlowDirection for SinglePageScrollHeadView
                if (SinglePageScrollHeadView != null)
                {
                    SinglePageScrollHeadView.FlowDirection = FlowDirection;
                }

                // Update FlowDirection for ScrollView
                if (ScrollView != null)
                {
                    ScrollView.FlowDirection = FlowDirection;
                }

                // Update FlowDirection for OutlineView
                if (OutlineView != null)
                {
                    OutlineView.FlowDirection = FlowDirection;
                }

                // Handle RTL (Right-to-Left) layout adjustments
                if (FlowDirection == FlowDirection.RightToLeft)
                {
                    // Adjust horizontal alignment for scrollable indicators in RTL mode
                    if (ScrollableIndicatorStart != null && ScrollableIndicatorEnd != null)
                    {
                        ScrollableIndicatorStart.HorizontalOptions = LayoutOptions.End;
                        ScrollableIndicatorEnd.HorizontalOptions = LayoutOptions.Start;
                        ScrollableIndicatorEnd.IsVisible = false;
                        ScrollableIndicatorStart.IsVisible = true;
                    }

                    // Update alignment for shape annotation toolbar indicators in RTL mode
                    if (ShapeAnnotationsToolbarViewMobile != null && ShapeAnnotationsToolbarViewMobile.OverlayToolbar != null && ShapeAnnotationsToolbarViewMobile.OverlayToolbar.IsVisible && ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart != null && ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd != null)
                    {
                        ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart.HorizontalOptions = LayoutOptions.End;
                        ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart.IsVisible = true;
                        ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.HorizontalOptions = LayoutOptions.Start;
                        ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.Margin = new Thickness(53, 0, 0, 0);
                        ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.IsVisible = false;
                    }

                    // Update alignment for sticky note icon toolbar indicators in RTL mode
                    if (StickyNoteIconsViewMobile != null && StickyNoteIconsViewMobile.ScrollableIndicatorStart != null && StickyNoteIconsViewMobile.ScrollableIndicatorEnd != null)
                    {
                        StickyNoteIconsViewMobile.ScrollableIndicatorStart.HorizontalOptions = LayoutOptions.End;
                        StickyNoteIconsViewMobile.ScrollableIndicatorStart.IsVisible = false;
                        StickyNoteIconsViewMobile.ScrollableIndicatorEnd.HorizontalOptions = LayoutOptions.Start;
                        StickyNoteIconsViewMobile.ScrollableIndicatorEnd.IsVisible = false;
                    }
                }

            }
        }

        /// <summary>
        /// Called when the size is allocated for the view, allowing derived classes to handle size-related updates.
        /// </summary>
        /// <param name="width">The new width of the view.</param>
        /// <param name="height">The new height of the view.</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            // Call the base class's OnSizeAllocated method to handle any default behavior
            base.OnSizeAllocated(width, height);

            // Check if singlePageViewContainer is not null
            if (SinglePageViewContainer != null)
            {
                SinglePageViewContainer.PdfViewerSizeAllocated(width, height);
            }

            // Get the current display information
            DisplayInfo mainDisplayInfo = DeviceDisplay.Current.MainDisplayInfo;
            DisplayOrientation newOrientation = mainDisplayInfo.Orientation;

            // Check if the display orientation has changed
            if (previousDeviceOrientation != newOrientation)
            {
                if (DocumentView != null)
                    DocumentView.RerenderRequiredOnOrientaitonChange = true;
            }

            // Update the previous device orientation
            previousDeviceOrientation = newOrientation;
        }

        private ScrollHeadView CreateScrollHeadView()
        {
            ScrollHeadView scrollHeadView = new ScrollHeadView(this.PageLayoutMode, this);
            scrollHeadView.IsVisible = false;
            scrollHeadView.BindPageNumber(this);

            if (this.PageLayoutMode == PageLayoutMode.Continuous)
                scrollHeadView.AttachedScrollView = ScrollView;
            else
                scrollHeadView.AttachedView = SinglePageViewContainer;

            scrollHeadView.AttachedPdfViewerPageView = this;

            return scrollHeadView;
        }

        /// <summary>
        /// Asynchronously search the specified text in the PDF document.
        /// </summary>
        /// <param name="text">The text to search within the PDF document.</param>
        /// <param name="searchOption">The options for searching, such as case sensitivity.</param>
        /// <param name="cancellationTokenSource">The cancellation token source to manage search cancellation.</param>
        /// <returns>A <see cref="TextSearchResult"/> representing the result of the search operation.</returns>
        public async Task<TextSearchResult> SearchTextAsync(string text, TextSearchOptions searchOption = TextSearchOptions.None, CancellationTokenSource cancellationTokenSource = null)
        {
            m_textInfoManager?.ClearSelectionInfo();
            this.DocumentView?.RemoveTextSelection();
            TextSearchResult results = null;
            if (this.m_isDocumentLoaded)
            {
                await Task.Run(() =>
                {
                    if (this.m_textSearchManager == null)
                    {
                        this.m_textSearchManager = new();
                        this.m_textSearchManager.SearchProgress += this.OnSearchProgress;
                        this.m_textSearchManager.AssignDocumentManager(this.m_documentManager!);
                        if (this.PageLayoutMode == PageLayoutMode.Continuous)
                            DocumentView?.AssignTextSearchManager(this.m_textSearchManager);
                        else
                            SinglePageViewContainer?.AssignTextSearchManager(this.m_textSearchManager);
                    }

                    this.m_textSearchManager.Settings = this.TextSearchSettings;
                    if (this.m_viewportManager != null && this.m_viewportManager.StartingPageNumber > 0)
                        this.m_textSearchManager.StartingPageIndex = this.m_viewportManager.StartingPageNumber - 1;

                    if (cancellationTokenSource == null)
                        cancellationTokenSource = new();

                    this.m_textSearchManager.SearchText(text, cancellationTokenSource, searchOption);

                    if (this.m_textSearchManager != null)
                        results = this.m_textSearchManager.SearchResults;
                });
            }
            return results;
        }

        private void OnSearchProgress(object sender, TextSearchProgressEventArgs e)
        {
            if (this.PageLayoutMode == PageLayoutMode.Continuous)
                DocumentView?.OnSearchProgress(e);
            else
                SinglePageViewContainer?.OnSearchProgress(e);
            TextSearchProgress?.Invoke(this, e);
        }

        void AddTextMarkupAnnotation(List<Rectangle> quadPoints, Rectangle pageBounds, int pageNumber, TextMarkupAnnotationType type, Color color, float opacity)
        {
            RectF boundary = new(
                (float)(pageBounds.X / AnnotationConstants.PageSizeMultiplier),
                (float)(pageBounds.Y / AnnotationConstants.PageSizeMultiplier),
                (float)(pageBounds.Width / AnnotationConstants.PageSizeMultiplier),
                (float)(pageBounds.Height / AnnotationConstants.PageSizeMultiplier));

            if (m_documentManager != null && m_documentManager.LoadedDocument != null)
            {
                PdfPageBase page = m_documentManager.LoadedDocument.Pages[pageNumber - 1];
                List<RectF> quadPointsRef = new List<RectF>();
                for (int i = 0; i < quadPoints.Count; i++)
                {
                    RectF bounds = new(
                        (float)(quadPoints[i].X / AnnotationConstants.PageSizeMultiplier),
                        (float)(quadPoints[i].Y / AnnotationConstants.PageSizeMultiplier),
                        (float)(quadPoints[i].Width / AnnotationConstants.PageSizeMultiplier),
                        (float)(quadPoints[i].Height / AnnotationConstants.PageSizeMultiplier));
                    quadPointsRef.Add(bounds);
                }

                Annotation? annotation = null;
                if (type == TextMarkupAnnotationType.Highlight)
                {
                    var highlightAnnotation = new HighlightAnnotation(pageNumber, quadPointsRef, boundary)
                    {
                        Rotation = page.Rotation
                    };
                    annotation = highlightAnnotation;
                }
                else if (type == TextMarkupAnnotationType.Underline)
                {
                    annotation = new UnderlineAnnotation(pageNumber, quadPointsRef, boundary)
                    {
                        Rotation = page.Rotation
                    };
                }
                else if (type == TextMarkupAnnotationType.Squiggly)
                {
                    annotation = new SquigglyAnnotation(pageNumber, quadPointsRef, boundary)
                    {
                        Rotation = page.Rotation
                    };
                }
                else if (type == TextMarkupAnnotationType.StrikeOut)
                {
                    annotation = new StrikeOutAnnotation(pageNumber, quadPointsRef, boundary)
                    {
                        Rotation = page.Rotation
                    };
                }

                if (annotation != null)
                {
                    annotation.SetColor(color);
                    annotation.SetOpacity(opacity);
                    this.AddAnnotation(annotation);
                }
            }
        }

        /// <summary>
        /// Adds the specified annotation to the <see cref="SfPdfViewer"/>.
        /// </summary>
        /// <param name="annotation">The <see cref="Annotation"/> object to be added.</param>
        public void AddAnnotation(Annotation annotation)
        {
            if (annotation == null) return;
            SetDefaultProperties(annotation);

            if (changeTracker == null || !changeTracker.UndoRedoOperationInProgress)
            {
                annotation.PropertyChanged += OnAnnotationPropertyChanged;
                annotation.PropertyChanging += OnAnnotationPropertyChanging;
            }
            AddAnnotationWithoutNotification(annotation);
            OnAnnotationAdded(annotation);
            if (annotation is StickyNoteAnnotation stickyNoteAnnotation && stickyNoteAnnotation.IsNewlyAdded)
            {
                focusedStickyNote?.Unfocus();
                stickyNoteAnnotation.Focus();
                if (string.IsNullOrEmpty(stickyNoteAnnotation.Text))
                {
                    ShowStickyNoteDialog(stickyNoteAnnotation, false, false);
                    focusedStickyNote = stickyNoteAnnotation;
                }
                stickyNoteAnnotation.IsNewlyAdded = false;
            }
            modificationMade = true;
            UpdateUndoRedoButtons();
        }

        /// <summary>
        /// Adds a bookmark to the current PDF document at the specified page number with the given name.
        /// </summary>
        /// <remarks>Use this method to mark important or frequently referenced pages within a PDF
        /// document. Bookmarks can assist users in navigating directly to key content. This method has no effect if
        /// the annotation loader is not initialized.</remarks>
        /// <param name="pageNumber">The page number where the bookmark will be added. Must be a positive integer representing a valid page in the
        /// document.</param>
        /// <param name="name">The display name to assign to the bookmark. Cannot be null or empty.</param>
        public void Bookmark(int pageNumber, string name)
        {
            annotationsLoader?.CustomBookmarks?.Add(new Bookmark(name, pageNumber));
        }

        /// <summary>
        /// Adds specified erased ink annotation to the document.
        /// </summary>
        /// <param name="annotation">The annotation to be added.</param>
        void AddEraseredInkAnnotion(Annotation annotation)
        {
            if (annotation == null) return;
            SetDefaultProperties(annotation);
            annotation.PropertyChanged += OnAnnotationPropertyChanged;
            annotation.PropertyChanging += OnAnnotationPropertyChanging;
            AddAnnotationWithoutNotification(annotation);
            AnnotationAdded?.Invoke(this, new AnnotationEventArgs(annotation));
        }

        void SetDefaultProperties(Annotation annotation)
        {
            if (annotation is SquareAnnotation rectangleAnnotation)
            {
                if (rectangleAnnotation.Opacity == -1) rectangleAnnotation.SetOpacity(AnnotationSettings.Square.Opacity);
                if (rectangleAnnotation.BorderWidth == -1) rectangleAnnotation.SetThickness(AnnotationSettings.Square.BorderWidth);
                if (rectangleAnnotation.Color == Colors.Transparent) rectangleAnnotation.SetColor(AnnotationSettings.Square.Color);
                if (rectangleAnnotation.FillColor == Colors.Transparent) rectangleAnnotation.SetFillColor(AnnotationSettings.Square.FillColor);
            }
            else if (annotation is CircleAnnotation circleAnnotation)
            {
                if (circleAnnotation.Opacity == -1) circleAnnotation.SetOpacity(AnnotationSettings.Circle.Opacity);
                if (circleAnnotation.BorderWidth == -1) circleAnnotation.SetThickness(AnnotationSettings.Circle.BorderWidth);
                if (circleAnnotation.Color == Colors.Transparent) circleAnnotation.SetColor(AnnotationSettings.Circle.Color);
                if (circleAnnotation.FillColor == Colors.Transparent) circleAnnotation.SetFillColor(AnnotationSettings.Circle.FillColor);
            }
            else if (annotation is LineAnnotation lineAnnotation)
            {
                if (lineAnnotation.Opacity == -1) lineAnnotation.SetOpacity(AnnotationSettings.Line.Opacity);
                if (lineAnnotation.BorderWidth == -1) lineAnnotation.SetThickness(AnnotationSettings.Line.BorderWidth);
                if (lineAnnotation.Color == Colors.Transparent) lineAnnotation.SetColor(AnnotationSettings.Line.Color);
            }
            else if (annotation is InkAnnotation inkAnnotation)
            {
                if (inkAnnotation.Opacity == -1) inkAnnotation.SetOpacity(AnnotationSettings.Ink.Opacity);
                if (inkAnnotation.BorderWidth == -1) inkAnnotation.SetThickness(AnnotationSettings.Ink.BorderWidth);
                if (inkAnnotation.Color == Colors.Transparent) inkAnnotation.SetColor(AnnotationSettings.Ink.Color);
            }
            else if (annotation is PolylineAnnotation polylineAnnotation)
            {
                if (polylineAnnotation.Opacity == -1) polylineAnnotation.SetOpacity(AnnotationSettings.Polyline.Opacity);
                if (polylineAnnotation.BorderWidth == -1) polylineAnnotation.SetThickness(AnnotationSettings.Polyline.BorderWidth);
                if (polylineAnnotation.Color == Colors.Transparent) polylineAnnotation.SetColor(AnnotationSettings.Polyline.Color);
            }
            else if (annotation is PolygonAnnotation polygonAnnotation)
            {
                if (polygonAnnotation.Opacity == -1) polygonAnnotation.SetOpacity(AnnotationSettings.Polygon.Opacity);
                if (polygonAnnotation.BorderWidth == -1) polygonAnnotation.SetThickness(AnnotationSettings.Polygon.BorderWidth);
                if (polygonAnnotation.Color == Colors.Transparent) polygonAnnotation.SetColor(AnnotationSettings.Polygon.Color);
                if (polygonAnnotation.FillColor == Colors.Transparent) polygonAnnotation.SetFillColor(AnnotationSettings.Polygon.FillColor);
            }
            else if (annotation is StampAnnotation stampAnnotation)
            {
                if (stampAnnotation.Opacity == -1) stampAnnotation.SetOpacity(AnnotationSettings.Stamp.Opacity);
            }
            else if (annotation is HighlightAnnotation highlightAnnotation)
            {
                if (highlightAnnotation.Opacity == -1) highlightAnnotation.SetOpacity(AnnotationSettings.Highlight.Opacity);
                if (highlightAnnotation.Color == Colors.Transparent) highlightAnnotation.SetColor(AnnotationSettings.Highlight.Color);
            }
            else if (annotation is UnderlineAnnotation underlineAnnotation)
            {
                if (underlineAnnotation.Opacity == -1) underlineAnnotation.SetOpacity(AnnotationSettings.Underline.Opacity);
                if (underlineAnnotation.Color == Colors.Transparent) underlineAnnotation.SetColor(AnnotationSettings.Underline.Color);
            }
            else if (annotation is SquigglyAnnotation squigglyAnnotation)
            {
                if (squigglyAnnotation.Opacity == -1) squigglyAnnotation.SetOpacity(AnnotationSettings.Squiggly.Opacity);
                if (squigglyAnnotation.Color == Colors.Transparent) squigglyAnnotation.SetColor(AnnotationSettings.Squiggly.Color);
            }
            else if (annotation is StrikeOutAnnotation strikeOutAnnotation)
            {
                if (strikeOutAnnotation.Opacity == -1) strikeOutAnnotation.SetOpacity(AnnotationSettings.StrikeOut.Opacity);
                if (strikeOutAnnotation.Color == Colors.Transparent) strikeOutAnnotation.SetColor(AnnotationSettings.StrikeOut.Color);
            }
            else if (annotation is StickyNoteAnnotation stickyNoteAnnotation)
            {
                if (stickyNoteAnnotation.Opacity == -1) stickyNoteAnnotation.SetOpacity(AnnotationSettings.StickyNote.Opacity);
                if (stickyNoteAnnotation.Color == Colors.Transparent) stickyNoteAnnotation.SetColor(AnnotationSettings.StickyNote.Color);
                if (stickyNoteAnnotation.DateTime == string.Empty)
                {
                    var culture = CultureInfo.CurrentCulture;
                    var format = $"{culture.DateTimeFormat.ShortDatePattern} {culture.DateTimeFormat.ShortTimePattern}";
                    stickyNoteAnnotation.DateTime = DateTime.Now.ToString(format, culture);
                }
            }
            else if (annotation is FreeTextAnnotation freeTextAnnotation)
            {
                if (freeTextAnnotation.Opacity == -1) freeTextAnnotation.SetOpacity(AnnotationSettings.FreeText.Opacity);
                if (freeTextAnnotation.Color == Colors.Transparent) freeTextAnnotation.Color = AnnotationSettings.FreeText.Color;
                if (freeTextAnnotation.FontSize == 0) freeTextAnnotation.FontSize = AnnotationSettings.FreeText.FontSize;
                if (freeTextAnnotation.FillColor == Colors.Transparent) freeTextAnnotation.SetFillColor(AnnotationSettings.FreeText.FillColor);
                if (freeTextAnnotation.BorderColor == Colors.Transparent) freeTextAnnotation.BorderColor = AnnotationSettings.FreeText.BorderColor;
                if (freeTextAnnotation.BorderWidth == -1) freeTextAnnotation.BorderWidth = AnnotationSettings.FreeText.BorderWidth;
            }
        }

        /// <summary>
        /// Removes the specified annotation from the <see cref="SfPdfViewer"/>.
        /// </summary>
        /// <param name="annotation">The <see cref="Annotation"/> object to be removed.</param>
        public void RemoveAnnotation(Annotation annotation)
        {
            if (annotation is not null && AnnotationSettings.CanEdit(annotation))
            {
                RemoveAnnotationWithoutNotification(annotation);
                OnAnnotationRemoved(annotation);
                if (RemoveAllAnnotationsCommand is Command command)
                    command.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Remove the specified erased annotation from the view and raise events.
        /// </summary>
        /// <param name="annotation">The annotation instance to be removed.</param>
        void RemoveErasedInkAnnotation(Annotation annotation)
        {
            RemoveAnnotationWithoutNotification(annotation);
            AnnotationRemoved?.Invoke(this, new AnnotationEventArgs(annotation));
        }

        void RemoveAnnotationWithoutNotification(Annotation annotation)
        {
            if (annotation.IsSelected)
                DeselectAnnotation(annotation);

            if (PageLayoutMode == PageLayoutMode.Continuous)
                DocumentView?.RemoveAnnotation(annotation);
            else
                SinglePageViewContainer?.RemoveAnnotation(annotation);
        }

        void AddAnnotationWithoutNotification(Annotation annotation)
        {
            if (DocumentView is null)
                BackupAnnotation(annotation);

            if (PageLayoutMode == PageLayoutMode.Continuous)
                DocumentView?.AddAnnotation(annotation);
            else
                SinglePageViewContainer?.AddAnnotation(annotation);
        }

        /// <summary>
        /// Removes all annotations from the PDF document.
        /// </summary>
        public void RemoveAllAnnotations()
        {
            if (!AnnotationSettings.IsLocked)
            {
                var removedAnnotations = Annotations.Where(annotation => AnnotationSettings.CanEdit(annotation) && (annotation is not StampAnnotation stamp || !(stamp.IsSigned))).ToList();
                if (removedAnnotations.Count > 0)
                {
                    foreach (var annotation in removedAnnotations)
                    {
                        RemoveAnnotationWithoutNotification(annotation);
                        AnnotationRemoved?.Invoke(this, new AnnotationEventArgs(annotation));
                    }
                    CheckChangeTrackerReady();
                    var command = new AnnotationAddRemoveCommand(removedAnnotations, AddAnnotations, RemoveAnnotations);
                    changeTracker?.RegisterChange(command);
                }
            }
        }

        void AddAnnotations(List<Annotation> annotations)
        {
            foreach (var annotation in annotations)
            {
                AddAnnotationWithoutNotification(annotation);
            }
            CheckChangeTrackerReady();
            var command = new AnnotationAddRemoveCommand(annotations, RemoveAnnotations, AddAnnotations);
            changeTracker?.RegisterChange(command);
        }

        void RemoveAnnotations(List<Annotation> annotations) 
        {
            if (!AnnotationSettings.IsLocked)
            {
                foreach (var annotation in annotations)
                {
                    RemoveAnnotation(annotation);
                }
                CheckChangeTrackerReady();
                var command = new AnnotationAddRemoveCommand(annotations, AddAnnotations, RemoveAnnotations);
                changeTracker?.RegisterChange(command);
            }
        }

        /// <summary>
        /// Gets the currently selected annotation in the PDF viewer.
        /// </summary>
        /// <value>
        /// The currently selected <see cref="Annotation"/> object, or <see langword="null"/> if no annotation is selected.
        /// </value>
        internal Annotation SelectedAnnotation { get; private set; }

        /// <summary>
        /// Selects the specified annotation in the PDF viewer.
        /// </summary>
        /// <param name="annotation">The annotation to be selected. Cannot be null.</param>
        /// <remarks>
        /// If another annotation is already selected, it will be deselected before selecting the new annotation.
        /// The viewer will automatically scroll to make the selected annotation visible.
        /// </remarks>
        public void SelectAnnotation(Annotation annotation)
        {
            if (annotation != SelectedAnnotation)
            {
                if(SelectedAnnotation != null)
                {
                    if (PageLayoutMode == PageLayoutMode.Continuous)
                        DocumentView?.DeselectAnnotation(SelectedAnnotation);
                    else
                        SinglePageViewContainer?.DeselectAnnotation(SelectedAnnotation);
                }

                GoToPage(annotation.PageNumber);
                var margin = annotation.BoundingBox.Y * AnnotationConstants.PageSizeMultiplier - AnnotationConstants.SelectionBorderMargin;
                if (HorizontalOffset is not null && VerticalOffset is not null)
                    ScrollToOffset(HorizontalOffset.Value, VerticalOffset.Value + margin);
                if (PageLayoutMode == PageLayoutMode.Continuous)
                    DocumentView?.SelectAnnotation(annotation);
                else
                    SinglePageViewContainer?.SelectAnnotation(annotation);

                SelectedAnnotation = annotation;
            }
        }

        internal void OpenOrCloseAnnotationEditToolbar(Annotation annotation, bool isEditToolbarVisible)
        {
            if (annotation is SquareAnnotation)
            {
                RenderToolbarView(RectangleEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.Color = (annotation as SquareAnnotation).Color;
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as SquareAnnotation).FillColor;
            }
            else if (annotation is CircleAnnotation)
            {
                RenderToolbarView(CircleEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.Color = (annotation as CircleAnnotation).Color;
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as CircleAnnotation).FillColor;
            }
            else if (annotation is LineAnnotation)
            {
                if ((annotation as LineAnnotation).LineEndingStyle == LineEndingStyle.None)
                    RenderToolbarView(LineEditToolbarViewMobile, isEditToolbarVisible);
                else if ((annotation as LineAnnotation).LineEndingStyle == LineEndingStyle.Open)
                    RenderToolbarView(ArrowEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.Color = (annotation as LineAnnotation).Color;
            }
            else if (annotation is PolygonAnnotation)
            {
                RenderToolbarView(PolygonEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.Color = (annotation as PolygonAnnotation).Color;
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as PolygonAnnotation).FillColor;
            }
            else if (annotation is PolylineAnnotation)
            {
                RenderToolbarView(PolylineEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.Color = (annotation as PolylineAnnotation).Color;
            }
            else if (annotation is FreeTextAnnotation)
            {
                RenderToolbarView(FreeTextEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.Color = (annotation as FreeTextAnnotation).BorderColor;
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as FreeTextAnnotation).FillColor;
            }
            else if (annotation is InkAnnotation && !(annotation as InkAnnotation).IsSignature)
            {
                RenderToolbarView(InkEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.Color = (annotation as InkAnnotation).Color;
            }
            else if (annotation is InkAnnotation && (annotation as InkAnnotation).IsSignature)
            {
                RenderToolbarView(InkEditToolbarViewMobile, isEditToolbarVisible);
            }
            else if (annotation is HighlightAnnotation)
            {
                RenderToolbarView(HighlightEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as HighlightAnnotation).Color;
            }
            else if (annotation is UnderlineAnnotation)
            {
                RenderToolbarView(UnderlineEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as UnderlineAnnotation).Color;
            }
            else if (annotation is StrikeOutAnnotation)
            {
                RenderToolbarView(StrikeOutEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as StrikeOutAnnotation).Color;
            }
            else if (annotation is SquigglyAnnotation)
            {
                RenderToolbarView(SquigglyEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as SquigglyAnnotation).Color;
            }
            else if (annotation is StickyNoteAnnotation)
            {
                RenderToolbarView(StickyNoteEditToolbarViewMobile, isEditToolbarVisible);
                SecondaryAnnotationToolbarViewModel.FillColor = (annotation as StickyNoteAnnotation).Color;
            }
            else if (annotation is StampAnnotation && !(annotation as StampAnnotation).IsSignature)
            {
                RenderToolbarView(StampEditToolbarViewMobile, isEditToolbarVisible);
            }
            else if (annotation is StampAnnotation && (annotation as StampAnnotation).IsSignature)
            {
                RenderToolbarView(StampEditToolbarViewMobile, isEditToolbarVisible);
            }
            else if (annotation == null)
            {
                if (previousToolbar != null && this.AnnotationMode == AnnotationMode.None)
                {
                    previousToolbar.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Deselects the specified annotation in the PDF viewer.
        /// </summary>
        public void DeselectAnnotation(Annotation annotation)
        {
            if (PageLayoutMode == PageLayoutMode.Continuous)
                DocumentView?.DeselectAnnotation(annotation);
            else
                SinglePageViewContainer?.DeselectAnnotation(annotation);
            OpenOrCloseAnnotationEditToolbar(annotation, false);

            if (annotation == SelectedAnnotation)
                SelectedAnnotation = null;

        }
        #endregion
    }
}
