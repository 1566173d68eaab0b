/*
 * Turns the PDF annotations and form fields of a loaded document into viewer objects, and writes
 * the viewer's edits back into the PDF. LoadAnnotations parses annotations one page at a time. The
 * parsing and parsed page-number lists, locked on pageWiseAnnotations, guard that work, and
 * RenderAnnotations either parses a page itself or waits for another thread to finish it.
 * PdfAnnotationMap links each viewer annotation to its PDF annotation, so saving updates existing
 * objects and deletions find their targets. Flattening and printing write into a reloaded copy
 * held in pdfLoadedDocument. Events from annotations, fields and widgets are re-raised from this
 * object.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Globalization;
using Syncfusion.Pdf.Interactive;
using System.Linq;
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf.Primitives;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Pdf.Security;
using Microsoft.Maui.Controls;
using System.Collections.Generic;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Annotations;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// A class that manages the loading, parsing of PDF annotations and form fields.
    /// </summary>
    class AnnotationsLoader : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Holds the document manager.
        /// </summary>
        PdfDocumentManager? documentManager;

        /// <summary>
        /// Holds the annotation mode.
        /// </summary>
        AnnotationMode annotationMode;

        /// <summary>
        /// Holds the page layout mode.
        /// </summary>
        PageLayoutMode pageLayoutMode;

        /// <summary>
        /// Flag indicates whether any annotation or form field has to be flattened on save.
        /// </summary>
        bool isFlattenRequiredOnSave = false;
        /// <summary>
        /// Held for the whole body of LoadAnnotations and for each insertion into PdfAnnotationMap
        /// through MapAnnotationToPdfAnnotation, so pages parsed on different threads run one at a
        /// time and never add to the dictionary together. LoadAnnotations reaches
        /// MapAnnotationToPdfAnnotation through CreateExistingAnnotation while already holding this
        /// lock; C# locks are re-entrant for the same thread, so that nested acquire does not
        /// block.
        /// </summary>
        readonly object annotationParsingLock = new object();

        /// <summary>
        /// Holds all removed <see cref="PdfAnnotation"/>s.
        /// </summary>
        List<PdfAnnotation> removedPdfAnnotations;

        /// <summary>
        /// Holds all unsupported <see cref="PdfAnnotation"/>s.
        /// </summary>
        List<PdfAnnotation> unsupportedPdfAnnotations;

        /// <summary>
        /// Holds PDF loaded document while saving document for form or annotations. 
        /// </summary>
        PdfLoadedDocument? pdfLoadedDocument;

        /// <summary>
        /// Indicates whether the document is being saved for printing.
        /// </summary>
        private bool isPrinting = false;
        bool enableDocumentLinkNavigation;
        bool enableHyperlinkNavigation;
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationsLoader"/> class.
        /// </summary>
        internal AnnotationsLoader() 
        {
            // Both lists are filled during parsing and editing and emptied by Unload; Dispose sets
            // them to null, which is why the code below checks them for null before use.
            removedPdfAnnotations = new List<PdfAnnotation>();
            unsupportedPdfAnnotations = new List<PdfAnnotation>();
        }

        #endregion

        #region Internal Properties

        internal bool EnableDocumentLinkNavigation 
        { 
            set => enableDocumentLinkNavigation = value;
        }

        internal bool EnableHyperlinkNavigation 
        { 
            set => enableHyperlinkNavigation = value;
        }
        /// <summary>
        /// Gets or sets the annotation settings.
        /// </summary>
        internal AnnotationSettings? Settings { get; set; } = null;

        internal bool IsPolylineOrPolygonStarted { get; set; } = false;

        /// <summary>
        /// Gets or sets value indicating whether the search mode is selected by user.
        /// </summary>
        internal bool IsSearchStarted { get; set; } = false;

        /// <summary>
        /// Gets or sets the previously tapped page number.
        /// </summary>
        internal int PreviouslyTappedPageNumber { get; set; } = 0;

        /// <summary>
        /// Gets or sets the value indicating whether the pages have tapped on same page.
        /// </summary>
        internal bool TappedOnSamePage { get; set; } = false;

        /// <summary>
        /// Gets the collection of <see cref="Annotation"/>s in the currently loaded PDF.
        /// </summary>
        internal ObservableCollection<Annotation> Annotations { get; private set; } = new ObservableCollection<Annotation>();

        /// <summary>
        /// Gets the collection of <see cref="FormField"/>s in the currently loaded PDF.
        /// </summary>
        internal ObservableCollection<FormField> FormFields { get; private set; } = new ObservableCollection<FormField>();

        /// <summary>
        /// Gets the collection of custom <see cref="Bookmark"/>s in the currently loaded PDF.
        /// </summary>
        internal ObservableCollection<Bookmark> CustomBookmarks { get; private set; } = new ObservableCollection<Bookmark>();
        /// <summary>
        /// List to contain collection of bookmarks in loaded document. 
        /// </summary>
        internal List<Bookmark> Bookmarks { get; private set; } = new List<Bookmark>();
        /// <summary>
        /// Gets the collection of <see cref="Widget"/>s in the currently loaded PDF.
        /// </summary>
        internal ObservableCollection<Widget> FormWidgets { get; private set; } = new ObservableCollection<Widget>();

        /// <summary>
        /// Gets or sets the collection of unconfirmed <see cref="InkAnnotation"/>s in the PDF.
        /// </summary>
        internal List<InkAnnotation> UnconfirmedInks { get; set; } = new List<InkAnnotation>();

        /// <summary>
        /// Gets or sets the collection of <see cref="Annotation"/>s in the currently loaded PDF.
        /// </summary>
        internal List<Annotation> BackupAnnotation { get; set; } = new List<Annotation>();
        /// <summary>
        /// Holds the pair of <see cref="Annotation"/> and it's corresponding instance of certain <see cref="PdfAnnotation"/>.
        /// </summary>
        private Dictionary<Annotation, PdfAnnotation> PdfAnnotationMap = new Dictionary<Annotation, PdfAnnotation>();
        /// <summary>
        /// Holds the page numbers for which pages the annotations are loaded.
        /// </summary>
        private List<int> parsedAnnotationPageNumbers = new List<int>();
        /// <summary>
        /// Holds the page numbers for which pages the annotations are loading.
        /// </summary>
        private List<int> parsingAnnotationPageNumbers = new List<int>();
        /// <summary>
        /// Holds a collection of page-wise annotations.
        /// </summary>
        private Dictionary<int, List<Annotation>> pageWiseAnnotations = new Dictionary<int, List<Annotation>>();

        #endregion

        #region Events

        /// <summary>
        /// Triggered when a link gets tapped.
        /// </summary>
        internal event EventHandler<LinkTappedEventArgs>? LinkTapped;

        /// <summary>
        /// Triggered when the annotation container gets tapped.
        /// </summary>
        internal event EventHandler? AnnotationContainerTapped;

        /// <summary>
        /// Triggered when a <see cref="FormField"/> gets tapped.
        /// </summary>
        internal event EventHandler<FormFieldEventArgs>? FormFieldTapped;

        /// <inheritdoc />
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Triggered when a <see cref="Syncfusion.Maui.PdfViewer.PanModeChangeRequestedEventArgs"/> is requested.
        /// </summary>
        internal event EventHandler<PanModeChangeRequestedEventArgs>? PanModeChangeRequested;

        /// <summary>
        /// Triggered when an <see cref="Annotation"/> gets selected.
        /// </summary>
        internal event EventHandler<AnnotationEventArgs>? AnnotationSelected;

        /// <summary>
        /// Triggered when an <see cref="Annotation"/> gets deselected.
        /// </summary>
        internal event EventHandler<AnnotationEventArgs>? AnnotationDeselected;

        /// <summary>
        /// Triggered when an <see cref="Annotation"/> gets added.
        /// </summary>
        internal event EventHandler<AnnotationEventArgs>? AnnotationAdded;

        /// <summary>
        /// Triggered when an <see cref="InkSessionEnded"/> gets ended.
        /// </summary>
        internal event EventHandler<InkSessionEndedEventArgs>? InkSessionEnded;

        /// <summary>
        /// Triggered when an <see cref="Annotation"/> property gets changing.
        /// </summary>
        internal event EventHandler<AnnotationPropertyChangingEventArgs>? AnnotationPropertyChanging;

        /// <summary>
        /// Triggered when an <see cref="Annotation"/> property gets changed.
        /// </summary>
        internal event EventHandler<PropertyChangedEventArgs>? AnnotationPropertyChanged;

        /// <summary>
        /// Triggered when an android keyboard is appeared.
        /// </summary>
        internal event EventHandler<AndroidKeyboardEventArgs>? TextBoxKeyBoardAppeared;

        /// <summary>
        /// Triggered when an android keyboard is disappeared.
        /// </summary>
        internal event EventHandler<AndroidKeyboardEventArgs>? TextBoxKeyBoardDisappeared;

        /// <summary>
        /// Triggered when an <see cref="FormField"/> property gets changed.
        /// </summary>
        internal event EventHandler<PropertyChangedEventArgs>? FormFieldPropertyChanged;

        /// <summary>
        /// Triggered when an <see cref="Widget"/> property gets changed.
        /// </summary>
        internal event EventHandler<PropertyChangedEventArgs>? FormWidgetPropertyChanged;

        /// <summary>
        /// Triggered when an <see cref="FormField"/> gets focused or unfocused.
        /// </summary>
        internal event EventHandler<FormFieldFocusChangedEvenArgs>? FormFieldFocusChanged;

        /// <summary>
        /// Triggered when an <see cref="InkAnnotation"/> gets erased.
        /// </summary>
        internal event EventHandler<InkErasedEventArgs>? InkErased;

        /// <summary>
        /// Triggered when an page gets tapped.
        /// </summary>
        internal event EventHandler? PageTapped;

        /// <summary>
        /// Triggered when a page is tapped to add signature.
        /// </summary>
        internal event EventHandler<AnnotationEventArgs>? PageTappedToAddSignature;

        /// <summary>
        /// Triggered when an <see cref="StickyNoteAnnotation"/> gets double tapped.
        /// </summary>
        internal event EventHandler<AnnotationEventArgs>? StickyNoteDoubleTapped;
        internal event EventHandler<AnnotationEventArgs>? StickyNoteSelected;
        internal event EventHandler<AnnotationEventArgs>? StickyNotePointerEntered;
        internal event EventHandler<AnnotationEventArgs>? StickyNotePointerExited;

        /// <summary>
        /// Triggered when an <see cref="FreeTextAnnotation"/> gets double tapped.
        /// </summary>
        internal event EventHandler<AnnotationEventArgs>? FreeTextAnnotationDoubleTapped;

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets or sets the <see cref="AnnotationMode"/> specified to the <see cref="AnnotationsLoader"/>.
        /// </summary>
        internal AnnotationMode AnnotationMode 
        {
            get
            {
                return this.annotationMode;
            }

            set
            {
                // Assigning the current mode does nothing: no ink session ends and no
                // PropertyChanged is raised.
                if (this.annotationMode != value)
                {
                    // The old mode is kept because the field is overwritten before the check.
                    // Leaving Ink mode ends the ink session, so InkSessionEnded reports
                    // UnconfirmedInks, and its handlers already read the new mode because the
                    // field was assigned first. PropertyChanged is raised last.
                    var previousMode = this.annotationMode;
                    this.annotationMode = value;
                    if (previousMode == AnnotationMode.Ink)
                        EndInkSession();
                    
                    OnPropertyChanged(nameof(AnnotationMode));
                }
            } 
        }

        /// <summary>
        /// Gets or sets the <see cref="PageLayoutMode"/> specified to the <see cref="AnnotationsLoader"/>.
        /// </summary>
        internal PageLayoutMode PageLayoutMode
        {
            get
            {
                return this.pageLayoutMode;
            }

            set
            {
                // As with AnnotationMode, only a real change is stored and announced through
                // PropertyChanged.
                if (this.pageLayoutMode != value)
                {
                    this.pageLayoutMode = value;
                    OnPropertyChanged(nameof(PageLayoutMode));
                }
            }
        }

        /// <summary>
        /// Gets if the mode is any one of the 4 text markup modes - <see cref="AnnotationMode.Highlight"/>, <see cref="AnnotationMode.StrikeOut"/>, <see cref="AnnotationMode.Underline"/>, <see cref="AnnotationMode.Squiggly"/>.
        /// </summary>
        internal bool IsTextMarkupAnnotationMode
        {
            // True for exactly the four text markup modes; any other mode gives false.
            get { return this.annotationMode == AnnotationMode.Highlight || this.annotationMode == AnnotationMode.StrikeOut || this.annotationMode == AnnotationMode.Underline || this.annotationMode == AnnotationMode.Squiggly; }
        }

        /// <summary>
        /// Gets if the mode is <see cref="AnnotationMode.Ink"/> and stylus support is enabled.
        /// </summary>
        internal bool IsInkModeWithStylus
        {
            get
            {
                // Without Settings the ink input mode can't be read, so the result is false even
                // in Ink mode.
                if(Settings != null)
                    return this.annotationMode == AnnotationMode.Ink && Settings.Ink.TouchScreenInputMode == TouchScreenInputMode.Stylus;
                return false;
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Raises <see cref="PanModeChangeRequested"/> event.
        /// </summary>
        internal void RequestPanModeChange(bool isPanModeRequested, PointerDeviceType pointerDeviceType)
        {
            // Packs both arguments into the event arguments; nothing else in this class reacts to
            // the request.
            PanModeChangeRequested?.Invoke(this, new PanModeChangeRequestedEventArgs(isPanModeRequested, pointerDeviceType));
        }

        /// <summary>
        /// Raises <see cref="AnnotationSelected"/> event.
        /// </summary>
        internal void OnAnnotationSelected(AnnotationEventArgs e)
        {
            AnnotationSelected?.Invoke(this, e);
        }

        /// <summary>
        /// Raises <see cref="AnnotationDeselected"/> event.
        /// </summary>
        internal void OnAnnotationDeselected(AnnotationEventArgs e)
        {
            AnnotationDeselected?.Invoke(this, e);
        }

        /// <summary>
        /// Raises <see cref="InkErased"/> event.
        /// </summary>
        internal void OnInkErased(InkErasedEventArgs e)
        {
            InkErased?.Invoke(this, e);
        }

        /// <summary>
        /// Raises <see cref="PageTapped"/> event.
        /// </summary>
        /// <param name="page">The tapped <see cref="PdfPageView"/>.</param>
        internal void OnPageTapped(PdfPageView page)
        {
            // Unlike the other raisers here, the tapped page view, not this loader, is passed as
            // the sender.
            PageTapped?.Invoke(page, EventArgs.Empty);
        }

        /// <summary>
        /// Creates the signature annotation of the current signature item at the tapped point and raises <see cref="PageTappedToAddSignature"/> event.
        /// </summary>
        /// <param name="pageNumber">The tapped page number.</param>
        /// <param name="tappedPoint">The tapped point on the page.</param>
        internal void OnTapToAddSignature(int pageNumber, Syncfusion.Drawing.PointF tappedPoint)
        {
            // The tapped point is multiplied by AnnotationConstants.ZoomFactor before any branch
            // runs, so each signature below is placed in that scaled space rather than in the raw
            // tap coordinates.
            tappedPoint = new Syncfusion.Drawing.PointF((float)(tappedPoint.X * AnnotationConstants.ZoomFactor), (float)(tappedPoint.Y * AnnotationConstants.ZoomFactor));
            Annotation? signature = null;
            // A drawn signature is rebuilt from the item's ink points, which
            // ConvertInkPointOriginToTappedPoint shifts and limits in size so the strokes center
            // on the tap. When the item already carries an annotation, that instance is reused and
            // moved to the new page and points. If that annotation is not an InkAnnotation,
            // signature stays null.
            if (SignatureHelper.CurrentSignatureItem is DrawSignatureItem drawSignatureItem)
            {
                var inkPoints = ConvertInkPointOriginToTappedPoint(drawSignatureItem.InkPoints, tappedPoint);
                if (SignatureHelper.CurrentSignatureItem.Annotation != null)
                {
                    if (SignatureHelper.CurrentSignatureItem.Annotation is InkAnnotation existingInk)
                    {
                        existingInk.PageNumber = pageNumber;
                        existingInk.PointsCollection = inkPoints;
                        signature = existingInk;
                    }
                }
                else
                {
                    // A new ink signature takes the item's color and the fixed signature stroke
                    // width, and IsSignature marks it as a signature.
                    InkAnnotation inkAnnotation = new InkAnnotation(inkPoints, pageNumber);
                    inkAnnotation.IsSignature = true;
                    inkAnnotation.Color = drawSignatureItem.Color;
                    inkAnnotation.BorderWidth = AnnotationConstants.SignatureInkStrokeSize;
                    signature = inkAnnotation;
                }
            }
            else if (SignatureHelper.CurrentSignatureItem is TypeSignatureItem typeSignatureItem)
            {
                // A typed signature has its Position set to the tapped point itself, not centered
                // on it. A StampAnnotation already on the item is moved instead of a new one being
                // created.
                if (SignatureHelper.CurrentSignatureItem.Annotation != null)
                {
                    if (SignatureHelper.CurrentSignatureItem.Annotation is StampAnnotation existingStamp)
                    {
                        existingStamp.PageNumber = pageNumber;
                        existingStamp.Position = new Microsoft.Maui.Graphics.Point(tappedPoint.X, tappedPoint.Y);
                        signature = existingStamp;
                    }
                }
                else
                {
                    StampAnnotation stampAnnotation = new StampAnnotation(pageNumber, new Microsoft.Maui.Graphics.Point(tappedPoint.X, tappedPoint.Y), typeSignatureItem.Text, typeSignatureItem.FontFamily, typeSignatureItem.TextColor);
                    signature = stampAnnotation;
                }
            }
            else if (SignatureHelper.CurrentSignatureItem is ImageSignatureItem imageSignatureItem)
            {
                // An image signature needs a stream; without one nothing is built. The image is
                // centered on the tap: tapping (300, 400) with a 100 by 50 image gives the
                // rectangle (250, 375, 100, 50).
                if (imageSignatureItem.ImageStream != null)
                {
                    double x = tappedPoint.X - imageSignatureItem.ImageSize.Width / 2f;
                    double y = tappedPoint.Y - imageSignatureItem.ImageSize.Height / 2f;
                    if (SignatureHelper.CurrentSignatureItem.Annotation != null)
                    {
                        if (SignatureHelper.CurrentSignatureItem.Annotation is StampAnnotation existingStamp)
                        {
                            existingStamp.PageNumber = pageNumber;
                            existingStamp.SetBounds((RectF)new Rect(x, y, imageSignatureItem.ImageSize.Width, imageSignatureItem.ImageSize.Height));
                            signature = existingStamp;
                        }
                    }
                    else
                    {
                        StampAnnotation stampAnnotation = new StampAnnotation(imageSignatureItem.ImageStream, pageNumber, (RectF)new Rect(x, y, imageSignatureItem.ImageSize.Width, imageSignatureItem.ImageSize.Height));
                        stampAnnotation.IsSignature = true;
                        signature = stampAnnotation;
                    }
                }
            }

            // The current item and its annotation are cleared so the next tap does not place or
            // move the same signature again. The event is then raised whichever branch ran,
            // carrying a null annotation when none was built.
            if (SignatureHelper.CurrentSignatureItem != null)
            {
                SignatureHelper.CurrentSignatureItem.Annotation = null;
            }
            SignatureHelper.CurrentSignatureItem = null;
            PageTappedToAddSignature?.Invoke(this, new AnnotationEventArgs(signature!));
        }

        /// <summary>
        /// Adds the newly created <see cref="Annotation"/> and raises <see cref="AnnotationAdded"/> event.
        /// </summary>
        /// <param name="annotation">The added annotation.</param>
        internal void OnAnnotationAdded(Annotation annotation)
        {
            // The loader subscribes before the annotation is added, so its property events are
            // forwarded through AnnotationPropertyChanging and AnnotationPropertyChanged from the
            // start.
            annotation.PropertyChanging += Annotation_PropertyChanging;
            annotation.PropertyChanged += Annotation_PropertyChanged;
            // With AggregateInkStrokes on, each new ink stroke is also held in UnconfirmedInks
            // until EndInkSession reports the collected strokes.
            if (annotation is InkAnnotation inkAnnotation && Settings != null && Settings.Ink.AggregateInkStrokes)
            {
                UnconfirmedInks?.Add(inkAnnotation);
            }
            // The annotation is in Annotations before AnnotationAdded fires, so handlers that look
            // it up there find it.
            Annotations?.Add(annotation);
            AnnotationEventArgs e = new AnnotationEventArgs(annotation);
            AnnotationAdded?.Invoke(this, e);
        }

        /// <summary>
        /// Ends the <see cref="InkAnnotation"/> collection in the currently loaded PDF.
        /// </summary>
        internal void EndInkSession(int selectedIndex = -1)
        {
            // The same UnconfirmedInks list object is handed to the event arguments, not a copy,
            // and it is not emptied here. selectedIndex defaults to -1.
            if (UnconfirmedInks != null)
            {
                InkSessionEndedEventArgs e = new InkSessionEndedEventArgs(UnconfirmedInks, selectedIndex);
                this.InkSessionEnded?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Save the form fields.
        /// </summary>
        internal void Save(Stream stream, CancellationToken token = default)
        {
            // CancelAnnotationsLoadingTask is called before the collections are read. SaveForm
            // then pushes field values into the PDF fields before any copy is taken, so a copy
            // already holds them.
            this.documentManager?.CancelAnnotationsLoadingTask();
            SaveForm();
            // Flattening is needed when at least one annotation or form field has FlattenOnSave
            // set. The result is kept in the field because SaveAnnotations reads it to pick the
            // copy as its target.
            if (Annotations != null && FormFields != null)
                isFlattenRequiredOnSave = Annotations.Any(annotation => annotation.FlattenOnSave) || FormFields.Any(formField => formField.FlattenOnSave);

            if (isFlattenRequiredOnSave)
            {
                // The loaded document is copied to a new PdfLoadedDocument so that the relevant fields are flattened only in the saved copy.
                MemoryStream memoryStream = new MemoryStream();
                this.documentManager?.LoadedDocument?.Save(memoryStream);

                // The copy is read from the start of the stream, so the position left by Save is
                // rewound first.
                memoryStream.Position = 0;
                this.pdfLoadedDocument = new PdfLoadedDocument(memoryStream);
            }

            // Order matters: annotations are written after the copy exists, so with flattening
            // they land in the copy. Bookmarks and unsupported annotations follow, and field
            // flattening is marked last, just before the target document is saved to the caller's
            // stream.
            SaveAnnotations(token);
            SaveCustomBookmarks();
            PreserveUnsupportedAnnotations();
            if (isFlattenRequiredOnSave)
                FlattenRelevantFormFieldsOnSave();

            // With flattening the copy is saved; otherwise the document manager's own document,
            // which SaveAnnotations has just updated, is saved.
            if (isFlattenRequiredOnSave)
                this.pdfLoadedDocument?.Save(stream);
            else
            {
                if (this.documentManager != null)
                    this.documentManager.LoadedDocument?.Save(stream);
            }
            // The flag is reset for the next call, and the output stream is rewound, so it must
            // support seeking. The copy is then disposed; on the path without flattening
            // pdfLoadedDocument is null and disposal is skipped.
            this.isFlattenRequiredOnSave = false;
            stream.Position = 0;
            this.pdfLoadedDocument?.Dispose();
            this.pdfLoadedDocument = null;
        }

        /// <summary>
        /// Matches each viewer field to the copy by position: the index of its PdfLoadedField in
        /// the original form's field list picks the field in the copy, which was saved from and
        /// reloaded out of that original. Only fields with FlattenOnSave are marked. Nothing
        /// happens unless the document manager's document and the copy both exist.
        /// </summary>
        internal void FlattenRelevantFormFieldsOnSave()
        {
            if (FormFields != null)
            {
                foreach (var field in FormFields)
                {
                    PdfLoadedField loadedField = field.LoadedField;
                    if (this.documentManager != null && this.documentManager.LoadedDocument != null && this.pdfLoadedDocument != null)
                    {
                        int fieldIndex = this.documentManager.LoadedDocument.Form.Fields.IndexOf(loadedField);
                        if (field.FlattenOnSave)
                            this.pdfLoadedDocument.Form.Fields[fieldIndex].Flatten = true;
                    }
                }
            }
        }

        private void SaveCustomBookmarks()
        {
            // Each bookmark becomes its name, a slash and its page number, followed by a comma:
            // bookmarks "Intro" on page 1 and "End" on page 5 give "Intro/1,End/5,".
            // GetLoadedCustomBookmarks splits this string back. With no custom bookmarks nothing
            // is written, so any entry already in the catalog is left as it was.
            string customBookmarkString = string.Empty;
            if (CustomBookmarks != null && CustomBookmarks.Count > 0)
            {
                for (int i = 0; i < CustomBookmarks.Count; i++)
                {
                    string separator = "/";
                    string cBookmark = string.Join(separator, CustomBookmarks[i].Name, CustomBookmarks[i].PageNumber);
                    customBookmarkString = customBookmarkString + cBookmark + ",";

                }

                // The string is stored under a CustomBookmarks key in the catalog's Names
                // dictionary, wrapped as an indirect string object.
                var pdfCatalogNames =this.documentManager?.LoadedDocument?.Catalog;
                if (pdfCatalogNames != null)
                {
                    PdfCatalogNames? settings = pdfCatalogNames.Names;
                    // CreateNamesIfNone builds the Names entry when it is missing, and Names is
                    // read again afterwards because the earlier read returned null.
                    if (settings == null)
                    {
                        pdfCatalogNames.CreateNamesIfNone();
                    }
                    settings = pdfCatalogNames.Names;
                    settings.m_dictionary["CustomBookmarks"] = new PdfReferenceHolder(new PdfString(customBookmarkString));
                }
            }
        }

        /// <summary>
        /// Save the document for printing.
        /// </summary>
        internal void SaveDocumentForPrinting(Stream stream, CancellationToken token = default)
        {
            // Printing works on a copy, so the viewer's document is never flattened by it.
            // SaveForm runs first so the copy carries the current field values. Nothing is written
            // to the stream when no document is loaded.
            if (this.documentManager?.LoadedDocument != null)
            {
                SaveForm();
                MemoryStream memoryStream = new MemoryStream();
                this.documentManager.LoadedDocument.Save(memoryStream);

                memoryStream.Position = 0;
                
                // A protected document needs the stored password to open its copy. The copy's
                // permissions are then reset to Default and both of its passwords are cleared
                // before it is saved.
                if (this.documentManager.Password == null)
                {
                    this.pdfLoadedDocument = new PdfLoadedDocument(memoryStream);
                }
                else
                {
                    this.pdfLoadedDocument = new PdfLoadedDocument(memoryStream, this.documentManager.Password);
                    this.pdfLoadedDocument.Security.Permissions = PdfPermissionsFlags.Default;
                    this.pdfLoadedDocument.Security.UserPassword = string.Empty;
                    this.pdfLoadedDocument.Security.OwnerPassword = string.Empty;
                }
                // isPrinting routes SaveAnnotations to the copy and is passed on to SaveToPage. It
                // is reset before the copy is saved, so later saves write to the original again.
                isPrinting=true;

                SaveAnnotations(token);
                PreserveUnsupportedAnnotations();
                // All form fields of the copy are flattened, not just those marked FlattenOnSave.
                if (pdfLoadedDocument.Form != null)
                {
                    this.pdfLoadedDocument.Form.FlattenFields();
                }
               
                isPrinting = false;
                this.pdfLoadedDocument.Save(stream);
                stream.Position = 0;
                this.pdfLoadedDocument.Dispose();
                memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Calls Save on each viewer field so its value reaches the PDF field. Save, printing and
        /// form export run this before the document is written.
        /// </summary>
        private void SaveForm()
        {
            if (this.FormFields != null)
            {
                foreach (var formfield in this.FormFields)
                    formfield.Save();
            }
        }

        /// <summary>
        /// Preserves unsupported <see cref="PdfAnnotation"/>s of <see cref="Annotation"/> loaded in the <see cref="PdfViewer"/>.
        /// </summary>
        private void PreserveUnsupportedAnnotations()
        {
            // Annotations the viewer can't model are carried into saved output. Their flags are
            // replaced by Print alone, which drops flags such as Hidden, and their appearance is
            // regenerated with SetAppearance(true).
            if (this.unsupportedPdfAnnotations != null)
            {
                foreach (var pdfAnnotation in this.unsupportedPdfAnnotations)
                {
                    pdfAnnotation.AnnotationFlags = PdfAnnotationFlags.Print;
                    pdfAnnotation.SetAppearance(true);
                    if (isPrinting && this.documentManager != null && this.documentManager.LoadedDocument != null && this.pdfLoadedDocument != null)
                    {
                        var pdfLoadedPage = pdfAnnotation.LoadedPage; //Loaded page
                        var pageIndex = this.documentManager.LoadedDocument.Pages.IndexOf(pdfLoadedPage);
                        var index = this.documentManager.LoadedDocument.Pages[pageIndex].Annotations.IndexOf(pdfAnnotation);
                        if (this.pdfLoadedDocument.Pages[pageIndex] is PdfLoadedPage)
                        {
                            var loadedPage = this.pdfLoadedDocument.Pages[pageIndex] as PdfLoadedPage; //Clone page
                            PdfAnnotation? annotation = null;
                            if (loadedPage != null)
                                annotation = loadedPage.Annotations[index];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save annotations.
        /// </summary>
        internal void SaveAnnotations(CancellationToken cancellationToken)
        {
            // Ending the ink session first lets InkSessionEnded handlers deal with pending strokes
            // before the annotations are written.
            if (this.annotationMode == AnnotationMode.Ink)
                EndInkSession();

            if (this.Annotations != null)
            {
                foreach (var annotation in this.Annotations)
                {
                    // A cancelled save returns at once, leaving later annotations unwritten and
                    // skipping the removal of deleted annotations at the end.
                    if (cancellationToken.IsCancellationRequested)
                        return;
                    // PageNumber is 1-based while Pages is 0-based, so page 3 is Pages[2]. The
                    // copy is the target during flattening or printing, otherwise the document
                    // manager's document is.
                    var pageIndex = annotation.PageNumber - 1;
                    PdfLoadedPage? loadedPage = null;
                    if (isFlattenRequiredOnSave || isPrinting)
                        loadedPage = this.pdfLoadedDocument?.Pages[pageIndex] as PdfLoadedPage;
                    else
                    {
                        if (documentManager != null)
                            loadedPage = this.documentManager.LoadedDocument?.Pages[pageIndex] as PdfLoadedPage;
                    }
                    PdfAnnotation? pdfAnnotation = null;
                    // A viewer annotation found in the map already has a PDF annotation, which
                    // SaveToPage updates; one not in the map passes null and is created on the
                    // page.
                    if (PdfAnnotationMap != null && PdfAnnotationMap.ContainsKey(annotation))
                        pdfAnnotation = PdfAnnotationMap[annotation]; 
                    // The map holds objects of the original document. For the copy, the
                    // annotation's index on the original page is found and the same index is taken
                    // on the copy's page. This works because the copy was saved from the original
                    // and reloaded, keeping each page's annotation order.
                    if ((isFlattenRequiredOnSave || isPrinting) && pdfAnnotation != null && loadedPage != null && this.documentManager != null && this.documentManager.LoadedDocument != null)
                    {
                        int index = -1;
                        var source = this.documentManager.LoadedDocument.Pages[pageIndex] as PdfLoadedPage; //Source Page
                        if (source != null)
                            index = source.Annotations.IndexOf(pdfAnnotation);
                        if (index >= 0)
                            pdfAnnotation = loadedPage.Annotations[index];
                    }

                    if (loadedPage != null)
                    {
                        PdfAnnotation? annot = annotation.SaveToPage(loadedPage, pdfAnnotation, isPrinting);
                        // A newly created PDF annotation is added to the map, so a later save
                        // updates it instead of adding a second one.
                        if (PdfAnnotationMap != null && !(PdfAnnotationMap).ContainsKey(annotation) && annot != null)
#pragma warning disable CS8602
                            (PdfAnnotationMap).Add(annotation, annot);
#pragma warning restore CS8602
                    }
                }
            }

            // Deletions are applied only after all writes.
            RemoveDeletedAnnotationsFromDocument();
        }

        /// <summary>
        /// Remove the deleted annotations from the document.
        /// </summary>
        private void RemoveDeletedAnnotationsFromDocument()
        {
            // For each removed PDF annotation, the owning viewer annotation is found by scanning
            // the map's values, and its page number selects the page in the document manager's
            // document. A removed annotation with no entry in the map is skipped.
            if (this.removedPdfAnnotations != null && this.removedPdfAnnotations.Any())
            {
                foreach (var annotationToRemove in this.removedPdfAnnotations)
                {
                    if (PdfAnnotationMap != null)
                    {
                        var annotation = PdfAnnotationMap.FirstOrDefault(x => x.Value == annotationToRemove).Key;
                        if (annotation != null)
                        {
                            var pageIndex = annotation.PageNumber - 1;
                            var loadedPage = this.documentManager?.LoadedDocument?.Pages[pageIndex] as PdfLoadedPage;
                            if (loadedPage != null)
                            {
                                // Removal by object reference is tried first. When the page's
                                // collection holds a different wrapper for the same PDF object,
                                // the one with the same Dictionary is removed instead, and the
                                // search stops at the first match.
                                if (loadedPage.Annotations.Contains(annotationToRemove))
                                    loadedPage?.Annotations?.Remove(annotationToRemove);
                                else
                                {
                                    foreach (PdfLoadedAnnotation loadedAnnotation in loadedPage.Annotations)
                                    {
                                        if (loadedAnnotation.Dictionary == annotationToRemove.Dictionary)
                                        {
                                            loadedPage.Annotations.Remove(loadedAnnotation);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The list is emptied after the pass, so each deletion is applied once.
                this.removedPdfAnnotations.Clear();
            }
        }

        /// <summary>
        /// Invokes when the removal state of annotation changes.
        /// </summary>
        /// <param name="annotation">Annotation instance.</param>
        /// <param name="isRemoved">Indicates whether the annotation is removed or not.</param>
        internal void UpdateRemovedAnnotationCollection(Annotation annotation, bool isRemoved)
        {
            // Only annotations present in the map, those read from the PDF or already saved into
            // it, are tracked; a new annotation that was never saved has nothing to remove. The
            // Contains checks keep the list free of duplicates, and calling with isRemoved false
            // takes back an earlier removal.
            if (PdfAnnotationMap != null && PdfAnnotationMap.ContainsKey(annotation))
            {
                var pdfAnnotation = PdfAnnotationMap[annotation];

                // Add the PDF annotation to the deleted collection.
                if (isRemoved)
                {
                    if (removedPdfAnnotations != null && !removedPdfAnnotations.Contains(pdfAnnotation))
                        removedPdfAnnotations?.Add(pdfAnnotation);
                }
                else
                {
                    if (removedPdfAnnotations != null && removedPdfAnnotations.Contains(pdfAnnotation))
                        removedPdfAnnotations?.Remove(pdfAnnotation);
                }
            }
        }

        /// <summary>
        /// Export annotations to the stream.
        /// </summary>
        /// <param name="stream">Stream instance.</param>
        /// <param name="dataFormat">Data format.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="annotations">Annotation instance.</param>
        internal void ExportAnnotations(Stream stream, AnnotationDataFormat dataFormat, CancellationToken cancellationToken, List<Annotation>? annotations)
        {
            // With an explicit list, the current document is copied, the copy's pages are stripped
            // of annotations, and only the given annotations are written to it, so the export
            // holds exactly that list. With null, SaveAnnotations writes all edits into the loaded
            // document, which is saved as it is. Either result is reloaded and exported in the
            // requested format.
            using (MemoryStream newMemoryStream = new MemoryStream())
            {
                this.documentManager?.CancelAnnotationsLoadingTask();
                if (annotations != null)
                {
                    // An empty list returns without writing to the output stream or rewinding it.
                    if (!annotations.Any())
                        return;

                    MemoryStream oldMemoryStream = new MemoryStream();
                    this.documentManager?.LoadedDocument?.Save(oldMemoryStream);

                    oldMemoryStream.Position = 0;
                    using (PdfLoadedDocument newDoc = new PdfLoadedDocument(oldMemoryStream))
                    {
                        foreach (PdfLoadedPage newPg in newDoc.Pages)
                        {
                            if (cancellationToken.IsCancellationRequested)
                                return;
                            newPg.Annotations.Clear();
                        }
                        foreach (var annotation in annotations)
                        {
                            if (cancellationToken.IsCancellationRequested)
                                return;
                            // PageNumber is 1-based, hence the minus one. Passing null to
                            // SaveToPage means each annotation is created fresh on the cleared
                            // page rather than updating a mapped one.
                            var loadedPage = newDoc.Pages[annotation.PageNumber - 1] as PdfLoadedPage;
                            if (loadedPage != null)
                                annotation.SaveToPage(loadedPage, null);
                        }
                        newDoc.Save(newMemoryStream);
                    }
                }
                else
                {
                    SaveAnnotations(cancellationToken);
                    this.documentManager?.LoadedDocument?.Save(newMemoryStream);
                }

                // An empty intermediate stream means nothing was saved, for example when no
                // document is loaded, so the export step is skipped; the output stream is still
                // rewound at the end.
                if (newMemoryStream.Length > 0)
                {
                    newMemoryStream.Position = 0;
                    using (PdfLoadedDocument newDoc = new PdfLoadedDocument(newMemoryStream))
                    {
                        // Cancellation here returns before exporting and without rewinding the
                        // output stream.
                        if (cancellationToken.IsCancellationRequested)
                            return;
                        newDoc.ExportAnnotations(stream, dataFormat);
                    }
                }
            }

            stream.Position = 0;
        }

        /// <summary>
        /// Export form fields to the stream.
        /// </summary>
        internal void ExportFormData(Stream stream, DataFormat dataFormat, CancellationToken cancellationToken)
        {
            // Current values are pushed with SaveForm, and the document is saved and reloaded so
            // the export reads them. Without a form the stream receives nothing but is still
            // rewound.
            using (MemoryStream newMemoryStream = new MemoryStream())
            {
                if (documentManager?.LoadedDocument?.Form != null)
                {
                    SaveForm();
                    this.documentManager?.LoadedDocument?.Save(newMemoryStream);
                }
                if (newMemoryStream.Length > 0)
                {
                    newMemoryStream.Position = 0;
                    using (PdfLoadedDocument newDoc = new PdfLoadedDocument(newMemoryStream))
                    {
                        if (cancellationToken.IsCancellationRequested)
                            return;
                        newDoc.Form.ExportData(stream, dataFormat, "");
                    }                    
                }
            }

            stream.Position = 0;
        }

        /// <summary>
        /// Import form fields from the stream.
        /// </summary>
        internal void ImportFormData(Stream stream, DataFormat dataFormat, bool ignoreIfError, CancellationToken cancellationToken)
        {
            // The input stream is rewound so the import reads it from the start. IgnoreErrors
            // follows ignoreIfError.
            stream.Position = 0;
            ImportFormSettings importFormSettings = new ImportFormSettings();
            importFormSettings.DataFormat = dataFormat;
            importFormSettings.IgnoreErrors = ignoreIfError;
            this.documentManager?.LoadedDocument?.Form.ImportData(stream, importFormSettings);

            // After the PDF form takes the imported values, each viewer field refreshes itself
            // through UpdateImportedValue.
            if (FormFields != null)
            {
                foreach (var field in FormFields)
                {
                    field.UpdateImportedValue();
                }
            }
        }

        /// <summary>
        /// Import annotations from the stream. 
        /// </summary>
        internal List<Annotation> ImportAndGetAnnotations(Stream stream, AnnotationDataFormat dataFormat, CancellationToken cancellationToken)
        {
            // Loading is awaited first so PdfAnnotationMap already holds each annotation that
            // existed before the import; otherwise those would look new to
            // IsExistentBeforeImporting and be returned as imported.
            var newAnnotations = new List<Annotation>();
            this.documentManager?.WaitForAnnotationLoading();
            this.documentManager?.LoadedDocument?.ImportAnnotations(stream, dataFormat);

            // count is a nullable int, and comparing an int with null gives false, so without a
            // loaded document the loop doesn't run and an empty list is returned.
            var count = this.documentManager?.LoadedDocument?.Pages?.Count;
            for (int i = 0; i < count; i++)
            {
                var loadedPage = this.documentManager?.LoadedDocument?.Pages?[i];

                if (loadedPage != null)
                {
                    // Page numbers passed on are 1-based. On cancellation the annotations
                    // collected so far are returned.
                    var annotations = GetImportedAnnotationsFromPage(loadedPage, i + 1, cancellationToken);
                    if (cancellationToken.IsCancellationRequested)
                        return newAnnotations;
                    if (annotations.Count > 0)
                        newAnnotations.AddRange(annotations);
                }
            }

            return newAnnotations;
        }

        /// <summary>
        /// Get imported annotations from the page.
        /// </summary>
        internal List<Annotation> GetImportedAnnotationsFromPage(PdfPageBase loadedPage, int pageNumber, CancellationToken cancellationToken)
        {
            // Link annotations and those already mapped are skipped, so only annotations brought
            // in by the import are converted. CreateExistingAnnotation maps each converted
            // annotation, hidden ones included, but hidden ones are left out of the result. The
            // results are not added to Annotations here.
            var newAnnotations = new List<Annotation>();

            var loadedAnnotations = loadedPage.Annotations;
            foreach (PdfAnnotation annotation in loadedAnnotations)
            {
                if (!IsLinkAnnotation(annotation) && !IsExistentBeforeImporting(annotation))
                {
                    var existingAnnotation = CreateExistingAnnotation(annotation, pageNumber);
                    if (cancellationToken.IsCancellationRequested)
                        return newAnnotations;
                    if (existingAnnotation != null && !existingAnnotation.Hidden)
                    {
                        newAnnotations.Add(existingAnnotation);
                    }
                }
            }

            return newAnnotations;
        }

        private bool IsExistentBeforeImporting(PdfAnnotation annotation)
        {
            // Compares the underlying Dictionary rather than the object, since the same PDF
            // annotation can be reached through a different wrapper after the import. Each call
            // scans the whole map.
            if(PdfAnnotationMap != null)
            {
                foreach (var pdfAnnotation in PdfAnnotationMap)
                {
                    if (pdfAnnotation.Value.Dictionary == annotation.Dictionary)
                        return true;
                }
            }
            return false;
        }

        private FormField? GetFormField(PdfLoadedField field, int pageIndex, CancellationToken cancellationToken)
        {
            // The loaded field's runtime type picks the viewer field type, and the first matching
            // branch wins. A field of any other type yields null, which LoadFormFields skips.
            FormField? formField = null;
            if (field as PdfLoadedTextBoxField != null)
            {
                var textBoxField = field as PdfLoadedTextBoxField;
                formField = new TextFormField(textBoxField, pageIndex, cancellationToken);
            }
            else if (field as PdfLoadedComboBoxField != null)
            {
                var comboBoxField = field as PdfLoadedComboBoxField;
                formField = new ComboBoxFormField(comboBoxField, pageIndex, cancellationToken);
            }
            else if (field as PdfLoadedRadioButtonListField != null)
            {
                var radioButtonListField = field as PdfLoadedRadioButtonListField;
                formField = new RadioButtonFormField(radioButtonListField, pageIndex, cancellationToken);
            }
            else if (field as PdfLoadedCheckBoxField != null)
            {
                var checkBoxField = field as PdfLoadedCheckBoxField;
                formField = new CheckboxFormField(checkBoxField, pageIndex, cancellationToken);
            }
            else if (field as PdfLoadedListBoxField != null)
            {
                var listBoxField = field as PdfLoadedListBoxField;
                formField = new ListBoxFormField(listBoxField, pageIndex, cancellationToken);
            }
            else if (field as PdfLoadedSignatureField != null)
            {
                var signatureField = field as PdfLoadedSignatureField;
                formField = new SignatureFormField(signatureField, pageIndex, cancellationToken);
            }
            else if (field as PdfLoadedButtonField != null)
            {

                var buttonFormField = field as PdfLoadedButtonField;
                formField = new ButtonFormField(buttonFormField, pageIndex, cancellationToken);
            }

            return formField;
        }

        /// <summary>
        /// Loads the form fields from the loaded document.
        /// </summary>
        internal void LoadFormFields(PdfLoadedDocument loadedDocument, CancellationToken cancellationToken)
        {
            if (!cancellationToken.IsCancellationRequested)
            {
                if (loadedDocument.Form != null)
                {
                    foreach (PdfLoadedField field in loadedDocument.Form.Fields)
                    {
                        if (cancellationToken.IsCancellationRequested)
                            return;

                        // pageIndex is the 0-based index of the field's page; IndexOf gives -1
                        // when the page is not in the collection.
                        var pageIndex = loadedDocument.Pages.IndexOf(field.Page);
                        var formField = GetFormField(field, pageIndex, cancellationToken);
                        if (formField != null)
                        {
                            // The loader subscribes to each field so its property and focus
                            // changes are re-raised. Widgets of text fields also forward their
                            // keyboard appear and disappear events.
                            formField.PropertyChanged += FormField_PropertyChanged;
                            formField.FormFieldFocusChanged += FormField_FormFieldFocusChanged;
                            if (formField is TextFormField)
                            {
                                foreach (var formItem in ((TextFormField)formField).Widgets)
                                {
                                    formItem.AndroidKeyboardAppeared += TextFormItem_AndroidKeyboardAppeared;
                                    formItem.AndroidKeyboardDisappeared += TextFormItem_AndroidKeyboardDisappeared;
                                }
                            }

                            // CustomData is copied only when the field's dictionary has that key.
                            if (field.Dictionary.ContainsKey("CustomData"))
                            {
                                formField.CustomData = field.GetValue("CustomData");
                            }

                            FormFields?.Add(formField);

                            // Widgets of a signed signature field are not added to FormWidgets, so
                            // RenderFormFields never places them. Widgets of all other fields are
                            // added under a lock on FormWidgets, the same lock RenderFormFields
                            // and LoadAnnotations take when reading it.
                            if (!(field is PdfLoadedSignatureField signatureField) || !signatureField.IsSigned)
                            {
                                foreach (Widget widget in formField.Widgets)
                                {
                                    widget.PropertyChanged += Widget_PropertyChanged;
                                    if (FormWidgets != null) lock (FormWidgets) FormWidgets.Add(widget);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keyboard events pass through with the original widget as sender.
        /// </summary>
        private void TextFormItem_AndroidKeyboardAppeared(object? sender, AndroidKeyboardEventArgs e)
        {
            TextBoxKeyBoardAppeared?.Invoke(sender, e);
        }

        private void TextFormItem_AndroidKeyboardDisappeared(object? sender, AndroidKeyboardEventArgs e)
        {
            TextBoxKeyBoardDisappeared?.Invoke(sender, e);
        }

        /// <summary>
        /// Sets the annotation as the signature of the signature fields on its page whose bounds contain it.
        /// </summary>
        /// <param name="annotation">The ink or stamp annotation.</param>
        private void CheckInkOverlapsSignatureField(Annotation annotation)
        {
            // The annotation's bounding box is shrunk by 5 on every side before the test, so it
            // may overhang the widget slightly: a box (100, 200, 80, 40) becomes (105, 205, 70,
            // 30). That inner rectangle must lie inside the first widget's bounds. Each signature
            // field on the same page that passes gets the annotation as its signature.
            if (FormFields != null)
            {
                var signatureFieldInPage = FormFields.Where(x => x is SignatureFormField && x.PageNumber == annotation.PageNumber);
                foreach (var formField in signatureFieldInPage)
                {
                    RectF annotationRect = annotation.BoundingBox;
                    RectF inkRect = new RectF(annotationRect.X + 5, annotationRect.Y + 5, annotationRect.Width - 10, annotationRect.Height - 10);

                    if (formField is SignatureFormField signatureField && signatureField.Widgets[0].Bounds.Contains(inkRect))
                    {
                        signatureField.SetSignature(annotation);
                    }
                }
            }
        }
        /// <summary>
        /// Loads the annotations in the page from the loaded document in the DocumentManager.
        /// </summary>
        internal void LoadAnnotations(PdfPageBase loadedPage, int pageNumber, CancellationToken cancellationToken = default)
        {
            // Return if annotation of the provided page number are already parsed.
            lock (pageWiseAnnotations)
            {
                // The check and the mark happen under one lock, so only one caller parses a page.
                // A call for a page already parsed or being parsed returns at once without
                // waiting.
                if ((this.parsedAnnotationPageNumbers != null && this.parsedAnnotationPageNumbers.Contains(pageNumber)
                    || (this.parsingAnnotationPageNumbers != null && this.parsingAnnotationPageNumbers.Contains(pageNumber))))
                    return;
                parsingAnnotationPageNumbers?.Add(pageNumber);
            }

            try
            {
            // The whole parse runs under annotationParsingLock, so pages are parsed one at a time
            // even when started from different threads.
            lock (annotationParsingLock)
            {
            List<Annotation> list = new List<Annotation>();

            if (this.FormWidgets != null)
            {
                // z-index of pdf annotation is determined by no.of form widget annotations present on the page.
                int pageAnnotationZIndex;
                // Numbering starts after the form widgets on the page: with three widgets on page
                // 2 (PageIndex 1), that page's annotations get ZOrder 3, 4, 5 and so on, in
                // document order.
                lock (this.FormWidgets) pageAnnotationZIndex = this.FormWidgets.Where(x => x.PageIndex == (pageNumber - 1)).Count();
                var loadedAnnotations = loadedPage.Annotations;
                foreach (PdfAnnotation annotation in loadedAnnotations)
                {
                    // Cancellation returns without marking the page parsed. The finally block only
                    // removes it from the parsing list, so a later call parses it again.
                    if (cancellationToken.IsCancellationRequested)
                        return;
                    if (!IsLinkAnnotation(annotation))
                    {
                        // Hidden annotations still receive a z-order, a signature check and a map
                        // entry, but stay out of Annotations and out of the page list.
                        var existingAnnotation = CreateExistingAnnotation(annotation, pageNumber);
                        if (existingAnnotation != null)
                        {
                            existingAnnotation.ZOrder = pageAnnotationZIndex++;
                            if (existingAnnotation is InkAnnotation || existingAnnotation is StampAnnotation)
                            {
                                CheckInkOverlapsSignatureField(existingAnnotation);
                            }
                            if (!existingAnnotation.Hidden)
                            {
                                Annotations?.Add(existingAnnotation);
                                list.Add(existingAnnotation);
                            }
                        }
                    }
                }

                // Check if this page has back up collection
                if(BackupAnnotation != null)
                {
                    // Annotations in BackupAnnotation for this page follow those read from the PDF
                    // and continue the same z-order count.
                    foreach(var annot in BackupAnnotation)
                    {
                        if(annot.PageNumber == pageNumber)
                        {
                            if (annot != null)
                            {
                                annot.ZOrder = pageAnnotationZIndex++;
                                if (annot is InkAnnotation || annot is StampAnnotation)
                                {
                                    CheckInkOverlapsSignatureField(annot);
                                }
                                if (!annot.Hidden)
                                {
                                    Annotations?.Add(annot);
                                    list.Add(annot);
                                }
                            }
                        }
                    }
                }
            }

            // The page list is stored only if none exists yet, then the page moves from parsing to
            // parsed. If FormWidgets is null the page is still marked parsed, with an empty list.
            lock (pageWiseAnnotations)
            {
                if(!pageWiseAnnotations.ContainsKey(pageNumber))
                {
                    pageWiseAnnotations[pageNumber] = list;
                }
                parsedAnnotationPageNumbers?.Add(pageNumber);
                parsingAnnotationPageNumbers?.Remove(pageNumber);
            }
            }
            }
            finally
            {
                // A page whose parsing was cancelled or failed is no longer being parsed, so nothing waits on it for ever.
                lock (pageWiseAnnotations) parsingAnnotationPageNumbers?.Remove(pageNumber);
            }
        }
        /// <summary>
        /// The method to get custom bookmarks.
        /// </summary>
        internal void GetLoadedCustomBookmarks()
        {
            // Reads back the string written by SaveCustomBookmarks. It is split on commas and each
            // piece on the slash, so "Intro/1,End/5," yields Intro on page 1 and End on page 5;
            // the empty piece after the trailing comma is skipped by the empty-name check. The
            // casts expect an indirect string, and int.Parse throws on a page number that is not
            // an integer.
            if (this.documentManager != null && this.documentManager.LoadedDocument != null)
            {
                var pdfCatalogNames = ((PdfLoadedDocument)this.documentManager.LoadedDocument).Catalog;
                if (pdfCatalogNames != null)
                {
                    PdfCatalogNames? settings = pdfCatalogNames.Names;
                    if (settings != null)
                    {
                        foreach (KeyValuePair<PdfName, IPdfPrimitive?> pair in settings.m_dictionary.Items)
                        {
                            if (pair.Key.Value == "CustomBookmarks")
                            {
                                PdfReferenceHolder reference = (PdfReferenceHolder)pair.Value;
                                PdfString pdfString = (PdfString)reference.Object;
                                string? customBookmarksString = pdfString.Value;
                                List<string> result = customBookmarksString.Split(',').ToList();
                                foreach (string s in result)
                                {
                                    List<string> temp = s.Split(new[] { "/" }, StringSplitOptions.None).ToList();
                                    if (temp[0] != string.Empty)
                                    {
                                        string cName = temp[0];
                                        string cPageNumber = temp[1];
                                        this.CustomBookmarks?.Add(new Bookmark(cName, int.Parse(cPageNumber)));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The method used to fill the PdfAnnotationMap.
        /// </summary>
        /// <param name="maui"><see cref="Annotation"/> instance.</param>
        /// <param name="pdf"><see cref="PdfAnnotation"/> instance.</param>
        internal void MapAnnotationToPdfAnnotation(Annotation maui, PdfAnnotation pdf)
        {
            // Takes annotationParsingLock so insertions can't overlap a page being parsed.
            // Dictionary.Add throws if the viewer annotation is already a key.
            lock (annotationParsingLock) PdfAnnotationMap?.Add(maui, pdf);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Waits until the annotations of the given page are parsed.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        private void WaitForParsingPageAnnotations(int pageNumber)
        {
            // Polls under the pageWiseAnnotations lock until the page is parsed or no longer
            // listed as parsing. The second case ends the wait when LoadAnnotations was cancelled
            // or failed, and the page then remains unparsed.
            bool isParsed = false;
            while (!isParsed)
            {
                if (this.parsedAnnotationPageNumbers != null)
                    lock (pageWiseAnnotations) isParsed = this.parsedAnnotationPageNumbers.Contains(pageNumber) || this.parsingAnnotationPageNumbers?.Contains(pageNumber) != true;
            }
        }

        /// <summary>
        /// Moves the drawn ink points so that the signature is centered at the tapped point, limiting its size.
        /// </summary>
        /// <param name="inkPoints">The drawn ink points.</param>
        /// <param name="tappedPoint">The tapped point.</param>
        private List<List<float>> ConvertInkPointOriginToTappedPoint(List<List<float>> inkPoints, Syncfusion.Drawing.PointF tappedPoint)
        {
            // Each inner list holds one stroke as x, y pairs, so even indices are x and odd
            // indices are y. An empty input returns an empty list.
            List<List<float>> convertedPoints = new List<List<float>>();
            if (inkPoints.Count > 0)
            {
                float minX = inkPoints.SelectMany(list => list.Where((x, index) => index % 2 == 0)).Min();
                float minY = inkPoints.SelectMany(list => list.Where((y, index) => index % 2 != 0)).Min();
                float maxX = inkPoints.SelectMany(list => list.Where((x, index) => index % 2 == 0)).Max();
                float maxY = inkPoints.SelectMany(list => list.Where((y, index) => index % 2 != 0)).Max();
                // Only the shorter side is limited. When it exceeds
                // MaximumFreeHandSignatureDimension it is set to that value, and the longer side
                // is scaled by the same ratio. A 400 by 100 drawing whose height exceeds the limit
                // M becomes 4M by M; a drawing whose shorter side is within the limit keeps its
                // size, with both scales at 1.
                float width = maxX - minX;
                float height = maxY - minY;
                float scaledWidth = width;
                float scaledHeight = height;
                if (scaledWidth < scaledHeight)
                {
                    if (scaledWidth > AnnotationConstants.MaximumFreeHandSignatureDimension)
                    {
                        scaledHeight = AnnotationConstants.MaximumFreeHandSignatureDimension * (scaledHeight / scaledWidth);
                        scaledWidth = AnnotationConstants.MaximumFreeHandSignatureDimension;
                    }
                }
                else
                {
                    if (scaledHeight > AnnotationConstants.MaximumFreeHandSignatureDimension)
                    {
                        scaledWidth = AnnotationConstants.MaximumFreeHandSignatureDimension * (scaledWidth / scaledHeight);
                        scaledHeight = AnnotationConstants.MaximumFreeHandSignatureDimension;
                    }
                }

                float scaleX = scaledWidth / width;
                float scaleY = scaledHeight / height;
                // Each point is taken relative to the drawing's top-left corner, scaled, then
                // placed so the box centers on the tap. With no scaling, a box from (10, 20) to
                // (110, 70) and a tap at (300, 400) sends (10, 20) to (250, 375) and (110, 70) to
                // (350, 425).
                foreach (var points in inkPoints)
                {
                    List<float> newPoints = new List<float>();
                    for (int i = 0; i < points.Count; i += 2)
                    {
                        float x = tappedPoint.X + (points[i] - minX) * scaleX;
                        float y = tappedPoint.Y + (points[i + 1] - minY) * scaleY;
                        x -= scaledWidth / 2f;
                        y -= scaledHeight / 2f;
                        newPoints.Add(x);
                        newPoints.Add(y);
                    }
                    convertedPoints.Add(newPoints);
                }
            }

            return convertedPoints;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Checks if the specified <paramref name="annotation"/> is a hyperlink or not.
        /// </summary>
        /// <param name="annotation"><see cref="PdfAnnotation"/> instance specified by the user.</param>
        private bool IsLinkAnnotation(PdfAnnotation annotation)
        {
            // Link types never become viewer annotations; GetLinkViews turns some of them into
            // LinkView controls instead.
            return annotation is PdfLoadedDocumentLinkAnnotation || annotation is PdfLoadedWebLinkAnnotation || annotation is PdfLoadedTextWebLinkAnnotation
                || annotation is PdfLoadedFileLinkAnnotation || annotation is PdfUriAnnotation || annotation is PdfLoadedUriAnnotation;

        }

        /// <summary>
        /// Create an annotation from the <see cref="PdfAnnotation"/>.
        /// </summary>
        /// <param name="annotation"><see cref="PdfAnnotation"/>.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <returns>PDF annotation.</returns>
        private Annotation? CreateExistingAnnotation(PdfAnnotation annotation, int pageNumber)
        {
            // Anything that is not a PdfLoadedAnnotation returns null at once and is not recorded
            // as unsupported.
            Annotation? existingAnnotation = null;
            var loadedAnnotation = annotation as PdfLoadedAnnotation;
            if (loadedAnnotation == null)
                return null;

#pragma warning disable CS8629 
            // Styled annotations take their bounds from ObtainBounds instead of Bounds. The result
            // is then mapped through the page's rotation, and some branches below replace it with
            // their own bounds or rotation handling.
            var annotationBounds = new RectF(loadedAnnotation.Bounds.X, loadedAnnotation.Bounds.Y, loadedAnnotation.Bounds.Width, loadedAnnotation.Bounds.Height);
            var styledAnnotation = loadedAnnotation as PdfLoadedStyledAnnotation;
            if (styledAnnotation != null)
            {
                annotationBounds = new RectF(styledAnnotation.ObtainBounds().X, styledAnnotation.ObtainBounds().Y, styledAnnotation.ObtainBounds().Width, styledAnnotation.ObtainBounds().Height);
            }
            annotationBounds = (RectF)ConversionUtil.AdjustForRotation(loadedAnnotation.Page.Size.Width, loadedAnnotation.Page.Size.Height, loadedAnnotation.Page.Rotation, annotationBounds);

            if (loadedAnnotation is PdfLoadedRectangleAnnotation || loadedAnnotation is PdfLoadedSquareAnnotation)
                existingAnnotation = new SquareAnnotation(annotationBounds, pageNumber);
            else if (loadedAnnotation is PdfLoadedCircleAnnotation || loadedAnnotation is PdfLoadedEllipseAnnotation)
            {
                existingAnnotation = new CircleAnnotation(annotationBounds, pageNumber);
            }
            else if (loadedAnnotation is PdfLoadedLineAnnotation loadedLineAnnotation)
            {
                float[] lines = new float[4];
                var loadedPage = loadedLineAnnotation.Page;
                var pageSize = loadedPage.Size;

                // Line points count y from the bottom of the page, so each y is flipped against
                // the page height before rotation: on a page 792 high, y 100 becomes 692.
                lines[0] = loadedLineAnnotation.LinePoints[0];
                lines[1] = pageSize.Height - loadedLineAnnotation.LinePoints[1];
                lines[2] = loadedLineAnnotation.LinePoints[2];
                lines[3] = pageSize.Height - loadedLineAnnotation.LinePoints[3];

                var pointOne = ConversionUtil.AdjustForRotation((double)pageSize.Width, (double)pageSize.Height, loadedPage.Rotation, (double)lines[0], (double)lines[1]);
                var pointTwo = ConversionUtil.AdjustForRotation((double)pageSize.Width, (double)pageSize.Height, loadedPage.Rotation, (double)lines[2], (double)lines[3]);
                pointOne = new Microsoft.Maui.Graphics.Point(pointOne.X, pointOne.Y);
                pointTwo = new Microsoft.Maui.Graphics.Point(pointTwo.X, pointTwo.Y);
                lines[0] = (float)pointOne.X;
                lines[1] = (float)pointOne.Y;
                lines[2] = (float)pointTwo.X;
                lines[3] = (float)pointTwo.Y;

                // Only an OpenArrow end maps to an open ending; any other end style becomes None.
                if (loadedLineAnnotation.EndLineStyle == PdfLineEndingStyle.OpenArrow)
                    existingAnnotation = new LineAnnotation(lines, pageNumber, annotationBounds, LineEndingStyle.Open);
                else
                    existingAnnotation = new LineAnnotation(lines, pageNumber, annotationBounds, LineEndingStyle.None);
            }
            else if (loadedAnnotation is PdfLoadedPolyLineAnnotation)
            {
                var polylineAnnotation = loadedAnnotation as PdfLoadedPolyLineAnnotation;
                var points = new List<PointF>();

                var pointCollection = polylineAnnotation.PolylinePoints;
                var loadPage = polylineAnnotation.Page;
                var pageSize = loadPage.Size;
                // Coordinates are read in pairs, and a trailing unpaired value is ignored. If the
                // last point repeats the one before it, that duplicate is dropped.
                for (int i = 0; i < pointCollection.Length - 1; i += 2)
                {
                    var temporaryPoint = new PointF(pointCollection[i], pageSize.Height - pointCollection[i + 1]);
                    var newPoint = (PointF)ConversionUtil.AdjustForRotation((double)pageSize.Width, (double)pageSize.Height, loadPage.Rotation, (double)temporaryPoint.X, (double)temporaryPoint.Y);
                    newPoint = (PointF)new Microsoft.Maui.Graphics.Point(newPoint.X, newPoint.Y);
                    points.Add(newPoint);
                }
                if (points.Count >= 2 && points[points.Count - 1] == points[points.Count - 2])
                    points.RemoveAt(points.Count - 1);

                existingAnnotation = new PolylineAnnotation(points, pageNumber, polylineAnnotation.Border.Width);
            }
            else if (loadedAnnotation is PdfLoadedPolygonAnnotation)
            {
                var polygonAnnotation = loadedAnnotation as PdfLoadedPolygonAnnotation;
                var points = new List<PointF>();

                var pointCollection = polygonAnnotation.PolygonPoints;
                var loadPage = polygonAnnotation.Page;
                var pageSize = loadPage.Size;
                for (int i = 0; i < pointCollection.Length - 1; i += 2)
                {
                    var temporaryPoint = new PointF(pointCollection[i], pageSize.Height - pointCollection[i + 1]);
                    var newPoint = (PointF)ConversionUtil.AdjustForRotation((double)pageSize.Width, (double)pageSize.Height, loadPage.Rotation, (double)temporaryPoint.X, (double)temporaryPoint.Y);
                    newPoint = (PointF)new Microsoft.Maui.Graphics.Point(newPoint.X, newPoint.Y);
                    // Unlike polylines, any repeated point is dropped, not only a repeated last
                    // one, so a closing point equal to the first is left out.
                    if (!points.Contains(newPoint))
                        points.Add(newPoint);
                }

                existingAnnotation = new PolygonAnnotation(points, pageNumber, polygonAnnotation.Border.BorderLineWidth);
            }
            else if (loadedAnnotation is PdfLoadedInkAnnotation)
            {
                var inkAnnotation = loadedAnnotation as PdfLoadedInkAnnotation;
                if (annotationBounds.Y < 0)
                {
                    annotationBounds.Y = 0;
                }

                // The page height is passed to the ink constructor. For a rotated page, the
                // resulting points are mapped through the rotation and stored with
                // SetRotatedPointsCollection.
                existingAnnotation = new InkAnnotation(inkAnnotation.BorderWidth, inkAnnotation.InkPointsCollection, pageNumber, inkAnnotation.Page.Size.Height);

                var inkPage = inkAnnotation.Page;
                if (inkPage.Rotation != PdfPageRotateAngle.RotateAngle0)
                {
                    var rotatedPointsCollection = new List<List<float>>();
                    if (existingAnnotation is InkAnnotation inkAnnotationPoints)
                    {
                        foreach (var pointsCollection in inkAnnotationPoints.PointsCollection)
                        {
                            var rotatedPoints = new List<float>();
                            for (var i = 0; i < pointsCollection.Count; i += 2)
                            {
                                var point = ConversionUtil.AdjustForRotation(inkPage.Size.Width, (double)inkPage.Size.Height, inkPage.Rotation, (double)pointsCollection[i], (double)pointsCollection[i + 1]);
                                point = new Microsoft.Maui.Graphics.Point(point.X, point.Y);
                                rotatedPoints.Add((float)point.X);
                                rotatedPoints.Add((float)point.Y);
                            }
                            rotatedPointsCollection.Add(rotatedPoints);
                        }
                        inkAnnotationPoints.SetRotatedPointsCollection(rotatedPointsCollection);
                    }
                }
            }
            else if (loadedAnnotation is PdfLoadedRubberStampAnnotation)
            {
                var stampAnnotation = loadedAnnotation as PdfLoadedRubberStampAnnotation;
                System.IO.Stream[]? images = null;

                // This stamp might be a default custom stamp or imported. Getting the image in this method will only exactly work for imported stamps.
                images = PdfLoadedRubberStampAnnotationExtension.GetImages(stampAnnotation);
                // The first image taken from the stamp is used when present. Otherwise a stamp is
                // kept only when its Name entry is one of the names accepted by IsValidIconName. A
                // stamp that matches neither returns null and is not added to
                // unsupportedPdfAnnotations.
                if (images != null && images.Length > 0)
                {
                    if (images[0] != null)
                    {
                        existingAnnotation = new StampAnnotation(images[0], pageNumber, annotationBounds);
                    }
                }
                else
                {
                    // Stamp is custom stamp
                    if (stampAnnotation.Dictionary.ContainsKey("Name"))
                    {
                        var iconName = stampAnnotation.Dictionary.Items[new PdfName("Name")].ToString();
                        if (iconName != null && IsValidIconName(iconName))
                        {
                            existingAnnotation = new StampAnnotation(annotationBounds, pageNumber, stampAnnotation);
                        }
                    }
                }
            }
            else if (loadedAnnotation is PdfLoadedTextMarkupAnnotation)
            {
                var textMarkupAnnotation = loadedAnnotation as PdfLoadedTextMarkupAnnotation;
                var parentBound = RectF.Zero;
                if (textMarkupAnnotation is PdfLoadedStyledAnnotation)
                {
                    var test = textMarkupAnnotation as PdfLoadedStyledAnnotation;
                    if(test != null)
                    {
                        parentBound = ConversionUtil.ConvertRectangleFToRectF(test.ObtainBounds());
                        parentBound = (RectF)ConversionUtil.AdjustForRotation(test.Page.Size.Width, test.Page.Size.Height, test.Page.Rotation, parentBound);
                    }
                }
                // Each markup rectangle is mapped through the page rotation, and the bounding box
                // of all rectangles replaces annotationBounds. The page rotation is also stored on
                // the annotation. A markup type outside the four cases leaves the result null.
                var textMarkupType = textMarkupAnnotation.TextMarkupAnnotationType;
                var textMarkupRects = textMarkupAnnotation.BoundsCollection;
                List<RectF> rects = new List<RectF>();

                var loadedPage = textMarkupAnnotation.Page;
                var pageSize = loadedPage.Size;

                foreach (var r in textMarkupRects)
                {
                    var tempRect = ConversionUtil.ConvertRectangleFToRectF(r);
                    tempRect = (RectF)ConversionUtil.AdjustForRotation((double)pageSize.Width, (double)pageSize.Height, loadedPage.Rotation, tempRect);
                    var rotatedPoint = new Microsoft.Maui.Graphics.Point(tempRect.X, tempRect.Y);
                    var flippedRectangle = new RectF((float)rotatedPoint.X, (float)rotatedPoint.Y, tempRect.Width, tempRect.Height);
                    rects.Add(flippedRectangle);
                }

                List<RectF> textMarkupAnnotationRectangles = new List<RectF>();

                for(int i=0;i<rects.Count;i++)
                {
                    RectF temp = new RectF((float)rects[i].X, (float)rects[i].Y, rects[i].Width, (float)rects[i].Height);
                    textMarkupAnnotationRectangles.Add(temp);
                }

                var boundingBox=ConversionUtil.GetBoundingBox(textMarkupAnnotationRectangles);
                annotationBounds = boundingBox;
                switch (textMarkupType)
                {
                    // Highlight annotation.
                    case PdfTextMarkupAnnotationType.Highlight:
                        existingAnnotation = new HighlightAnnotation(pageNumber, textMarkupAnnotationRectangles, annotationBounds) { Rotation = loadedPage.Rotation };
                        break;
                    // Underline annotation.
                    case PdfTextMarkupAnnotationType.Underline:
                        existingAnnotation = new UnderlineAnnotation(pageNumber, textMarkupAnnotationRectangles, annotationBounds) { Rotation = loadedPage.Rotation };
                        break;
                    // Squiggly annotation.
                    case PdfTextMarkupAnnotationType.Squiggly:
                        existingAnnotation = new SquigglyAnnotation(pageNumber, textMarkupAnnotationRectangles, annotationBounds) { Rotation = loadedPage.Rotation };
                        break;
                    // StrikeOut annotation.
                    case PdfTextMarkupAnnotationType.StrikeOut:
                        existingAnnotation = new StrikeOutAnnotation(pageNumber, textMarkupAnnotationRectangles, annotationBounds) { Rotation = loadedPage.Rotation };
                        break;
                }
            }
            else if (loadedAnnotation is PdfLoadedPopupAnnotation)
            {
                var popupAnnotation = loadedAnnotation as PdfLoadedPopupAnnotation;

                var annotation1 = annotation as PdfLoadedStyledAnnotation;
                if(annotation1 != null)
                {
                    var bounds = annotation1.ObtainBounds();
                    annotationBounds = new RectF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }

                var loadedPage = popupAnnotation.Page;
                // Sticky notes move only their corner with the rotation and keep their size. The
                // modified date uses the current culture's short date and short time patterns, for
                // example "M/d/yyyy h:mm tt" under en-US.
                annotationBounds = (RectF)AdjustForStickyRotation(loadedPage.Size.Width, loadedPage.Size.Height, loadedPage.Rotation, annotationBounds);
                existingAnnotation = new StickyNoteAnnotation(pageNumber, annotationBounds, popupAnnotation.Text, (StickyNoteIcon)popupAnnotation.Icon);
                var culture = CultureInfo.CurrentCulture;
                string dateTimeFormats = culture.DateTimeFormat.ShortDatePattern + " " + culture.DateTimeFormat.ShortTimePattern;
                existingAnnotation.DateTime = popupAnnotation.ModifiedDate.ToString(dateTimeFormats, culture);
                existingAnnotation.Author = popupAnnotation.Author;
            }
            else if (loadedAnnotation is PdfLoadedFreeTextAnnotation)
            {
                var freeTextAnnotation = loadedAnnotation as PdfLoadedFreeTextAnnotation;

                var test = annotation as PdfLoadedStyledAnnotation;
                if (test != null)
                {
                    var bounds = test.ObtainBounds();
                    annotationBounds = new RectF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
                // Free text bounds go through AdjustForFreeTextRotation, which swaps width and
                // height for quarter turns.
                annotationBounds = (RectF)AdjustForFreeTextRotation(freeTextAnnotation.Page.Size.Width, freeTextAnnotation.Page.Size.Height, freeTextAnnotation.Page.Rotation, annotationBounds);
                existingAnnotation = new FreeTextAnnotation(freeTextAnnotation.Text, pageNumber, annotationBounds);
            }
            else
            {
                // Any other annotation type is kept in unsupportedPdfAnnotations so
                // PreserveUnsupportedAnnotations can carry it into saved output.
                unsupportedPdfAnnotations?.Add(annotation);
            }
#pragma warning restore CS8629 

            if (existingAnnotation != null)
            {
                // Shared setup for each converted annotation: property events are forwarded,
                // CustomData takes the first stored value, and name, border, colors and opacity
                // are copied through setters.
                existingAnnotation.PropertyChanging += Annotation_PropertyChanging;
                existingAnnotation.PropertyChanged += Annotation_PropertyChanged;
                if (loadedAnnotation.Dictionary.ContainsKey("CustomData"))
                {
                    existingAnnotation.CustomData = loadedAnnotation.GetValues("CustomData").FirstOrDefault();
                }

                existingAnnotation.SetName(loadedAnnotation.Name);

                if (existingAnnotation is InkAnnotation ink)
                    ink.SetThickness(loadedAnnotation.Border.Width);
                else if (existingAnnotation is ShapeAnnotation shape)
                {
                    shape.SetThickness(loadedAnnotation.Border.Width);
                    SetBorderStyle(shape, loadedAnnotation);
                }

                existingAnnotation.SetColor(new Microsoft.Maui.Graphics.Color(loadedAnnotation.Color.R, loadedAnnotation.Color.G, loadedAnnotation.Color.B, loadedAnnotation.Color.A));
                existingAnnotation.SetFillColor(new Microsoft.Maui.Graphics.Color(loadedAnnotation.InnerColor.R, loadedAnnotation.InnerColor.G, loadedAnnotation.InnerColor.B, loadedAnnotation.InnerColor.A));
                existingAnnotation.SetOpacity(loadedAnnotation.Opacity);
                // Flag tests use equality, not bit tests: Locked together with Print locks the
                // annotation, but Locked, Print and NoZoom together do not.
                if (loadedAnnotation.AnnotationFlags == (PdfAnnotationFlags.Locked | PdfAnnotationFlags.Print))
                    existingAnnotation.SetIsLocked(true);
                // Free text maps colors differently: the text markup color becomes the annotation
                // color and the PDF color becomes the fill, overriding the two calls above. The
                // page rotation applies only when the annotation itself has no rotation; otherwise
                // FreeTextRotation is zero.
                if (existingAnnotation is FreeTextAnnotation freeTextAnnotation && loadedAnnotation is PdfLoadedFreeTextAnnotation)
                {
                    var sourceAnnotation = loadedAnnotation as PdfLoadedFreeTextAnnotation;
                    if (sourceAnnotation != null)
                    {
                        if (sourceAnnotation.Rotate == PdfAnnotationRotateAngle.RotateAngle0)
                            freeTextAnnotation.SetFreeTextRotation(loadedAnnotation.Page.Rotation);
                        else
                            freeTextAnnotation.FreeTextRotation = 0;
                        freeTextAnnotation.IsNewlyAdded = false;
                        freeTextAnnotation.SetBorderThickness(loadedAnnotation.Border.Width);
                        existingAnnotation.SetColor(new Microsoft.Maui.Graphics.Color(sourceAnnotation.TextMarkupColor.R, sourceAnnotation.TextMarkupColor.G, sourceAnnotation.TextMarkupColor.B, sourceAnnotation.TextMarkupColor.A));
                        existingAnnotation.SetFillColor(new Microsoft.Maui.Graphics.Color(loadedAnnotation.Color.R, loadedAnnotation.Color.G, loadedAnnotation.Color.B, loadedAnnotation.Color.A));
                        freeTextAnnotation.SetTextSize((float)sourceAnnotation.Font.Size);
                        freeTextAnnotation.SetBorderColor(new Microsoft.Maui.Graphics.Color(sourceAnnotation.BorderColor.R, sourceAnnotation.BorderColor.G, sourceAnnotation.BorderColor.B, sourceAnnotation.BorderColor.A));
                    }
                }
                // Sticky notes have their own exact flag combinations for locked and hidden,
                // tested by equality like the general checks.
                if (existingAnnotation is StickyNoteAnnotation && loadedAnnotation.AnnotationFlags == (PdfAnnotationFlags.Locked | PdfAnnotationFlags.NoRotate | PdfAnnotationFlags.NoZoom | PdfAnnotationFlags.Print))
                    existingAnnotation.SetIsLocked(true);
                if (existingAnnotation is StickyNoteAnnotation && loadedAnnotation.AnnotationFlags == (PdfAnnotationFlags.Hidden | PdfAnnotationFlags.NoZoom | PdfAnnotationFlags.NoRotate))
                    existingAnnotation.Hidden = true;
                if (loadedAnnotation.AnnotationFlags == PdfAnnotationFlags.Hidden)
                    existingAnnotation.Hidden = true;
                // The map entry is added last, after all properties are set.
                MapAnnotationToPdfAnnotation(existingAnnotation, annotation);
            }

            return existingAnnotation;
        }

        private bool IsValidIconName(string iconName)
        {
            // Case is ignored by upper-casing the name with the current culture. Fifteen stamp
            // names are accepted, each in three spellings: bare, with a "/SB" prefix, or with a
            // "/#23" prefix. Anything else returns false.
            if (iconName.ToUpper() == "APPROVED" || iconName.ToUpper() == "/SBAPPROVED" || iconName.ToUpper() == "/#23APPROVED")
                return true;
            else if (iconName.ToUpper() == "ASIS" || iconName.ToUpper() == "/SBASIS" || iconName.ToUpper() == "/#23ASIS")
                return true;
            else if (iconName.ToUpper() == "DEPARTMENTAL" || iconName.ToUpper() == "/SBDEPARTMENTAL" || iconName.ToUpper() == "/#23DEPARTMENTAL")
                return true;
            else if (iconName.ToUpper() == "EXPIRED" || iconName.ToUpper() == "/SBEXPIRED" || iconName.ToUpper() == "/#23EXPIRED")
                return true;
            else if (iconName.ToUpper() == "DRAFT" || iconName.ToUpper() == "/SBDRAFT" || iconName.ToUpper() == "/#23DRAFT")
                return true;
            else if (iconName.ToUpper() == "CONFIDENTIAL" || iconName.ToUpper() == "/SBCONFIDENTIAL" || iconName.ToUpper() == "/#23CONFIDENTIAL")
                return true;
            else if (iconName.ToUpper() == "VOID" || iconName.ToUpper() == "/SBVOID" || iconName.ToUpper() == "/#23VOID")
                return true;
            else if (iconName.ToUpper() == "FINAL" || iconName.ToUpper() == "/SBFINAL" || iconName.ToUpper() == "/#23FINAL")
                return true;
            else if (iconName.ToUpper() == "NOTAPPROVED" || iconName.ToUpper() == "/SBNOTAPPROVED" || iconName.ToUpper() == "/#23NOTAPPROVED")
                return true;
            else if (iconName.ToUpper() == "COMPLETED" || iconName.ToUpper() == "/SBCOMPLETED" || iconName.ToUpper() == "/#23COMPLETED")
                return true;
            else if (iconName.ToUpper() == "FORPUBLICRELEASE" || iconName.ToUpper() == "/SBFORPUBLICRELEASE" || iconName.ToUpper() == "/#23FORPUBLICRELEASE")
                return true;
            else if (iconName.ToUpper() == "NOTFORPUBLICRELEASE" || iconName.ToUpper() == "/SBNOTFORPUBLICRELEASE" || iconName.ToUpper() == "/#23NOTFORPUBLICRELEASE")
                return true;
            else if (iconName.ToUpper() == "FORCOMMENT" || iconName.ToUpper() == "/SBFORCOMMENT" || iconName.ToUpper() == "/#23FORCOMMENT")
                return true;
            else if (iconName.ToUpper() == "PRELIMINARYRESULTS" || iconName.ToUpper() == "/SBPRELIMINARYRESULTS" || iconName.ToUpper() == "/#23PRELIMINARYRESULTS")
                return true;
            else if (iconName.ToUpper() == "INFORMATIONONLY" || iconName.ToUpper() == "/SBINFORMATIONONLY" || iconName.ToUpper() == "/#23INFORMATIONONLY")
                return true;
            else
                return false;
        }
        /// <summary>
        /// Handles the PropertyChanged event of the FormField control.
        /// </summary>
        private void FormField_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Re-raised with the field itself as sender.
            this.FormFieldPropertyChanged?.Invoke(sender, e);
        }

        private void FormField_FormFieldFocusChanged(object? sender, FormFieldFocusChangedEvenArgs e)
        {
            this.FormFieldFocusChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the widget control.
        /// </summary>
        private void Widget_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            FormWidgetPropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Handles the PropertyChanging event of the Annotation
        /// </summary>
        /// <param name="sender">Annotation whose property is changing.</param>
        /// <param name="e">Event arguments that contains the details of the property changing </param>
        private void Annotation_PropertyChanging(object? sender, AnnotationPropertyChangingEventArgs e)
        {
            // Re-raised with the annotation itself as sender, before the change is applied.
            AnnotationPropertyChanging?.Invoke(sender, e);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the Annotation
        /// </summary>
        /// <param name="sender">Annotation whose property is changed.</param>
        /// <param name="e">Event arguments that contains the details of the property changed </param>
        private void Annotation_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            AnnotationPropertyChanged?.Invoke(sender, e);
        }

        private void SetBorderStyle(ShapeAnnotation? newShapeAnnotation,PdfLoadedAnnotation? oldPdfLoadedAnnotation)
        {
            // Square and polygon annotations take the border effect style of their PDF source. A
            // source of another type keeps the annotation's current style, and other shape types
            // are left unchanged.
            if(newShapeAnnotation != null && oldPdfLoadedAnnotation != null)
            {
                if(newShapeAnnotation is SquareAnnotation newSquareAnnotation)
                {
                    var borderEffect = newSquareAnnotation.BorderStyle;
                    if(oldPdfLoadedAnnotation is PdfLoadedRectangleAnnotation oldRectangleAnnotation)
                    {
                        borderEffect = (BorderStyle)oldRectangleAnnotation.BorderEffect.Style;
                    }
                    else if(oldPdfLoadedAnnotation is PdfLoadedSquareAnnotation oldSquareAnnotation)
                    {
                        borderEffect = (BorderStyle)oldSquareAnnotation.BorderEffect.Style;
                    }

                    newSquareAnnotation.SetBorderStyleWithoutNotification((BorderStyle)borderEffect);
                }
                else if (newShapeAnnotation is PolygonAnnotation newPolygonAnnotation)
                {
                    var borderEffect = newPolygonAnnotation.BorderStyle;
                    if(oldPdfLoadedAnnotation is PdfLoadedPolygonAnnotation oldPolygonAnnotation)
                    {
                        borderEffect = (BorderStyle)oldPolygonAnnotation.BorderEffect.Style;
                    }
                    newPolygonAnnotation.SetBorderStyleWithoutNotification((BorderStyle)borderEffect);
                }
            }
        }

        #region Handle Annotation Events
        /// <summary>
        /// Renders the annotations over a given pages.
        /// </summary>
        /// <param name="page">A <see cref="PdfPageView"/> instance.</param>
        internal void RenderAnnotations(PdfPageView page)
        {
            // A page not yet parsed is waited for when another thread is parsing it; otherwise it
            // is parsed now, on the calling thread.
            if (this.parsedAnnotationPageNumbers != null && !this.parsedAnnotationPageNumbers.Contains(page.PageNumber))
            {
                if (this.parsingAnnotationPageNumbers != null && this.parsingAnnotationPageNumbers.Contains(page.PageNumber))
                    WaitForParsingPageAnnotations(page.PageNumber);
                else if(this.documentManager?.LoadedDocument != null)
                    LoadAnnotations(this.documentManager.LoadedDocument.Pages[page.PageNumber - 1], page.PageNumber);
            }
            
            // Once every page is parsed, annotations come from Annotations filtered by page, which
            // includes those added through OnAnnotationAdded. Before that, the per-page lists
            // built by LoadAnnotations are used.
            if (documentManager != null && documentManager.LoadedDocument != null && this.parsedAnnotationPageNumbers?.Count == documentManager.PageCount && this.Annotations != null)
            {
                var pageAnnotations = this.Annotations.Where(x => x.PageNumber == page.PageNumber);
                if (pageAnnotations.Any() && page != null)
                {
                    foreach (var annotation in pageAnnotations)
                    {
                        page.AddOrQueueAnnotation(annotation);
                    }
                }
            }
            else if (pageWiseAnnotations != null && pageWiseAnnotations.Any() && page != null)
            {
                if (pageWiseAnnotations.ContainsKey(page.PageNumber))
                {
                    var annotations = pageWiseAnnotations[page.PageNumber];
                    foreach (var annotation in annotations)
                    {
                        page.AddOrQueueAnnotation(annotation);
                    }
                }
            }
            
            // In Ink mode the page's unconfirmed strokes are drawn as well.
            if (this.AnnotationMode == AnnotationMode.Ink && this.UnconfirmedInks != null && page != null)
            {
                var unconfirmedInks = this.UnconfirmedInks.Where(x => x.PageNumber == page.PageNumber);
                if (unconfirmedInks.Any())
                {
                    foreach (var unconfirmedInk in unconfirmedInks)
                    {
                        page.AddOrQueueAnnotation(unconfirmedInk);
                    }
                }
            }
        }

        /// <summary>
        /// Renders the form fields over a given pages.
        /// </summary>
        /// <param name="page">A <see cref="PdfPageView"/> instance.</param>
        internal void RenderFormFields(PdfPageView page)
        {
            if (FormWidgets != null)
            {
                Widget[]? widgets;
                // The widgets are copied under the lock, so LoadFormFields can keep adding while
                // this page's widgets are placed. PageIndex is 0-based, hence PageNumber minus
                // one.
                lock (this.FormWidgets) widgets = this.FormWidgets?.ToArray();
                if (widgets != null)
                {
                    var pageWidgets = widgets.Where(x => x.PageIndex == (page.PageNumber - 1));
                    if (pageWidgets.Any())
                    {
                        foreach(Widget widget in pageWidgets)
                        {
                            page?.AddOrQueueFormWidget(widget);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the document manager to <see cref="AnnotationsLoader"/>.
        /// </summary>
        /// <param name="documentManager">Document Manager instance.</param>
        internal void SetDocumentManager(PdfDocumentManager? documentManager)
        {
            // A null manager is ignored, so this can't clear the reference; Dispose does that.
            if (documentManager != null)
            {
                this.documentManager = documentManager;
            }
        }

        internal void RefreshAnnotations()
        {
            if (this.Annotations != null)
            {
                // Only marks each annotation's view as dirty. The copied list is cleared
                // afterwards, but Annotations itself is unchanged.
                var annotations = this.Annotations.ToList();
                foreach (var annotation in annotations)
                {
                    annotation.MarkAnnotationViewDirty = true;
                }
                annotations.Clear();
            }
        }
        /// <summary>
        /// Clears all collections.
        /// </summary>
        internal void Unload()
        {
            // Empties each collection but keeps the objects, so the loader can take the next
            // document. Settings, the document manager and event subscribers stay; Dispose, unlike
            // this, also sets them to null.
            parsedAnnotationPageNumbers?.Clear();
            this.parsingAnnotationPageNumbers?.Clear();
            this.pageWiseAnnotations?.Clear();
            this.Annotations?.Clear();
            this.FormFields?.Clear();
            this.FormWidgets?.Clear();
            this.CustomBookmarks?.Clear();
            this.PdfAnnotationMap?.Clear();
            this.removedPdfAnnotations?.Clear();
            this.unsupportedPdfAnnotations?.Clear();
            this.UnconfirmedInks?.Clear();
            this.isFlattenRequiredOnSave = false;
            BackupAnnotation?.Clear();
            Bookmarks?.Clear();
        }

        /// <summary>
        /// Renders the link annotations over a given page.
        /// </summary>
        /// <param name="page">A <see cref="PdfPageView"/> instance.</param>
        internal void RenderLinkAnnotations(PdfPageView page)
        {
            // Unscaled link bounds are multiplied by the page size multiplier, which is 1 without
            // a document manager: bounds (50, 100, 200, 20) at 1.5 become (75, 150, 300, 30). They
            // are then set as absolute layout bounds of the link view added to the page.
            double sizeMultiplier = 1;
            if (documentManager != null)
            {
                sizeMultiplier = documentManager.PageSizeMultiplier;
            }

            List<LinkView>? linkViews = GetLinkViews(page.PageNumber - 1);
            if (linkViews != null && linkViews.Any())
            {
                foreach (var linkView in linkViews)
                {
                    double x = linkView.UnscaledBounds.X * sizeMultiplier;
                    double y = linkView.UnscaledBounds.Y * sizeMultiplier;
                    double width = linkView.UnscaledBounds.Width * sizeMultiplier;
                    double height = linkView.UnscaledBounds.Height * sizeMultiplier;
                    Rect bounds = new Rect(x, y, width, height);
                    AbsoluteLayout.SetLayoutBounds(linkView, bounds);
                    page.Children.Add(linkView);
                }
            }
        }

        /// <summary>
        /// Raises <see cref="FormFieldTapped"/> event.
        /// </summary>
        /// <param name="widget"><see cref="Widget"/> instance.</param>
        internal void OnFormFieldTapped(Widget widget)
        {
            FormFieldTapped?.Invoke(this, new FormFieldEventArgs(widget));
        }

        /// <summary>
        /// Raises <see cref="LinkTapped"/> event.
        /// </summary>
        /// <param name="linkView"><see cref="LinkView"/> instance.</param>
        internal void OnLinkTapped(LinkView linkView)
        {
            LinkTapped?.Invoke(this, new LinkTappedEventArgs(linkView));
        }

        /// <summary>
        /// Raises <see cref="StickyNoteDoubleTapped"/> event.
        /// </summary>
        /// <param name="annotation"> <see cref="StickyNoteAnnotation"/> instance.</param>
        internal void OnStickyNoteDoubleTapped(Annotation annotation)
        {
            StickyNoteDoubleTapped?.Invoke(this, new AnnotationEventArgs(annotation));
        }

        internal void OnFreeTextDoubleTapped(Annotation annotation)
        {
            FreeTextAnnotationDoubleTapped?.Invoke(this, new AnnotationEventArgs(annotation));
        }

        /// <summary>
        /// Gets the colllection of <see cref="LinkView"/>s in a page.
        /// </summary>
        /// <param name="pageIndex">Page index whose  <see cref="LinkView"/>s needs to be returned.</param>
        internal List<LinkView> GetLinkViews(int pageIndex)
        {
            List<LinkView> linkViews = new List<LinkView>();
            var loadedPage = this.documentManager?.LoadedDocument?.Pages[pageIndex] as PdfLoadedPage;
            if (loadedPage != null)
            {
                foreach (PdfAnnotation annotation in loadedPage.Annotations)
                {
                    // Only these four link types produce views, and links of zero width or height
                    // are skipped.
                    if (annotation is PdfUriAnnotation || 
                        annotation is PdfLoadedUriAnnotation || 
                        annotation is PdfLoadedTextWebLinkAnnotation || 
                        annotation is PdfLoadedDocumentLinkAnnotation)
                    {
                        var bounds = annotation.Bounds;
                        if (bounds.Height > 0 && bounds.Width > 0)
                        {
                            Rect unscaledBounds = new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                            // A link running past the bottom is shortened: on a page 792 high, y
                            // 780 with height 20 has bottom 800, so its height becomes 12. One
                            // starting above the top moves to 0 and is shortened by the overhang:
                            // top -10 with height 30 gives y 0 and height 20.
                            if (bounds.Bottom > loadedPage.Size.Height)
                            {
                                unscaledBounds.Height = unscaledBounds.Height - (bounds.Bottom - loadedPage.Size.Height);
                            }
                            else if (bounds.Top < 0)
                            {
                                unscaledBounds = new Rect(bounds.X, 0, bounds.Width, bounds.Height + bounds.Top);
                            }
                            // PdfUriAnnotation bounds are used as they are, while the other types
                            // are mapped through the page rotation. The view has a transparent
                            // background at 0.25 opacity.
                            LinkView linkView = new LinkView()
                            {
                                PageNumber = pageIndex + 1,
                                UnscaledBounds = annotation is PdfUriAnnotation ? unscaledBounds : ConversionUtil.AdjustForRotation(loadedPage.Size.Width, (double)loadedPage.Size.Height, loadedPage.Rotation, unscaledBounds),
                                BackgroundColor = Colors.Transparent,
                                Opacity = 0.25,
                            };

                            switch (annotation)
                            {
                                case PdfLoadedDocumentLinkAnnotation linkAnnotation:{
                                        if (linkAnnotation.Destination != null)
                                        {
                                            // The destination page number is the page's 0-based
                                            // index plus one, and the destination location is
                                            // mapped through that page's rotation.
                                            var destinationPage = (PdfLoadedPage)linkAnnotation.Destination.Page;
                                            linkView.DestinationPageNumber = this.documentManager!.LoadedDocument!.Pages.IndexOf(destinationPage) + 1;
                                            var location = ConversionUtil.AdjustForRotation(destinationPage.Size.Width, destinationPage.Size.Height, destinationPage.Rotation, linkAnnotation.Destination.Location.X, (double)linkAnnotation.Destination.Location.Y);
                                            linkView.Destination = new Microsoft.Maui.Graphics.Point(location.X, location.Y);
                                        }
                                        break;
                                    }
                                case PdfLoadedUriAnnotation uriAnnotation:
                                    linkView.Uri = uriAnnotation.Uri;
                                    break;
                                case PdfUriAnnotation uriAnnotation:
                                    linkView.Uri = uriAnnotation.Uri;
                                    break;
                                case PdfLoadedTextWebLinkAnnotation textWebLinkAnnotation:
                                    linkView.Uri = textWebLinkAnnotation.Url;
                                    break;
                            }

                            linkViews.Add(linkView);
                        }
                    }
                }
            }

            return linkViews;
        }
        /// <summary>
        /// Only the corner moves; width and height are kept. On a 90-degree page 792 high, a note
        /// at (100, 50) moves to (742, 100).
        /// </summary>
        private Microsoft.Maui.Graphics.Rect AdjustForStickyRotation(double sourceWidth, double sourceHeight, PdfPageRotateAngle sourceAngle, Microsoft.Maui.Graphics.Rect bounds)
        {
            //Rotate 90 clockwise
            if (sourceAngle == PdfPageRotateAngle.RotateAngle90)
            {
                var x = sourceHeight - bounds.Y;
                var y = bounds.X;
                var w = bounds.Width;
                var h = bounds.Height;

                return new Rect(x, y, w, h);
            }

            //Rotate 180 clockwise
            if (sourceAngle == PdfPageRotateAngle.RotateAngle180)
            {
                var x = sourceWidth - bounds.X;
                var y = sourceHeight - bounds.Y;
                var w = bounds.Width;
                var h = bounds.Height;

                return new Rect(x, y, w, h);
            }

            //Rotate 270 clockwise
            if (sourceAngle == PdfPageRotateAngle.RotateAngle270)
            {
                var x = bounds.Y;
                var y = sourceWidth - bounds.X;
                var w = bounds.Width;
                var h = bounds.Height;

                return new Rect(x, y, w, h);
            }

            return bounds;
        }

        /// <summary>
        /// Quarter turns swap width and height. For bounds (100, 50, 200, 40) on a 612 by 792 page,
        /// 90 degrees gives (702, 100, 40, 200), 180 gives (312, 702, 200, 40), and 270 gives (50,
        /// 312, 40, 200).
        /// </summary>
        private Microsoft.Maui.Graphics.Rect AdjustForFreeTextRotation(double sourceWidth, double sourceHeight, PdfPageRotateAngle sourceAngle, Microsoft.Maui.Graphics.Rect bounds)
        {
            //Rotate 90 clockwise
            if (sourceAngle == PdfPageRotateAngle.RotateAngle90)
            {
                double newY = bounds.Y + bounds.Height;
                var x = sourceHeight - newY;
                var y = bounds.X;
                var w = bounds.Height;
                var h = bounds.Width;

                return new Rect(x, y, w, h);
            }

            //Rotate 180 clockwise
            if (sourceAngle == PdfPageRotateAngle.RotateAngle180)
            {
                double newX = bounds.X + bounds.Width;
                double newY = bounds.Y + bounds.Height;
                var x = sourceWidth - newX;
                var y = sourceHeight - newY;
                var w = bounds.Width;
                var h = bounds.Height;

                return new Rect(x, y, w, h);
            }

            //Rotate 270 clockwise
            if (sourceAngle == PdfPageRotateAngle.RotateAngle270)
            {
                double newX = bounds.X + bounds.Width;
                var x = bounds.Y;
                var y = sourceWidth - newX;
                var w = bounds.Height;
                var h = bounds.Width;

                return new Rect(x, y, w, h);
            }

            return bounds;
        }
        #endregion Handle Annotation Events
        #endregion
        #region IDisposable
        /// <summary>
        /// Dispose the internal objects.
        /// </summary>
        internal void Dispose()
        {
            // Collections are cleared and then set to null, so later calls find them null; the
            // null checks in this class then skip the work on them.
            if (parsedAnnotationPageNumbers != null)
            {
                parsedAnnotationPageNumbers.Clear();
                parsedAnnotationPageNumbers = null;
            }
            if (parsingAnnotationPageNumbers != null)
            {
                parsingAnnotationPageNumbers.Clear();
                parsingAnnotationPageNumbers = null;
            }
            if (this.Annotations != null)
            {
                Annotations.Clear();
                this.Annotations = null;
            }

            if (this.FormFields != null)
            {
                FormFields.Clear();
                this.FormFields = null;
            }

            if (this.FormWidgets != null)
            {
                FormWidgets.Clear();
                this.FormWidgets = null;
            }

            if (this.CustomBookmarks != null)
            {
                CustomBookmarks.Clear();
                this.CustomBookmarks = null;
            }

            if (this.PdfAnnotationMap != null)
            {
                PdfAnnotationMap.Clear();
                PdfAnnotationMap = null;
            }
            if (this.removedPdfAnnotations != null)
            {
                this.removedPdfAnnotations.Clear();
                this.removedPdfAnnotations = null;
            }
            if (this.unsupportedPdfAnnotations != null)
            {
                this.unsupportedPdfAnnotations.Clear();
                this.unsupportedPdfAnnotations = null;
            }


            if (this.UnconfirmedInks != null)
            {
                UnconfirmedInks.Clear();
                this.UnconfirmedInks = null;
            }

            this.isFlattenRequiredOnSave = false;

            if (this.BackupAnnotation != null)
            {
                BackupAnnotation?.Clear();
                this.BackupAnnotation = null;
            }

            if (this.Bookmarks != null)
            {
                Bookmarks.Clear();
                this.Bookmarks = null;
            }

            if (documentManager != null)
                this.documentManager = null;
            if (this.Settings != null)
            {
                this.Settings = null;
            }
            // Each event is set to null, so the loader keeps no references to its subscribers.
            this.LinkTapped = null;
            this.AnnotationContainerTapped = null;
            this.FormFieldTapped = null;
            this.PropertyChanged = null;
            this.PanModeChangeRequested = null;
            this.AnnotationSelected = null;
            this.AnnotationDeselected = null;
            this.AnnotationAdded = null;
            this.InkSessionEnded = null;
            this.AnnotationPropertyChanging = null;
            this.AnnotationPropertyChanged = null;
            this.FormFieldPropertyChanged = null;
            this.FormWidgetPropertyChanged = null;
            this.FormFieldFocusChanged = null;
            this.InkErased = null;
            this.PageTapped = null;
            this.PageTappedToAddSignature = null;
            this.StickyNoteDoubleTapped = null;
            this.StickyNoteSelected = null;
            this.StickyNotePointerEntered = null;
            this.StickyNotePointerExited = null;
            this.FreeTextAnnotationDoubleTapped = null;
        }
        #endregion
    }
}
