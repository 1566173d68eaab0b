/*
 * Builds the on-page view of a stamp in one of three forms: a standard stamp whose text, size and
 * colour pair follow from its StampType, a typed signature drawn as text in a given font and
 * colour, or a picture read from a stream. Each constructor sets the fields that SetView reads
 * before calling it, because the view is built once from them. The text forms place a bold,
 * centred Label inside a Border, size its font to the available area, and then rescale it from the
 * Label's own SizeChanged events.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf.Interactive;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the stamp annotation class.
    /// </summary>
    public class StampAnnotation : Annotation
    {
        #region Fields

        /// <summary>
        /// Label text, used only when IsSignature is true; standard stamps take their text from
        /// StampTextFromStampType.
        /// </summary>
        private string text = string.Empty;

        /// <summary>
        /// Label colour for signatures; the Border stays transparent in that case.
        /// </summary>
        private Color textColor = Colors.Transparent;

        /// <summary>
        /// Applied to the label only when it is not null or empty.
        /// </summary>
        private string fontFamily = string.Empty;

        /// <summary>
        /// Filled by StampSizeFromStampType and used as the width and height of a new standard
        /// stamp; an unlisted type gives 0 by 0.
        /// </summary>
        private Size stampSize;

        /// <summary>
        /// Hex colour strings set by SetStampColors and parsed with Color.FromArgb in SetView. The
        /// signature constructors leave them unset, which works because SetView reads them only
        /// when IsSignature is false.
        /// </summary>
        private string strokeColorUTF;

        private string backGroundColorUTF;

        /// <summary>
        /// Lets SetAspectRatio take effect once; later calls are ignored.
        /// </summary>
        private bool isInitialAspectRatioAssigned = false;

        #endregion

        #region Properties
        /// <summary>
        /// Gets the stamp type <see cref="Syncfusion.Maui.PdfViewer.StampType"/>.
        /// </summary>
        public StampType StampType { get; set; }


        /// <summary>
        /// Set to true by the text-signature and stream constructors, and left false by the
        /// standard-stamp ones.
        /// </summary>
        internal bool IsCustomStamp { get; set; }

        internal bool IsOnReadOnlySignatureField { get; set; }

        internal float AspectRatio { get; set; }

        /// <summary>
        /// Location passed to the text-signature constructors, which store it here instead of
        /// calling SetBounds.
        /// </summary>
        internal Point Position { get; set; } = Point.Zero;

        /// <summary>
        /// Gets or sets a value indicating whether it's a signature or not.
        /// </summary>
        public bool IsSignature { get; set; }

        internal bool IsFormFieldSignature { get; set; }

        View customStampView;

        /// <summary>
        /// Stamp annotation custom View, which will be updated in signature field for realtime preview of stamp annotation.
        /// </summary>
        internal View CustomStampView
        {
            get => customStampView;
        }

        #endregion

        #region Constructor

        /// <summary>Initializes the <see cref="StampAnnotation" /> class.</summary>
        /// <param name="stampType">The type of stamp to annotate. <see cref="Syncfusion.Maui.PdfViewer.StampType"/></param>
        /// <param name="pageNo">The page number.</param>
        /// <param name="location">The location where the stamp is annotated <see cref="Microsoft.Maui.Graphics.PointF"/>.</param>
        public StampAnnotation(StampType stampType, int pageNo, PointF location)
        {
            // The order matters: StampType is needed to pick stampSize, stampSize gives the
            // rectangle at location, and the colours must be set before SetView parses them.
            StampType = stampType;
            StampSizeFromStampType(StampType);
            var boundsRectangle = new RectF(location.X, location.Y, (float)stampSize.Width, (float)stampSize.Height);
            SetBounds(boundsRectangle);
            PageNumber = pageNo;
            SetStampColors(stampType);
            SetView();
        }

        internal StampAnnotation(int pageNo, Point location, string text, string font, Color color)
        {
            // IsSignature must be true before SetView, which chooses the text, the colours and the
            // font sizing from it.
            this.IsSignature = true;
            this.IsCustomStamp = true;
            this.PageNumber = pageNo;
            this.Position = location;
            this.text = text;
            this.fontFamily = font;
            this.textColor = color;
            SetView();
        }

        internal StampAnnotation(Point location, string text, string font, Color color)
        {
            // Same as the constructor above, but without a page number.
            this.IsSignature = true;
            this.IsCustomStamp = true;
            this.Position = location;
            this.text = text;
            this.fontFamily = font;
            this.textColor = color;
            SetView();
        }

        /// <summary>Initializes the <see cref="StampAnnotation" /> class.</summary>
        /// <param name="stream">The image stream object <see cref="Stream"/></param>
        /// <param name="pageNo">The page number.</param>
        /// <param name="rectBounds">The bounds <see cref="Microsoft.Maui.Graphics.RectF"/>.</param>
        public StampAnnotation(Stream stream, int pageNo, RectF rectBounds)
        {
            // IsSignature is still false here, so SetView(stream) stretches the image with
            // Aspect.Fill.
            SetBounds(rectBounds);
            PageNumber = pageNo;
            Stream = stream;
            SetView(stream);
            IsCustomStamp = true;
        }

        internal StampAnnotation(Stream stream, RectF rectBounds)
        {
            // Same as the public stream constructor, without setting a page number.
            SetBounds(rectBounds);
            Stream = stream;
            SetView(stream);
            IsCustomStamp = true;
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the bounds of the annotation.
        /// </summary>
        public RectF Bounds
        {
            get
            {
                return BoundingBox;
            }

            // Only the bounds change here; the view built at construction is not rebuilt.
            set
            {
                if (BoundingBox != value)
                {
                    bool isEventHandled = OnPropertyChanging("Bounds");

                    if (!isEventHandled)
                    {
                        // A true result from OnPropertyChanging cancels the change.
                        RectF oldValue = BoundingBox;
                        BoundingBox = value;
                        OnPropertyChanged("Bounds", oldValue, BoundingBox);
                    }
                }
            }
        }

        internal RectF SignatureBounds
        {
            // Goes through SetBounds and then raises a changed event with null old and new values;
            // it cannot be cancelled, and it fires even when the bounds did not change.
            set
            {
                SetBounds(value);
                OnPropertyChanged("SignatureBounds", null, null);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The given rectangle is used as it is rather than the per-type stampSize; the type comes
        /// from the loaded stamp's icon.
        /// </summary>
        internal StampAnnotation(RectF rectBounds, int pageNo, PdfLoadedRubberStampAnnotation rubberStampAnnotation)
        {
            SetBounds(rectBounds);
            PageNumber = pageNo;
            StampType = GetStampType(rubberStampAnnotation.Icon);
            SetStampColors(StampType);
            SetView();
        }

        /// <summary>
        /// Converts the rubber Icon to Stamptype enum.
        /// </summary>
        /// <param name="rubberStampIcon">Rubber stamp annotation.</param>
        /// <returns>returns StampType enum.</returns>
        private StampType GetStampType(PdfRubberStampAnnotationIcon rubberStampIcon)
        {
            // Any icon not listed here becomes Draft.
            switch (rubberStampIcon)
            {
                case PdfRubberStampAnnotationIcon.Approved:
                    return StampType.Approved;
                case PdfRubberStampAnnotationIcon.AsIs:
                    return StampType.AsIs;
                case PdfRubberStampAnnotationIcon.Departmental:
                    return StampType.Departmental;
                case PdfRubberStampAnnotationIcon.Expired:
                    return StampType.Expired;
                case PdfRubberStampAnnotationIcon.Draft:
                    return StampType.Draft;
                case PdfRubberStampAnnotationIcon.Confidential:
                    return StampType.Confidential;
                case PdfRubberStampAnnotationIcon.Void:
                    return StampType.Void;
                case PdfRubberStampAnnotationIcon.Final:
                    return StampType.Final;
                case PdfRubberStampAnnotationIcon.NotApproved:
                    return StampType.NotApproved;
                case PdfRubberStampAnnotationIcon.Completed:
                    return StampType.Completed;
                case PdfRubberStampAnnotationIcon.ForPublicRelease:
                    return StampType.ForPublicRelease;
                case PdfRubberStampAnnotationIcon.NotForPublicRelease:
                    return StampType.NotForPublicRelease;
                case PdfRubberStampAnnotationIcon.ForComment:
                    return StampType.ForComment;
                case PdfRubberStampAnnotationIcon.PreliminaryResults:
                    return StampType.PreliminaryResults;
                case PdfRubberStampAnnotationIcon.InformationOnly:
                    return StampType.InformationOnly;
                default:
                    return StampType.Draft;
            }
        }

        /// <summary>
        /// Sets the colors for the stamp annotation based on stamp type.
        /// </summary>
        /// <param name="stampType">Stamp type.</param>
        private void SetStampColors(StampType stampType)
        {
            // Types are grouped into three stroke-and-background pairs; any other value gets the
            // fallback pair.
            switch (stampType)
            {
                case StampType.Approved:
                case StampType.Completed:
                case StampType.Final:
                    strokeColorUTF = "#416a1c";
                    backGroundColorUTF = "#ecf3e5";
                    break;
                case StampType.AsIs:
                case StampType.Confidential:
                case StampType.Departmental:
                case StampType.Draft:
                case StampType.Expired:
                case StampType.ForComment:
                case StampType.ForPublicRelease:
                case StampType.NotForPublicRelease:
                case StampType.InformationOnly:
                case StampType.PreliminaryResults:
                    strokeColorUTF = "#182564";
                    backGroundColorUTF = "#dde5f2";
                    break;
                case StampType.NotApproved:
                case StampType.Void:
                    strokeColorUTF = "#910f05";
                    backGroundColorUTF = "#fce2e0";
                    break;
                default:
                    strokeColorUTF = "#116DF9";
                    backGroundColorUTF = "#D9E5F6";
                    break;
            }
        }
        /// <summary>
        /// Sets the view for the stamp annotation.
        /// </summary>
        void SetView()
        {
            // A signature shows its own text and colour; a standard stamp shows the type's label
            // text in its stroke colour.
            Label label = new Label
            {
                Text = IsSignature ? text : StampTextFromStampType(StampType),
                TextColor = IsSignature ? textColor : Color.FromArgb(strokeColorUTF),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
            };
            float pageSizeMultiplier = (float)AnnotationConstants.PageSizeMultiplier;
            // Area left inside the bounds after the selection margin is taken off each dimension;
            // it is used only by the standard-stamp branch below.
            float maxStampArea = (float)((Bounds.Width - AnnotationConstants.SelectionBorderMargin) * (Bounds.Height - AnnotationConstants.SelectionBorderMargin));
            if (IsSignature)
            {
                if (!string.IsNullOrEmpty(fontFamily))
                    label.FontFamily = fontFamily;

                // Signatures start from a fixed font size scaled by the page multiplier, whatever
                // the bounds are.
                label.FontSize = AnnotationConstants.SignatureFontSize * pageSizeMultiplier;
            }
            else
            {
                // Empty text, as with an unlisted type, keeps the default font size and avoids
                // dividing by a zero length.
                if (!string.IsNullOrEmpty(label.Text))
                {
                    // Gives each character an equal share of the area. Example: an inner area of
                    // 2000 with the text DRAFT (5 characters) gives sqrt(400) = 20, which is then
                    // scaled by PageSizeMultiplier.
                    float fontToAreaFitMultiplier = (float)Math.Sqrt(maxStampArea / label.Text.Length);
                    label.FontSize = fontToAreaFitMultiplier * pageSizeMultiplier;
                }
            }
            // These locals are captured by the handler and keep state across its calls for this
            // label; -1 means the reference values have not been recorded yet.
            double fontToWidthFactor = -1;
            double widthRatio = 1;
            double heightRatio = 1;
            label.SizeChanged += (s, e) =>
            {
                if (IsSignature)
                {
                    // The first SizeChanged event records the font size and label size as the
                    // reference. Later events scale that font by the smaller of the width and
                    // height ratios. Example: font 24 at 200 by 50, then resized to 100 by 50,
                    // gives min(0.5, 1) × 24 = 12.
                    if (fontToWidthFactor == -1)
                    {
                        fontToWidthFactor = label.FontSize;
                        widthRatio = label.Width;
                        heightRatio = label.Height;
                    }

                    double minFitFontSize = Math.Min(label.Width / widthRatio, label.Height / heightRatio);

                    label.FontSize = minFitFontSize * fontToWidthFactor;
                }
                else
                {
                    // Records the font size per unit of width once, then keeps the font
                    // proportional to the width. Example: font 20 at width 100 gives 0.2, so at
                    // width 150 the font becomes 30.
                    if (fontToWidthFactor == -1)
                        fontToWidthFactor = label.FontSize / label.Width;

                    label.FontSize = label.Width * fontToWidthFactor;
                }
            };
            // Signatures get no stroke or background so only the text shows. Square corners and
            // zero padding let the label fill the whole stamp.
            View = new Border
            {
                Stroke = IsSignature ? Colors.Transparent : Color.FromArgb(strokeColorUTF),
                BackgroundColor = IsSignature ? Colors.Transparent : Color.FromArgb(backGroundColorUTF),
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(0) },
                Padding = 0.0,
                Content = label,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
        }

        /// <summary>
        /// Sets the aspect ratio initially.
        /// </summary>
        /// <param name="aspectRatio">Aspect ratio.</param>
        internal void SetAspectRatio(float aspectRatio)
        {
            // Only the first call stores a ratio; later calls leave AspectRatio unchanged.
            if (!isInitialAspectRatioAssigned)
            {
                AspectRatio = aspectRatio;
                isInitialAspectRatioAssigned = true;
            }
        }

        /// <summary>
        /// Sets the view for the given image stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        void SetView(Stream stream)
        {
            // The stream is rewound and copied in full, so it must be seekable. Each time the
            // ImageSource factory runs it builds a fresh MemoryStream over the copied bytes, so
            // the image does not read from the caller's stream again.
            stream.Position = 0;
            var streamImage = new MemoryStream();
            stream.CopyTo(streamImage);
            var imageBytes = streamImage.ToArray();
            var imageView = new Image() { Source = ImageSource.FromStream(() => new MemoryStream(imageBytes)) };
            // Signature images keep the Image's default aspect handling; all other images are
            // stretched to the bounds.
            if (!IsSignature)
            {
                imageView.Aspect = Aspect.Fill;
            }
            View = imageView;
        }

        /// <summary>
        /// Returns text based on the stamp type.
        /// </summary>
        /// <returns>stamp text</returns>
        private string StampTextFromStampType(StampType type)
        {
            // An unlisted type returns an empty string, which makes SetView skip font sizing.
            switch(type)
            {
                case StampType.Approved: return "APPROVED";
                case StampType.AsIs: return "AS IS";
                case StampType.Departmental: return "DEPARTMENTAL";
                case StampType.Expired: return "EXPIRED";
                case StampType.Draft: return "DRAFT";
                case StampType.Confidential: return "CONFIDENTIAL";
                case StampType.Void: return "VOID";
                case StampType.Final: return "FINAL";
                case StampType.NotApproved: return "NOT APPROVED";
                case StampType.Completed: return "COMPLETED";
                case StampType.ForPublicRelease: return "FOR PUBLIC RELEASE";
                case StampType.NotForPublicRelease: return "NOT FOR PUBLIC RELEASE";
                case StampType.ForComment: return "FOR COMMENT";
                case StampType.PreliminaryResults: return "PRELIMINARY RESULTS";
                case StampType.InformationOnly: return "INFORMATION ONLY";
                default: return "";
            }
        }

        /// <summary>
        /// Sets the stamp size based on the stamp type.
        /// </summary>
        private void StampSizeFromStampType(StampType type)
        {
            // An unlisted type gets a 0 by 0 size, so the constructor makes a stamp with zero
            // width and height.
            switch (type)
            {
                case StampType.Approved: stampSize = AnnotationConstants.ApprovedStampSize; break;
                case StampType.AsIs: stampSize = AnnotationConstants.AsIsStampSize; break;
                case StampType.Departmental: stampSize = AnnotationConstants.DepartmentalStampSize; break;
                case StampType.Expired: stampSize = AnnotationConstants.ExpiredStampSize; break;
                case StampType.Draft: stampSize = AnnotationConstants.DraftStampSize; break;
                case StampType.Confidential: stampSize = AnnotationConstants.ConfidentialStampSize; break;
                case StampType.Void: stampSize = AnnotationConstants.VoidStampSize; break;
                case StampType.Final: stampSize = AnnotationConstants.FinalStampSize; break;
                case StampType.NotApproved: stampSize = AnnotationConstants.NotApprovedStampSize; break;
                case StampType.Completed: stampSize = AnnotationConstants.CompletedStamSize; break;
                case StampType.ForPublicRelease: stampSize = AnnotationConstants.ForPublicReleaseStampSize; break;
                case StampType.NotForPublicRelease: stampSize = AnnotationConstants.NotForPublicReleaseStamSize; break;
                case StampType.ForComment: stampSize = AnnotationConstants.ForCommentStampSize; break;
                case StampType.PreliminaryResults: stampSize = AnnotationConstants.PreliminaryResultsStampSize; break;
                case StampType.InformationOnly: stampSize = AnnotationConstants.InformationOnlyStampSize; break;
                default: stampSize = new Size(0, 0); break;
            }
        }
        #endregion
    }
}
