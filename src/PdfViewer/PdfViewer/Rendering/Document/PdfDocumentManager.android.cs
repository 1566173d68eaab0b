using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Drawing;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Security;
#if __ANDROID__
using Microsoft.Maui;
#endif

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class PdfDocumentManager : INotifyPropertyChanged
    {
        #region Fields

        private int m_pageCount = 0;

        internal string Password = null;

        private PdfLoadedDocument RenderingLoadedDocument;

        private double m_pageSpacing = 4;

        private double m_totalDocumentHeight = 0;

        private DocumentLoadedEventArgs m_documentLoadedEventArgs;

        private double? m_screenSpace;

        private FlattenOptions? flattenOptions = FlattenOptions.None;

        private CancellationTokenSource m_cancellationTokenSource = null;

        private CancellationTokenSource? m_formFieldLoadingCancellationTokenSource = null;

        private CancellationTokenSource? m_annotationLoadingCancellationTokenSource = null;

        private Task? annotationsLoadingTask = null;

        private Task? formFieldLoadingTask = null;

        private volatile bool loadingPagesCancelledOrCompleted = true;

        private bool isUnloadingStarted = false;

        private double pageSizeMultiplier = 1;

        internal AnnotationsLoader annotationsLoader;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the PdfPageContentManager that is responsible for rendering page while scrolling.
        /// </summary>
        internal PdfPageContentManager PageContentManager { get; private set; }

        /// <summary>
        /// Gets the dictionary containing page bounds information - page number as key and page bounds as value.
        /// </summary>
        internal Dictionary<int, Rect> PagesBoundsInfo { get; private set; }

        /// <summary>
        /// Gets or sets the loaded document.
        /// </summary>
        internal PdfLoadedDocument LoadedDocument { get; private set; }

        /// <summary>
        /// Gets or sets the page size multiplication factor.
        /// </summary>
        internal double PageSizeMultiplier
        {
            get
            {
                return pageSizeMultiplier;
            }

            set
            {
                pageSizeMultiplier = value;
                AnnotationConstants.PageSizeMultiplier = (float)value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum page width from loaded pages.
        /// </summary>
        internal double MaxPageWidth { get; set; } = 0;

        /// <summary>
        /// Gets the maximum page size multiplier. 
        /// It is the page size multiplier value of the page having maximum width.
        /// </summary>
        private double MaxPageSizeMultiplier { get; set; } = 0;

        /// <summary>
        /// Gets or sets the text information manager.
        /// </summary>
        internal TextInfoManager TextInfoManager { get; set; }

        /// <summary>
        /// Document loaded event that is raised when loading document and getting size is completed.
        /// </summary>
        internal event EventHandler<DocumentLoadedEventArgs> DocumentLoadingCompleted;

        /// <summary>
        /// Gets or sets the total page count.
        /// </summary>
        internal int PageCount
        {
            get
            {
                return m_pageCount;
            }

            private set
            {
                m_pageCount = value;
                OnPropertyChanged("PageCount");
            }
        }

        /// <summary>
        /// Gets or sets the cancellation token source for document loading.
        /// </summary>
        internal CancellationTokenSource CancellationTokenSource
        {
            get
            {
                return m_cancellationTokenSource;
            }

            set
            {
                m_cancellationTokenSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether document loading is in progress or not.
        /// </summary>
        internal bool IsLoadingInProgress { get; set; }

        /// <summary>
        /// Gets or sets density of the device.
        /// </summary>
        internal double DeviceDensity { get; set; } = 1;

        #endregion

        #region Event handler

        /// <summary>
        /// Occurs when a document loading has been failed.
        /// </summary>
        internal event EventHandler<DocumentLoadFailedEventArgs> DocumentLoadingFailed;

        /// <summary>
        /// Occurs when a password is neeeded from the app side to open an encrypted document.
        /// </summary>
        internal event EventHandler<PasswordRequestedEventArgs> PasswordRequested;

        /// <summary>
        /// Occurs when the password is verified and the document is successfully loaded.
        /// </summary>
        internal event EventHandler<System.EventArgs> PasswordVerified;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private/Internal methods

        /// <summary>
        /// Called when any value changes at property level.
        /// </summary>
        private void OnPropertyChanged(string e = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(e));
        }

        /// <summary>
        /// On new load document over previous loaded document.
        /// </summary>
        /// <param name="stream">document stream.</param>
        /// <param name="password">password.</param>
        /// <param name="flattenOptions">flattenoptions.</param>
        internal void LoadNewDocument(Stream stream, string password = null, FlattenOptions? flattenOptions = FlattenOptions.None, double? screenSpace = null)
        {
            try
            {
                IsLoadingInProgress = true;
                m_screenSpace = screenSpace;
                if (password == null)
                {
                    LoadedDocument = new PdfLoadedDocument(stream);
                    if(flattenOptions == FlattenOptions.Unsupported)
                    {
                        this.flattenOptions = flattenOptions;
                    }
                    RenderingLoadedDocument = new PdfLoadedDocument(stream);
                }
                else
                {
                    LoadedDocument = new PdfLoadedDocument(stream, password);
                    if (flattenOptions == FlattenOptions.Unsupported)
                    {
                        this.flattenOptions = flattenOptions;
                    }
                    RenderingLoadedDocument = new PdfLoadedDocument(stream, password);
                    PasswordVerified?.Invoke(this, System.EventArgs.Empty);
                }
                    
                if(LoadedDocument.IsXFAForm)
                {
                    var exp = new Exception("This PDF cannot be loaded because it contains an XFA form.");
                    InvokeDocumentLoadFailed(exp, exp.Message);
                    return;
                }
            }
            catch (Exception exp)
            {
                HandledException(exp, stream, password);
                return;
            }

            StartLoading(password);
        }

        /// <summary>
        /// On new load document over previous loaded document.
        /// </summary>
        /// <param name="byteArray">document stream</param>
        /// <param name="password">password.</param>
        /// <param name="flattenOptions">flattenoptions.</param>
        internal void LoadNewDocument(byte[] byteArray, string password = null, FlattenOptions? flattenOptions = FlattenOptions.None, double? screenSpace = null)
        {
            try
            {
                m_screenSpace = screenSpace;
                if (password == null)
                {
                    LoadedDocument = new PdfLoadedDocument(byteArray);
                    if (flattenOptions == FlattenOptions.Unsupported)
                    {
                        this.flattenOptions = flattenOptions;
                    }
                    RenderingLoadedDocument = new PdfLoadedDocument(byteArray);
                }
                else
                {
                    LoadedDocument = new PdfLoadedDocument(byteArray, password);
                    if (flattenOptions == FlattenOptions.Unsupported)
                    {
                        this.flattenOptions = flattenOptions;
                    }
                    RenderingLoadedDocument = new PdfLoadedDocument(byteArray, password);
                    PasswordVerified?.Invoke(this, System.EventArgs.Empty);
                }

                if (LoadedDocument.IsXFAForm)
                {
                    var exp = new Exception("This PDF cannot be loaded because it contains an XFA form.");
                    InvokeDocumentLoadFailed(exp, exp.Message);
                    return;
                }
            }
            catch (Exception exp)
            {
                HandledException(exp, byteArray, password);
                return;
            }

            StartLoading(password);
        }

        private void LoadAnnotations()
        {
            if (LoadedDocument != null)
            {
                var pageCount = LoadedDocument.PageCount;
                var pages = LoadedDocument.Pages;
                for (int i = 0; i < pageCount; i++)
                {
                    if (m_annotationLoadingCancellationTokenSource != null && m_annotationLoadingCancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    PdfPageBase loadedPage = pages[i];
                    if (m_annotationLoadingCancellationTokenSource != null)
                        annotationsLoader?.LoadAnnotations(loadedPage, i + 1, m_annotationLoadingCancellationTokenSource.Token);


                }
            }
        }

        internal void WaitForAnnotationLoading()
        {
            if(annotationsLoadingTask != null && !annotationsLoadingTask.IsCompleted)
                 annotationsLoadingTask.Wait();
        }

        internal void WaitForFormFieldLoading()
        {
            if (formFieldLoadingTask != null && !formFieldLoadingTask.IsCompleted)
                formFieldLoadingTask.Wait();
        }

        internal void CancelAnnotationsLoadingTask(bool isCancelRequested = false)
        {
            if (isCancelRequested && m_annotationLoadingCancellationTokenSource != null)
            {
                m_annotationLoadingCancellationTokenSource.Cancel();
            }
            m_annotationLoadingCancellationTokenSource = null;
        }

        internal void CancelFormFieldLoadingTask()
        {
            if (m_formFieldLoadingCancellationTokenSource != null)
            {
                m_formFieldLoadingCancellationTokenSource.Cancel();
            }
            m_formFieldLoadingCancellationTokenSource = null;
        }

        /// <summary>
        /// On handled exception...
        /// </summary>
        /// <param name="exp">invalid password exception or not</param>
        private void HandledException(Exception exp, object source, string password)
        {
            loadingPagesCancelledOrCompleted = true;
            if (exp != null)
            {
                if (password == null && exp.Message == "Can't open an encrypted document. The password is invalid.")
                    InvokePasswordRequestEvent(source);
                else
                    InvokeDocumentLoadFailed(exp, exp.Message);
            }
            else
                InvokeDocumentLoadFailed(null, null);
        }

        /// <summary>
        /// Unloads the current document loaded.
        /// </summary>
        internal void UnloadCurrentDocument()
        {
            this.isUnloadingStarted = true;
            while (!loadingPagesCancelledOrCompleted)
            {
                Thread.Yield();
            }
           CancelFormFieldLoadingTask();
           CancelAnnotationsLoadingTask(true);
            annotationsLoadingTask = null;
            formFieldLoadingTask = null;

            if (LoadedDocument != null)
            {
                LoadedDocument.Close(true);
                LoadedDocument.Dispose();
                LoadedDocument = null;
            }

            if (RenderingLoadedDocument != null)
            {
                this.flattenOptions = FlattenOptions.None;
                RenderingLoadedDocument.Close(true); 
                RenderingLoadedDocument.Dispose();
                RenderingLoadedDocument = null;
            }


            PageContentManager?.DestroyCurrentPageContentProvider();
            PagesBoundsInfo?.Clear();
            ResetData();
            m_documentLoadedEventArgs = null;

            this.TextInfoManager?.ClearTextInfo();
        }

        /// <summary>
        /// Converts the given Pdf page rect to client page rect.
        /// </summary>
        /// <param name="pdfPageRect">The Pdf page rect.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <returns>The client page rect.</returns>
        internal Rect ConvertPdfPageRectToClientPageRect(RectangleF pdfPageRect, int pageIndex)
        {
            Rect rect = new Rect(pdfPageRect.X, pdfPageRect.Y, pdfPageRect.Width, pdfPageRect.Height);
            if (LoadedDocument != null)
            {
                if (LoadedDocument.Pages[pageIndex] is PdfLoadedPage loadedPage)
                {
                    PdfPageRotateAngle angle = loadedPage.Rotation;
                    if (angle != PdfPageRotateAngle.RotateAngle0)
                    {
                        rect = GetRotatedClientPageRect(rect, loadedPage);
                    }
                }

                if (this.PageSizeMultiplier != -1)
                {
                    rect = GetFactoredRect(rect, this.PageSizeMultiplier);
                }
            }

            return rect;
        }

        /// <summary>
        /// Converts the given client page rect to pdf page rect.
        /// </summary>
        /// <param name="clientPageRect">The client page rect.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <returns>The pdf page rect.</returns>
        internal RectangleF ConvertClientPageRectToPdfPageRect(Rect clientPageRect, int pageIndex)
        {
            RectangleF rect = new RectangleF((float)clientPageRect.X, (float)clientPageRect.Y, (float)clientPageRect.Width, (float)clientPageRect.Height);
            if (LoadedDocument != null)
            {
                if (LoadedDocument.Pages[pageIndex] is PdfLoadedPage loadedPage)
                {
                    if (this.PageSizeMultiplier != -1)
                    {
                        rect = GetFactoredRectangle(rect, (float)(1.0 / this.PageSizeMultiplier));
                    }

                    PdfPageRotateAngle angle = loadedPage.Rotation;
                    if (angle != PdfPageRotateAngle.RotateAngle0)
                    {
                        rect = GetNormalizedPdfPageRect(rect, loadedPage);
                    }
                }
            }

            return rect;
        }

        /// <summary>
        /// Gets scaled rect.
        /// </summary>
        /// <param name="rect">Provides the rect to be scaled.</param>
        /// <param name="pageSizeMultiplier">Provides the scaling factor.</param>
        /// <returns>Scaled rect.</returns>
        internal Rect GetFactoredRect(Rect rect, double pageSizeMultiplier)
        {
            return new Rect(rect.X * pageSizeMultiplier, rect.Y * pageSizeMultiplier, rect.Width * pageSizeMultiplier, rect.Height * pageSizeMultiplier);
        }

        /// <summary>
        /// Gets scaled rectangle.
        /// </summary>
        /// <param name="rect">Provides the rectangle to be scaled.</param>
        /// <param name="pageSizeMultiplier">Provides the scaling factor.</param>
        /// <returns>Scaled rectangle.</returns>
        internal RectangleF GetFactoredRectangle(RectangleF rect, float pageSizeMultiplier)
        {
            return new RectangleF(rect.X * pageSizeMultiplier, rect.Y * pageSizeMultiplier, rect.Width * pageSizeMultiplier, rect.Height * pageSizeMultiplier);
        }


        /// <summary>
        /// Gets the rotated page rect.
        /// </summary>
        /// <param name="rect">The page rect.</param>
        /// <param name="loadedPage">The loaded page.</param>
        /// <returns>The rotated page rect.</returns>
        private Rect GetRotatedClientPageRect(Rect rect, PdfPageBase loadedPage)
        {
            Rect rotatedPageRect = new Rect();

            PdfPageRotateAngle angle = loadedPage.Rotation;
            switch (angle)
            {
                case PdfPageRotateAngle.RotateAngle90:
                    rotatedPageRect.X = loadedPage.Size.Height - rect.Y - rect.Height;
                    rotatedPageRect.Y = rect.X;
                    rotatedPageRect.Width = rect.Height;
                    rotatedPageRect.Height = rect.Width;
                    break;

                case PdfPageRotateAngle.RotateAngle180:
                    rotatedPageRect.X = loadedPage.Size.Width - rect.X - rect.Width;
                    rotatedPageRect.Y = loadedPage.Size.Height - rect.Y - rect.Height;
                    rotatedPageRect.Width = rect.Width;
                    rotatedPageRect.Height = rect.Height;
                    break;

                case PdfPageRotateAngle.RotateAngle270:
                    rotatedPageRect.X = rect.Y;
                    rotatedPageRect.Y = loadedPage.Size.Width - rect.X - rect.Width;
                    rotatedPageRect.Width = rect.Height;
                    rotatedPageRect.Height = rect.Width;
                    break;

                default:
                    rotatedPageRect = rect;
                    break;
            }

            return rotatedPageRect;
        }

        private RectangleF GetNormalizedPdfPageRect(RectangleF rect, PdfPageBase loadedPage)
        {
            RectangleF normalizedPageRect = new RectangleF();

            PdfPageRotateAngle angle = loadedPage.Rotation;
            switch (angle)
            {
                case PdfPageRotateAngle.RotateAngle90:
                    normalizedPageRect.Width = rect.Height;
                    normalizedPageRect.Height = rect.Width;
                    normalizedPageRect.Y = loadedPage.Size.Height - rect.X - normalizedPageRect.Height;
                    normalizedPageRect.X = rect.Y;
                    break;

                case PdfPageRotateAngle.RotateAngle180:
                    normalizedPageRect.Width = rect.Width;
                    normalizedPageRect.Height = rect.Height;
                    normalizedPageRect.X = loadedPage.Size.Width - rect.X - rect.Width;
                    normalizedPageRect.Y = loadedPage.Size.Height - rect.Y - rect.Height;
                    break;

                case PdfPageRotateAngle.RotateAngle270:
                    normalizedPageRect.Width = rect.Height;
                    normalizedPageRect.Height = rect.Width;
                    normalizedPageRect.X = loadedPage.Size.Width - rect.Y - normalizedPageRect.Width;
                    normalizedPageRect.Y = rect.X;
                    break;

                default:
                    normalizedPageRect = rect;
                    break;
            }

            return normalizedPageRect;
        }

        internal void InvokeDocumentLoadFailed(Exception exception, string description)
        {
            loadingPagesCancelledOrCompleted = true;

            var passwordEventArgs = new DocumentLoadFailedEventArgs();
            passwordEventArgs.SetData(exception, description, null, null);
            DocumentLoadingFailed?.Invoke(this, passwordEventArgs);
            IsLoadingInProgress = false;
        }

        /// <summary>
        /// Invokes the <see cref="PasswordRequested"/> delegate.
        /// </summary>
        private void InvokePasswordRequestEvent(object source)
        {
            PasswordRequestedEventArgs passwordEventArgs = new PasswordRequestedEventArgs();
            passwordEventArgs.DocumentSource = source;
            this.PasswordRequested?.Invoke(this, passwordEventArgs);
        }

        private void LoadForm()
        {
            if (LoadedDocument != null && m_formFieldLoadingCancellationTokenSource != null)
                annotationsLoader?.LoadFormFields(LoadedDocument, m_formFieldLoadingCancellationTokenSource.Token);

        }

        private void StartLoading(string password = null)
        {

            isUnloadingStarted = false;
            if (CancellationTokenSource != null && CancellationTokenSource.IsCancellationRequested)
            {
                InvokeDocumentLoadFailed(null, "Document loading has been cancelled");
                IsLoadingInProgress = false;
            }
            else
            {
                if (LoadedDocument == null || (RenderingLoadedDocument == null && flattenOptions == FlattenOptions.Unsupported))
                {
                    IsLoadingInProgress = false;
                    return;
                }

                PageCount = LoadedDocument.PageCount;
                this.PageContentManager ??= new PdfPageContentManager();

                Stream stream = new MemoryStream();
                Stream newStream = new MemoryStream();

                if (password != null && RenderingLoadedDocument != null)
                {
                    RenderingLoadedDocument.Security.Permissions = PdfPermissionsFlags.Default;
                    RenderingLoadedDocument.Security.UserPassword = string.Empty;
                    RenderingLoadedDocument.Security.OwnerPassword = string.Empty;
                }

                PageContentManager.DeviceDensity = DeviceDensity;
                var parameters = new List<int>();

                parameters.Add(0);              // Start page number.
                parameters.Add(PageCount - 1);  // End page number.

                LoadPages(parameters);

                this.Password = password;

                if (!isUnloadingStarted)
                {
                    try
                    {
                        RemoveFormFieldFromRenderingDocument();
                        // Save the loaded document into stream to do the breaking clone.
                        RenderingLoadedDocument?.Save(newStream);
                        newStream.Position = 0;
                        PageContentManager.CreateNewPageContentProvider(this, newStream, password);
                    }
                    catch (Exception e)
                    {
                        if (isUnloadingStarted && (e is NullReferenceException || e is ObjectDisposedException))
                            Debug.WriteLine(e);
                        else
                            throw;
                    }
                }




                if (CancellationTokenSource == null || !CancellationTokenSource.IsCancellationRequested)
                {
                    if (!isUnloadingStarted)
                    {
                        m_formFieldLoadingCancellationTokenSource = new CancellationTokenSource();
                        formFieldLoadingTask = Task.Factory.StartNew(LoadForm, m_formFieldLoadingCancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                        formFieldLoadingTask.ContinueWith((t) =>
                        {
                            if (t.IsCompletedSuccessfully && !isUnloadingStarted)
                            {
                                m_annotationLoadingCancellationTokenSource = new CancellationTokenSource();
                                annotationsLoadingTask = Task.Factory.StartNew(LoadAnnotations, m_annotationLoadingCancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                            }

                        });
                        NotifyDocumentLoadingCompleted(PageCount);
                    }

                }
                else
                {
                    UnloadCurrentDocument();
                    InvokeDocumentLoadFailed(null, "Document loading has been cancelled");
                }

                IsLoadingInProgress = false;
            }
        }

        /// <summary>
        /// Removes the form fields from the rendering document and flattens the signed signature fields.
        /// </summary>
        private void RemoveFormFieldFromRenderingDocument()
        {
            if (RenderingLoadedDocument != null && RenderingLoadedDocument.Form != null)
            {
                List<PdfLoadedField> fields = new List<PdfLoadedField>();
                foreach (PdfLoadedField item in RenderingLoadedDocument.Form.Fields)
                {
                    if (isUnloadingStarted) { break; }

                    if (item is PdfLoadedSignatureField signature && signature.IsSigned)
                        signature.Flatten = true;
                    else
                        fields.Add(item);

                }
                foreach (PdfLoadedField field in fields)
                {
                    if (isUnloadingStarted) { break; }
                    RenderingLoadedDocument.Form.Fields.Remove(field);
                }
            }
        }

        /// <summary>
        /// Loads a set of pages.
        /// </summary>
        /// <param name="loadingParameters">A collection of 2 elements: start and end page number.</param>
        private void LoadPages(object loadingParameters)
        {
            // Creates the collection object if it's null.  
            if (PagesBoundsInfo == null)
                PagesBoundsInfo = new Dictionary<int, Rect>();

            var parameters = loadingParameters as List<int>;
            if (parameters != null)
            {
                var startPage = parameters[0];
                var endPage = parameters[1];

                loadingPagesCancelledOrCompleted = false;

                // Go through each page and calculate page bounds information.
                for (int pageIndex = startPage; pageIndex <= endPage; pageIndex++)
                {
                    // Exit if loading is cancelled or unloading has started.
                    if ((CancellationTokenSource != null && CancellationTokenSource.IsCancellationRequested) ||
                        (m_formFieldLoadingCancellationTokenSource != null && m_formFieldLoadingCancellationTokenSource.IsCancellationRequested)
                        || (m_annotationLoadingCancellationTokenSource != null && m_annotationLoadingCancellationTokenSource.IsCancellationRequested) || this.isUnloadingStarted)
                    {
                        loadingPagesCancelledOrCompleted = true;
                        break;
                    }

                    double center = 0;

                    if (LoadedDocument != null)
                    {
                        PdfPageBase loadedPage = LoadedDocument.Pages[pageIndex];

                        if (loadedPage.Rotation == PdfPageRotateAngle.RotateAngle90
                            || loadedPage.Rotation == PdfPageRotateAngle.RotateAngle270)
                        {
                            if (pageIndex == startPage && m_screenSpace.HasValue)
                                PageSizeMultiplier = m_screenSpace.Value / loadedPage.Size.Height;
                            double actualPageHeight = loadedPage.Size.Height * PageSizeMultiplier;
                            double actualPageWidth = loadedPage.Size.Width * PageSizeMultiplier;

                            if (actualPageHeight > MaxPageWidth)
                            {
                                MaxPageWidth = actualPageHeight;
                                actualPageWidth = actualPageWidth / PageSizeMultiplier;
                                actualPageHeight = actualPageHeight / PageSizeMultiplier;

                                if (m_screenSpace.HasValue)
                                    MaxPageSizeMultiplier = m_screenSpace.Value / (MaxPageWidth / PageSizeMultiplier);

                                actualPageWidth = actualPageWidth * MaxPageSizeMultiplier;
                                actualPageHeight = actualPageHeight * MaxPageSizeMultiplier;

                                MaxPageWidth = actualPageHeight;

                                // Re-align the page bounds once again.
                                if (pageIndex != 0)
                                {
                                    RealignPageBounds();
                                }
                            }
                            else if (actualPageHeight < MaxPageWidth)
                            {
                                center = (MaxPageWidth - actualPageHeight) / 2;
                            }

                            PagesBoundsInfo.Add(pageIndex, new Rect(center, m_totalDocumentHeight, actualPageHeight, actualPageWidth));
                            m_totalDocumentHeight += actualPageWidth;
                        }
                        else
                        {
                            if (pageIndex == startPage && m_screenSpace.HasValue)
                                PageSizeMultiplier = m_screenSpace.Value / loadedPage.Size.Width;
                            double actualPageHeight = loadedPage.Size.Height * PageSizeMultiplier;
                            double actualPageWidth = loadedPage.Size.Width * PageSizeMultiplier;

                            if (actualPageWidth > MaxPageWidth)
                            {
                                MaxPageWidth = actualPageWidth;
                                actualPageWidth = actualPageWidth / PageSizeMultiplier;
                                actualPageHeight = actualPageHeight / PageSizeMultiplier;

                                if (m_screenSpace.HasValue)
                                    MaxPageSizeMultiplier = m_screenSpace.Value / (MaxPageWidth / PageSizeMultiplier);

                                actualPageWidth = actualPageWidth * MaxPageSizeMultiplier;
                                actualPageHeight = actualPageHeight * MaxPageSizeMultiplier;

                                MaxPageWidth = actualPageWidth;

                                // Re-align the page bounds once again.
                                if (pageIndex != 0)
                                {
                                    RealignPageBounds();
                                }
                            }
                            else if (actualPageWidth < MaxPageWidth)
                            {
                                center = (MaxPageWidth - actualPageWidth) / 2;
                            }

                            PagesBoundsInfo.Add(pageIndex, new Rect(center, m_totalDocumentHeight, actualPageWidth, actualPageHeight));
                            m_totalDocumentHeight += actualPageHeight;
                            
                        }

                        if(RenderingLoadedDocument != null)
                        {
                            var tempLoadedPage = RenderingLoadedDocument.Pages[pageIndex];
                            if (flattenOptions == FlattenOptions.Unsupported )
                            {
                                foreach (PdfLoadedAnnotation annotation in tempLoadedPage.Annotations)
                                {
                                    var isFreeText = annotation is PdfLoadedFreeTextAnnotation text && text.AnnotationIntent == PdfAnnotationIntent.FreeTextCallout;
                                    if (isFreeText)
                                        annotation.Flatten = true;
                                }
                            }
                        }

                    }

                    // Apply the page spacing after every page except the last one.
                    if ((pageIndex != endPage || endPage != (this.PageCount - 1)))
                        m_totalDocumentHeight += m_pageSpacing;
                }

                loadingPagesCancelledOrCompleted = true;

                parameters.Clear();
            }
        }

        private void RealignPageBounds()
        {
            if (PagesBoundsInfo != null)
            {
                foreach (var pageBoundInfo in PagesBoundsInfo)
                {
                    Rect rect = pageBoundInfo.Value;
                    rect.Y = rect.Y / PageSizeMultiplier;
                    rect.Width = rect.Width / PageSizeMultiplier; ;
                    rect.Height = rect.Height / PageSizeMultiplier; ;
                    rect.Y = rect.Y * MaxPageSizeMultiplier;
                    rect.Width = rect.Width * MaxPageSizeMultiplier;
                    rect.Height = rect.Height * MaxPageSizeMultiplier;
                    rect.X = (MaxPageWidth - rect.Width) / 2;
                    PagesBoundsInfo[pageBoundInfo.Key] = rect;
                }

                m_totalDocumentHeight = m_totalDocumentHeight / PageSizeMultiplier;
                m_totalDocumentHeight = m_totalDocumentHeight * MaxPageSizeMultiplier;
                PageSizeMultiplier = MaxPageSizeMultiplier;
            }
        }

        /// <summary>
        /// Resets all the variables to default values.
        /// </summary>
        private void ResetData()
        {
            PageSizeMultiplier = 1;
            PageCount = 0;
            MaxPageWidth = 0;
            m_totalDocumentHeight = 0;
        }

        /// <summary>
        /// Gets scaled document size.
        /// </summary>
        /// <returns>Return the size of scaled document.</returns>
        internal Size GetDocumentSize()
        {
            return new Size(MaxPageWidth, m_totalDocumentHeight);
        }

        /// <summary>
        /// Notifies the page's content.
        /// </summary>
        /// <param name="pageCount"> a pageCount.</param>
        private void NotifyDocumentLoadingCompleted(int pageCount)
        {
            if (m_documentLoadedEventArgs == null)
                m_documentLoadedEventArgs = new DocumentLoadedEventArgs(MaxPageWidth, m_totalDocumentHeight, pageCount);
            else
                m_documentLoadedEventArgs.SetData(MaxPageWidth,m_totalDocumentHeight,pageCount);

            DocumentLoadingCompleted?.Invoke(this, m_documentLoadedEventArgs);
        }

        /// <summary>
        /// A method used to dispose the resources.
        /// </summary>
        internal void Dispose()
        {
            this.TextInfoManager = null;
            if (annotationsLoader != null)
                annotationsLoader = null;
            if (PageContentManager != null)
                PageContentManager = null;
        }

        #endregion
    }
}
