/*
 * Shows the current page number in a small rounded box that the user drags to move through the
 * document, and opens a page navigation dialog on tap. The layout mode fixed at construction picks
 * the behaviour. In Single mode the box sits at the bottom and slides horizontally, changing pages
 * through AttachedView. In other modes it sits at the right, and a vertical drag becomes a
 * ScrollYProportion on AttachedScrollView. The press point saved on Pressed is the origin for
 * every later Moved event. The Attached* properties and BindPageNumber are set up from outside
 * after construction.
 */
namespace Syncfusion.Maui.PdfViewer
{
    using System;
    using System.Linq;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Devices;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Layouts;
    using Syncfusion.Maui.Core;
    using Syncfusion.Maui.Core.Internals;
    using Syncfusion.Maui.Themes;
    using Syncfusion.Pdf;
    using Syncfusion.Pdf.Graphics;

    /// <summary>
    /// Represents the scroll head of the PDF Viewer.
    /// </summary>
    internal class ScrollHeadView : ContentView, ITouchListener, IThemeElement, ITapGestureListener, IGestureListener
    {
        /// <summary>
        /// Bindable property for <see cref="ScrollHeadBackgroundColor"/> property.
        /// </summary>
        private static readonly BindableProperty ScrollHeadBackgroundColorProperty = BindableProperty.Create(
            nameof(ScrollHeadBackgroundColor),
            typeof(Color),
            typeof(ScrollHeadView),
            Color.FromArgb("#F3EDF7"),
            BindingMode.OneWay);

        /// <summary>
        /// Bindable property for <see cref="ScrollHeadBorderColor"/> property.
        /// </summary>
        private static readonly BindableProperty ScrollHeadBorderColorProperty = BindableProperty.Create(
            nameof(ScrollHeadBorderColor),
            typeof(Color),
            typeof(ScrollHeadView),
            Color.FromRgba(0, 0, 0, 0.24),
            BindingMode.OneWay);

        /// <summary>
        /// Bindable property for the scroll head border thickness.
        /// </summary>
        private static readonly BindableProperty ScrollHeadBorderThicknessProperty = BindableProperty.Create(
            "ScrollHeadBorderThickness",
            typeof(double),
            typeof(ScrollHeadView),
            2d,
            BindingMode.OneWay);

        /// <summary>
        /// Bindable property for <see cref="ScrollHeadFontSize"/> property.
        /// </summary>
        private static readonly BindableProperty ScrollHeadFontSizeProperty = BindableProperty.Create(
            nameof(ScrollHeadFontSize),
            typeof(double),
            typeof(ScrollHeadView),
            14d,
            BindingMode.OneWay);

        /// <summary>
        /// Bindable property for <see cref="ScrollHeadTextColor"/> property.
        /// </summary>
        private static readonly BindableProperty ScrollHeadTextColorProperty = BindableProperty.Create(
            nameof(ScrollHeadTextColor),
            typeof(Color),
            typeof(ScrollHeadView),
            Color.FromRgba(0, 0, 0, 0.87),
            BindingMode.OneWay);

        /// <summary>
        /// Bindable property for <see cref="ScrollHeadCornerRadius"/> property.
        /// </summary>
        private static readonly BindableProperty ScrollHeadCornerRadiusProperty = BindableProperty.Create(
            nameof(ScrollHeadCornerRadius),
            typeof(double),
            typeof(ScrollHeadView),
            20.0,
            BindingMode.OneWay);

        /// <summary>
        /// The label used to show the current page in the scroll head.
        /// </summary>
        private Label m_contentLabel;

        /// <summary>
        /// The touch point where the scroll head drag started.
        /// </summary>
        private Microsoft.Maui.Graphics.Point m_startScrollHeadTouchPoint = Microsoft.Maui.Graphics.Point.Zero;

        /// <summary>
        /// Fixed by the constructor; it picks the shape, size and alignment in InitializeComponent
        /// and the drag axis in HandleScroll.
        /// </summary>
        private PageLayoutMode m_pageLayoutMode;

        /// <summary>
        /// Gives the page count for the dialog's range text and handles GoToPage, ShowDialog and
        /// CloseDialog. It is assigned last in the constructor, so InitializeComponent cannot use
        /// it.
        /// </summary>
        private SfPdfViewer pdfviewer;

        /// <summary>
        /// The visible rounded box that hosts the page label; the view's own Content is set to it,
        /// so it must exist before InitializeComponent runs.
        /// </summary>
        private Border contentBorder;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollHeadView"/> class.
        /// </summary>
        internal ScrollHeadView(PageLayoutMode mode, SfPdfViewer pdfViewer)
        {
            this.contentBorder = new Border();
            // Theme resources are applied before InitializeComponent because that method copies
            // the colour, font size and corner radius values into the border and label once, when
            // it runs.
            this.ApplyDynamicStyles();
            this.m_pageLayoutMode = mode;
            // m_pageLayoutMode must already be assigned here, because InitializeComponent branches
            // on it.
            this.InitializeComponent();

            this.AddTouchListener(this);
            // Starts hidden. AttachedScrollView is still null at this point, so only IsVisible
            // changes.
            this.CanShow(false);
            this.AddGestureListener(this);
            this.pdfviewer = pdfViewer;
        }

        /// <summary>
        /// Gets or sets the scroll view attached with scroll head view.
        /// </summary>
        internal SfInteractiveScrollViewExt? AttachedScrollView
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the attached view.
        /// </summary>
        /// <value>
        /// The attached view.
        /// </value>
        internal SinglePageViewContainer? AttachedView { get; set; }

        /// <summary>
        /// Created on the first tap that is allowed to open it, then reused, so its event handlers
        /// are attached only once.
        /// </summary>
        internal PageNavigationDialog? PageNavigationDialog { get; set; }

        /// <summary>
        /// Gets or sets the pdf viewer page view.
        /// </summary>
        /// <remarks>
        /// This property is used to access the pdf viewer page view.
        /// </remarks>
        /// <value>
        /// The pdf viewer page view.
        /// </value>
        internal SfPdfViewer? AttachedPdfViewerPageView { get; set; }

        /// <summary>
        /// Gets the background coloe of the scroll head view.
        /// </summary>
        internal Color ScrollHeadBackgroundColor
        {
            get
            {
                return (Color)this.GetValue(ScrollHeadBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Gets the bordet color of the scroll head view.
        /// </summary>
        internal Color ScrollHeadBorderColor
        {
            get
            {
                return (Color)this.GetValue(ScrollHeadBorderColorProperty);
            }
        }

        /// <summary>
        /// Gets the font size of the scroll head view.
        /// </summary>
        internal double ScrollHeadFontSize
        {
            get
            {
                return (double)this.GetValue(ScrollHeadFontSizeProperty);
            }
        }

        /// <summary>
        /// Gets the text color of the scroll head view.
        /// </summary>
        internal Color ScrollHeadTextColor
        {
            get
            {
                return (Color)this.GetValue(ScrollHeadTextColorProperty);
            }
        }

        /// <summary>
        /// Gets the corner radius of the scroll head view.
        /// </summary>
        internal double ScrollHeadCornerRadius
        {
            get
            {
                return (double)this.GetValue(ScrollHeadCornerRadiusProperty);
            }
        }

        /// <summary>
        /// Builds the visual tree. In Single mode the outer view is 56 wide and 60 tall, has
        /// rounded top corners and an 18 top margin, and is anchored bottom-left. In other modes it
        /// is 60 wide and 56 tall, has rounded left corners and an 18 left margin, and is anchored
        /// top-right. The inner border is 20 smaller each way, for example 36 by 40 in Single mode.
        /// The label and border take the bindable property values current at this moment.
        /// </summary>
        private void InitializeComponent()
        {
            this.contentBorder.Stroke = ScrollHeadBorderColor;
            this.Padding = new Thickness(0);

            this.contentBorder.Shadow = new Shadow
            {
                Offset = new Microsoft.Maui.Graphics.Point(5, 5),
                Brush = Color.FromRgba(0, 0, 0, 100),
                Radius = 5f
            };

            if (m_pageLayoutMode == PageLayoutMode.Single)
            {
                this.contentBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
                {
                    CornerRadius = new CornerRadius(ScrollHeadCornerRadius, ScrollHeadCornerRadius, 0, 0)
                };
                this.HeightRequest = 60;
                this.WidthRequest = 56;
                this.contentBorder.Margin = new Thickness(0, 18, 0, 0);
            }
            else
            {
                this.contentBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
                {
                    CornerRadius = new CornerRadius(ScrollHeadCornerRadius, 0, ScrollHeadCornerRadius, 0)
                };
                this.HeightRequest = 56;
                this.WidthRequest = 60;
                this.contentBorder.Margin = new Thickness(18, 0, 0, 0);
            }

            // To display current page number.
            m_contentLabel = new Label()
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontAutoScalingEnabled = false,
                VerticalOptions = LayoutOptions.Center,
                TextColor = this.ScrollHeadTextColor,
                FontSize = this.ScrollHeadFontSize
            };
            this.contentBorder.BackgroundColor = ScrollHeadBackgroundColor;
            this.contentBorder.VerticalOptions = LayoutOptions.Center;
            this.contentBorder.HorizontalOptions = LayoutOptions.Center;
            this.contentBorder.WidthRequest = this.WidthRequest - 20;
            this.contentBorder.HeightRequest = this.HeightRequest - 20;
            this.contentBorder.Content = m_contentLabel;
            this.Content = contentBorder;
            PropertyChanged += OnPropertyChanged;
            if (m_pageLayoutMode == PageLayoutMode.Single)
            {
                this.HorizontalOptions = LayoutOptions.Start;
                this.VerticalOptions = LayoutOptions.End;
                this.FlowDirection = FlowDirection.LeftToRight;
            }
            else
            {
                this.HorizontalOptions = LayoutOptions.End;
                this.VerticalOptions = LayoutOptions.Start;
            }
        }

        /// <summary>
        /// Keeps the rounded side facing the document when FlowDirection changes. In Continuous
        /// mode the left corners are rounded for left-to-right and the right corners for
        /// right-to-left. In other modes the top corners stay rounded, and the horizontal position
        /// is recomputed because right-to-left positions are stored as negative offsets.
        /// </summary>
        private void OnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FlowDirection")
            {
                if (this.m_pageLayoutMode == PageLayoutMode.Continuous)
                {
                    if (this.FlowDirection == FlowDirection.LeftToRight)
                    {
                        this.contentBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
                        {
                            CornerRadius = new CornerRadius(ScrollHeadCornerRadius, 0, ScrollHeadCornerRadius, 0)
                        };
                    }
                    else if (this.FlowDirection == FlowDirection.RightToLeft)
                    {
                        this.contentBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
                        {
                            CornerRadius = new CornerRadius(0, ScrollHeadCornerRadius, 0, ScrollHeadCornerRadius)
                        };
                    }
                }
                else
                {
                    this.contentBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
                    {
                        CornerRadius = new CornerRadius(ScrollHeadCornerRadius, ScrollHeadCornerRadius, 0, 0)
                    };
                    // Recomputed here because ChangeScrollHeadX computes the offset from
                    // FlowDirection.
                    this.ChangeScrollHeadX();
                }
            }
        }

        /// <summary>
        /// Gets the vertical scroll proportion for the given scroll head position.
        /// </summary>
        /// <param name="touch">The scroll head position.</param>
        internal double GetYProportion(double touch)
        {
            // Turns a head offset into a scroll fraction. The track is the parent height minus the
            // head height. For example, with a parent of 800 and a head of 56, an offset of 372
            // gives 372 / 744 = 0.5. Only the upper limit is applied: for an extent of 5000 and a
            // viewport of 800 the maximum is 4200 / 5000 = 0.84. Returns 0 when there is no parent
            // view, scroll view or extent size.
            if (this.Parent is View parent && AttachedScrollView != null && AttachedScrollView.ExtentSize is Size extentHeight)
            {
                double proportion = touch / (parent.Bounds.Height - this.Bounds.Height);

                // Calculate maximum proportion value.
                double actualBoundsHeight = extentHeight.Height - AttachedScrollView.Height;
                double maxProportion = actualBoundsHeight / extentHeight.Height;

                // Ensure the proportion stays within the maximum limit.
                proportion = (proportion > maxProportion) ? maxProportion : proportion;
                return proportion;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Moves the head horizontally in Single mode and changes the page. The viewer is found
        /// three parents up. boundsXValue is one page's share of the viewer width, for example 1000
        /// / 10 = 100. Left-to-right, the new offset must stay between Bounds.Left and width minus
        /// that share (900 here). Right-to-left, offsets are negative and must stay strictly
        /// between -900 and 0. Moves that fall outside these limits are ignored.
        /// </summary>
        private void SetTranslationXAndUpdatePages(double translationValue)
        {
            if (this.Parent?.Parent?.Parent is SfPdfViewer pdfViewerBehavior && AttachedView != null)
            {
                var totalPageCount = pdfViewerBehavior.PageCount;
                var viewerWidth = pdfViewerBehavior.Bounds.Width;
                var boundsXValue = viewerWidth / totalPageCount;
                var needChange = false;
                if (FlowDirection == FlowDirection.LeftToRight)
                {
                    double newValue = Math.Abs(TranslationX + translationValue);
                    if (newValue < pdfViewerBehavior.Bounds.Width - boundsXValue && newValue > pdfViewerBehavior.Bounds.Left)
                    {
                        // Pulls the head back when it would overhang the right edge. For example,
                        // with 30 pages in 1000 the limit is about 967. An offset of 960 leaves
                        // 40, less than a 56-wide head, so it is reduced by 16 to 944.
                        if (Math.Abs(newValue - pdfViewerBehavior.Bounds.Right) >= this.Width)
                        {
                            TranslationX = Math.Abs(TranslationX + translationValue);
                        }
                        else
                        {
                            double extraTranslation = this.Width - Math.Abs(newValue - pdfViewerBehavior.Bounds.Right);
                            TranslationX = Math.Abs(TranslationX + translationValue - extraTranslation);
                        }

                        needChange = true;
                    }
                }
                else if (FlowDirection == FlowDirection.RightToLeft)
                {
                    double newValue = TranslationX + translationValue;
                    double xValue = pdfViewerBehavior.Bounds.Width - boundsXValue;
                    if (-xValue < newValue && newValue < 0)
                    {
                        TranslationX = TranslationX + translationValue;
                        needChange = true;
                    }
                }

                if (needChange)
                {
                    // The usable travel is the viewer width minus the head width. The page is read
                    // from the new offset only after a move was accepted.
                    var pageNum = GetPageNumber(TranslationX, pdfViewerBehavior.Bounds.Width - this.Width, totalPageCount);
                    // An offset at the very start gives page 0, which is raised to the first page.
                    pageNum = pageNum > 0 ? pageNum : 1;
                    pdfViewerBehavior.PageNumber = pageNum;
                    AttachedView.UpdatePageForScrollHeadMove(pageNum);
                    needChange = false;
                }
            }
        }

        /// <summary>
        /// Splits the usable travel into one interval per page and rounds up. For example, a travel
        /// of 944 with 10 pages gives 94.4. A left-to-right offset of 300 gives 3.18, so page 4.
        /// Right-to-left, distance is measured from the far end: offset -300 gives |300 - 944| /
        /// 94.4 = 6.82, so page 7.
        /// </summary>
        private int GetPageNumber(double translate, double maxTranslation, int pageCount)
        {
            double interval = maxTranslation / pageCount;
            double minTranslation = (FlowDirection == FlowDirection.LeftToRight) ? 0 : maxTranslation;
            double result = Math.Abs(Math.Abs(translate) - Math.Abs(minTranslation)) / interval;
            int pageNumber = (int)Math.Ceiling(result);
            return pageNumber;
        }

        // To sync scroll head position with current page
        internal void ChangeScrollHeadX()
        {
            // The inverse of the drag mapping: page n is placed at interval × (n - 1). With a
            // parent of 1000, a head of 56 and 10 pages, page 4 sits at 283.2. Right-to-left, the
            // full travel of 944 is subtracted, giving -660.8. Nothing changes until both a parent
            // view and AttachedView exist.
            if (this.Parent is View parentVisualElement && AttachedView != null)
            {
                double maxTranslation = parentVisualElement.Bounds.Width - this.Width;
                int pageCount = AttachedView.PageCount;
                double interval = maxTranslation / pageCount;
                this.TranslationX = interval * (AttachedView.CurrentPageNumber - 1);
                if (FlowDirection == FlowDirection.RightToLeft)
                    this.TranslationX = this.TranslationX - (parentVisualElement.Bounds.Width - this.Width);
            }
        }

        internal void CanShow(bool canShow)
        {
            if (canShow)
                this.Show();
            else
                this.Hide();
        }

        /// <summary>
        /// While the head is visible, the attached scroll view's own vertical scroll bar is turned
        /// off so the two indicators do not both appear.
        /// </summary>
        private void Show()
        {
            this.IsVisible = true;
            if (AttachedScrollView != null)
                AttachedScrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
        }

        /// <summary>
        /// Restores the scroll view's default scroll bar once the head is hidden.
        /// </summary>
        private void Hide()
        {
            this.IsVisible = false;
            if (AttachedScrollView != null)
                AttachedScrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Default;
        }

        /// <summary>
        /// The inverse of GetYProportion: a scroll fraction times the track gives the offset,
        /// clamped to between 0 and the track. For example, 0.5 × (800 - 56) = 372. Values above 1
        /// stop at the bottom.
        /// </summary>
        internal void TranslateYTo(double yTranslation)
        {
            if (this.Parent is View view)
            {
                var barHeight = this.Bounds.Height;
                double transform = yTranslation * (view.Bounds.Height - barHeight);
                var actualtranslate = Math.Clamp(transform, 0, view.Bounds.Height - barHeight);
                TranslationY = actualtranslate;
            }
        }

        // Binds Current page number to label.
        internal void BindPageNumber(SfPdfViewer pdfView)
        {
            // The binding source is the given viewer instance, so the label text follows its
            // PageNumber.
            BindingBase binding = BindingHelper.CreateBinding<SfPdfViewer, int>("PageNumber", (context) => context.PageNumber, null, BindingMode.Default, null, null, pdfView);
            if (m_contentLabel != null)
            {
                this.m_contentLabel.SetBinding(Label.TextProperty, binding);
                // The label's text changes reach M_contentLabel_PropertyChanged, which updates the
                // accessibility text.
                this.m_contentLabel.PropertyChanged += M_contentLabel_PropertyChanged;
            }
        }

        private void M_contentLabel_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Text")
            {
                // Screen readers announce the label as "Page " followed by the bound number rather
                // than a bare number.
                this.m_contentLabel?.SetAccessibility("Page " + this.m_contentLabel.Text);
            }
        }

        /// <inheritdoc/>
        public void ApplyDynamicStyles()
        {
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Each bindable property is linked to a theme key as a dynamic resource, so the
            // property values follow theme changes.
            this.SetDynamicResource(ScrollHeadView.ScrollHeadBackgroundColorProperty, "SfPdfViewerNormalScrollHeadBackgroundColor");
            this.SetDynamicResource(ScrollHeadView.ScrollHeadBorderColorProperty, "SfPdfViewerNormalScrollHeadBorderColor");
            this.SetDynamicResource(ScrollHeadView.ScrollHeadBorderThicknessProperty, "SfPdfViewerNormalScrollHeadBorderThickness");
            this.SetDynamicResource(ScrollHeadView.ScrollHeadFontSizeProperty, "SfPdfViewerNormalScrollHeadFontSize");
            this.SetDynamicResource(ScrollHeadView.ScrollHeadTextColorProperty, "SfPdfViewerNormalScrollHeadTextColor");
            this.SetDynamicResource(ScrollHeadView.ScrollHeadCornerRadiusProperty, "SfPdfViewerNormalScrollHeadCornerRadius");
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Handle scrollhead's MouseMove and MouseUp events.
        /// </summary>
        public void OnTouch(Core.Internals.PointerEventArgs e)
        {
            this.HandleScroll(e);
        }

        /// <summary>
        /// Handles the press, move and release cycle. It returns early only when both the scroll
        /// view and the single-page view are missing. Every Moved distance is measured from the
        /// point saved on Pressed, not from the previous move.
        /// </summary>
        private void HandleScroll(Core.Internals.PointerEventArgs e)
        {
            if (this.AttachedScrollView == null && this.AttachedView == null)
            {
                return;
            }

            switch (e.Action)
            {
                case PointerActions.Pressed:
                    this.m_startScrollHeadTouchPoint = e.TouchPoint;
                    // The page count label is hidden at the start of each drag; in continuous mode
                    // it is shown again on movement.
                    AttachedPdfViewerPageView?.HidePageCountLabelView();
                    break;
                case PointerActions.Moved:
                    if (m_pageLayoutMode == PageLayoutMode.Single)
                    {
                        double panDistance = e.TouchPoint.X - m_startScrollHeadTouchPoint.X;
                        // Dragging left is honoured only after the first page, and dragging right
                        // only before the last page. A drag at either end therefore does nothing.
                        if ((panDistance < 0d && AttachedView?.CurrentPageNumber > 1) || (panDistance > 0d && AttachedView?.CurrentPageNumber < AttachedView?.PageCount))
                        {
                            var translate = panDistance;
                            this.SetTranslationXAndUpdatePages(translate);
                        }
                    }
                    else
                    {
                        double panDistance = e.TouchPoint.Y - m_startScrollHeadTouchPoint.Y;
                        // Moves of 1 or less are ignored as jitter. The new fraction is computed
                        // from the head's current TranslationY plus the drag distance, and the
                        // head's own offset is not changed here.
                        if (Math.Abs(panDistance) > 1d)
                        {
                            if (this.AttachedScrollView != null)
                                this.AttachedScrollView.ScrollYProportion = GetYProportion(this.TranslationY + panDistance);
                        }

                        AttachedPdfViewerPageView?.UpdatePageNumberLabel();
                        AttachedPdfViewerPageView?.ShowPageCountLabelView();
                    }

                    break;
                case PointerActions.Released:
                // A cancelled touch is treated like a release, so the single-page view is always
                // told the drag ended.
                case PointerActions.Cancelled:
                    if (AttachedView != null)
                        this.AttachedView.OnScrollHeadReleased();
                    AttachedPdfViewerPageView?.HidePageCountLabelView();
                    break;
            }
        }

        /// <inheritdoc/>
        public void OnTap(TapEventArgs e)
        {
            AttachedPdfViewerPageView?.HidePageCountLabelView();
            // The dialog opens only when the page view exists and has EnablePageNavigationDialog
            // turned on; otherwise a tap only hides the page count label.
            if (this.AttachedPdfViewerPageView is not null && this.AttachedPdfViewerPageView.EnablePageNavigationDialog)
            {
                if (this.PageNavigationDialog == null)
                {
                    this.PageNavigationDialog = new PageNavigationDialog();

                    this.PageNavigationDialog.PageNavigationSubmitted += this.PageNavigationDialog_PageNavigationSubmitted;
                    this.PageNavigationDialog.CloseRequested += this.PageNavigationDialog_CloseRequested;
                    this.PageNavigationDialog.SizeChanged += this.PageNavigationDialog_SizeChanged;
                }

                // The range text is refreshed on every tap, so it reflects the current page count,
                // for example "1 - 10".
                this.PageNavigationDialog?.SetContent(SfPdfViewerResources.GetLocalizedString("GoToPage"), $"1 - {this.pdfviewer.PageCount}");

                pdfviewer.ShowDialog(PageNavigationDialog);
            }
        }

        /// <summary>
        /// Positions the dialog relative to the on-screen keyboard. In portrait, or on any tablet,
        /// a bottom margin is used to centre it in the space left above the keyboard. For example,
        /// (800 - 300 - 200) / 2 gives a margin of 150. Phones in landscape get the dialog at the
        /// top with no margin. Nothing happens until the dialog, its entry and its inner dialog
        /// exist.
        /// </summary>
        private void PageNavigationDialog_SizeChanged(object? sender, EventArgs e)
        {
            if (this.PageNavigationDialog != null && this.PageNavigationDialog.PageEntry != null && this.PageNavigationDialog.Dialog != null)
            {
                var deviceorrientation = DeviceDisplay.MainDisplayInfo.Orientation;
                if (deviceorrientation == DisplayOrientation.Portrait || DeviceInfo.Idiom == DeviceIdiom.Tablet)
                {
                    int verticalPosition = (int)((this.PageNavigationDialog.Height - this.PageNavigationDialog.PageEntry.KeyboardHeight - this.PageNavigationDialog.Dialog.HeightRequest) / 2);
                    this.PageNavigationDialog.MainContent.VerticalOptions = LayoutOptions.Center;
                    this.PageNavigationDialog.MainContent.Margin = new Thickness(0, 0, 0, verticalPosition);
                }
                else
                {
                    this.PageNavigationDialog.MainContent.VerticalOptions = LayoutOptions.Start;
                    this.PageNavigationDialog.MainContent.Margin = 0;
                }
            }
        }

        /// <summary>
        /// Only numbers from 1 to the page count inclusive navigate. With 10 pages, 0 or 11 shows
        /// the localized error dialog instead.
        /// </summary>
        private void PageNavigationDialog_PageNavigationSubmitted(object? sender, EventArgs e)
        {
            if (this.PageNavigationDialog != null && this.PageNavigationDialog.SubmittedPageNumber > 0 && !(this.PageNavigationDialog.SubmittedPageNumber > this.pdfviewer.PageCount))
            {
                this.pdfviewer.GoToPage(this.PageNavigationDialog.SubmittedPageNumber);
            }
            else
            {
                this.pdfviewer.ShowPageNagivationErrorDialog(SfPdfViewerResources.GetLocalizedString("Error"), SfPdfViewerResources.GetLocalizedString("InvalidPageNumber"));
            }
        }

        private void PageNavigationDialog_CloseRequested(object? sender, EventArgs e)
        {
            // The same dialog instance stays in PageNavigationDialog after closing and is shown
            // again on the next tap.
            this.pdfviewer.CloseDialog(this.PageNavigationDialog);
        }
    }
}
