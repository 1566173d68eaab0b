using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the view for displaying and interacting with a free text annotation.
    /// </summary>
    internal class FreeTextAnnotationView : FreeTextView, IAnnotationView
    {
        #region Fields

        /// <summary>
        /// Represents the free text annotation being displayed and edited in the view.
        /// </summary>
        private FreeTextAnnotation freeText;

        /// <summary>
        /// Represents the label for free text annotations.
        /// </summary>
        private Microsoft.Maui.Controls.Label? freeTextLabel;

        /// <summary>
        /// Represents the border used for highlighting the free text annotation.
        /// </summary>
        private Microsoft.Maui.Controls.Border? border;

        /// <summary>
        /// Represents the frame used for highlighting the free text annotation.
        /// </summary>
        private Microsoft.Maui.Controls.Border? frame;

        /// <summary>
        /// Manages the viewport for displaying and interacting with the PDF document.
        /// </summary>
        private ViewportManager? viewportManager;

        /// <summary>
        /// Holds annotation settings used for customization and configuration.
        /// </summary>
        private AnnotationSettings? annotationSettings;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the annotation object associated with this view.
        /// </summary>
        public Annotation? Annotation { get; set; }

        /// <summary>
        /// Provides the color of the selector border.
        /// </summary>
        internal override Microsoft.Maui.Graphics.Color SelectorColor
        {
            get
            {
                // Without settings the selector is transparent; an annotation that CanEdit rejects
                // gets the locked color.
                if (annotationSettings == null)
                    return Microsoft.Maui.Graphics.Colors.Transparent;
                else if (annotationSettings.CanEdit(this.Annotation as Annotation))
                    return annotationSettings.Selector.Color;
                else
                    return annotationSettings.Selector.LockedColor;
            }
        }

        /// <summary>
        /// Provides the opacity level for an Annotation.
        /// </summary>
        internal override float Opacity
        {
            get
            {
                return this.Annotation!.Opacity;
            }
        }

        /// <summary>
        /// Provides the original z-index of the annotation.
        /// </summary>
        internal override int OriginalZIndex
        {
            get
            {
                return this.Annotation!.ZOrder;
            }
        }

        /// <summary>
        /// Gets the original scale of the annotation view.
        /// This scale remains constant throughout the annotation's lifecycle and is used to maintain consistency in rendering and coordinate transformations.
        /// </summary>
        internal override float OriginalScale
        {
            get => (float)AnnotationConstants.ZoomFactor;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeTextAnnotationView"/> class.
        /// </summary>
        /// <param name="annotation">The annotation object that contains information about the free text annotation.</param>
        /// <param name="annotationSetting">The settings used for the annotation.</param>
        /// <param name="viewport">The instance responsible for managing the visual presentation of the PDF document.</param>       
        internal FreeTextAnnotationView(FreeTextAnnotation annotation, AnnotationSettings annotationSetting, ViewportManager viewport)
        {
            // A zero anchor makes scaling and rotation of this view pivot on its top-left corner
            // instead of its centre.
            this.AnchorX = 0;
            this.AnchorY = 0;
            viewportManager = viewport;
            this.freeText = annotation;
            this.Annotation = annotation;
            // SetAutomationId reads this.Annotation, so it must run after the annotation is
            // assigned above.
            this.SetAutomationId();
            this.annotationSettings = annotationSetting;
            // Runs last because building the label, border and frame reads this.Annotation and its
            // colors, size and rotation.
            this.CreateFreeTextAnnotation();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a FreeTextAnnotation by setting up the label, border, and frame components based on the provided annotation.
        /// </summary>
        private void CreateFreeTextAnnotation()
        {
            // With no FreeTextAnnotation here, no child is added and the view stays empty.
            if ((this.Annotation as FreeTextAnnotation) is not FreeTextAnnotation annotation)
                return;

            // GetLabel recomputes the font size from the annotation itself, so the size passed
            // here only counts when Annotation is not a FreeTextAnnotation.
            this.freeTextLabel = this.GetLabel(annotation.Text, annotation.FontSize * AnnotationConstants.PageSizeMultiplier, "Helvetica", this.Annotation!.Color);
            this.InitializeBorder(annotation);
            this.InitializeFrame();

            // A newly added annotation that has not been turned into a label is hosted without
            // rotation layout bounds; every other annotation goes through the rotation-aware path.
            if (annotation.IsNewlyAdded && !annotation.IsChangedToLabel)
            {
                if (this.border != null && this.frame != null)
                {
                    // The nesting is border, then frame, then label. The border carries stroke,
                    // opacity and rotation, and the frame carries the fill.
                    this.border.Content = frame;
                    this.frame.Content = this.freeTextLabel;
                    this.Children.Add(this.border);
                }
            }
            else
            {
                this.AddRotatedFreeTextAnnotation(annotation);
            }
        }

        /// <summary>
        /// Retrieves a label with specified parameters and scaling factor.
        /// </summary>
        /// <param name="text">The text to be displayed on the label.</param>
        /// <param name="size">The size of the text font.</param>
        /// <param name="fontFamily">The font family used for rendering the label text.</param>
        /// <param name="color">The color of the label text.</param>
        /// <returns>The label with the specified parameters.</returns>
        internal Microsoft.Maui.Controls.Label GetLabel(string? text, double size, string? fontFamily, Microsoft.Maui.Graphics.Color? color)
        {
            // Fixed at 1, so the label font is scaled only by PageSizeMultiplier.
            double zoomFactor = 1;

            FreeTextAnnotation? freeTextAnnotation = default(FreeTextAnnotation);
            if (this is FreeTextAnnotationView freeTextAnnotationView && freeTextAnnotationView.Annotation is FreeTextAnnotation annotation)
            {
                freeTextAnnotation = annotation;
            }
            Microsoft.Maui.Controls.Label freeTextLabel = new Microsoft.Maui.Controls.Label
            {
                Text = text,
                TextColor = color,
                LineBreakMode = Microsoft.Maui.LineBreakMode.WordWrap,
                FontSize = freeTextAnnotation != null ? (freeTextAnnotation.FontSize * AnnotationConstants.PageSizeMultiplier) * zoomFactor : size * zoomFactor,
                FontFamily = fontFamily,
                VerticalTextAlignment = Microsoft.Maui.TextAlignment.Start,
            };
            return freeTextLabel;
        }

        /// <summary>
        /// Initializes the border with the specified fill color, border width, and default values for other properties.
        /// </summary>
        private void InitializeBorder(FreeTextAnnotation annotation)
        {
            double zoomFactor = 1;

            // The single margin value becomes a uniform Thickness on all four sides.
            Microsoft.Maui.Thickness borderMargin = (Microsoft.Maui.Thickness)(AnnotationConstants.SelectionBorderMargin * zoomFactor);
            border = new Microsoft.Maui.Controls.Border
            {
                Padding = 0,
                Stroke = annotation.BorderColor,
                Opacity = (double)this.Annotation!.Opacity,
                StrokeThickness = ((annotation.BorderWidth * AnnotationConstants.PageSizeMultiplier) * zoomFactor),
                Margin = borderMargin,
                Rotation = (double)annotation.FreeTextRotation,
            };
        }

        /// <summary>
        /// Retrieves a new frame with the specified stroke color and corner radius.
        /// </summary>
        /// <returns>A new frame object.</returns>
        private Microsoft.Maui.Controls.Border GetNewFrame()
        {
            // The stroke matches the fill so no separate outline shows. The -2 top padding pulls
            // the label text up against the frame edge.
            var frame = new Microsoft.Maui.Controls.Border
            {
                Stroke = this.Annotation!.FillColor,
                BackgroundColor = this.Annotation!.FillColor,
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
                {
                    CornerRadius = new Microsoft.Maui.CornerRadius(0),
                },

                Padding = new Microsoft.Maui.Thickness(0, -2, 0, 0),
            };

            return frame;
        }

        /// <summary>
        /// Initializes the frame by updating it with a new frame object.
        /// </summary>
        private void InitializeFrame()
        {
            this.frame = GetNewFrame();
        }

        /// <summary>
        /// Adds a rotated free text annotation to the canvas.
        /// </summary>
        /// <param name="annotation">The free text annotation to be added to the canvas.</param>
        private void AddRotatedFreeTextAnnotation(FreeTextAnnotation annotation)
        {
            if (this.border != null && this.frame != null)
            {
                this.border.Content = this.frame;
                this.frame.Content = this.freeTextLabel;

                // A quarter turn swaps the visible width and height, so the border needs explicit
                // layout bounds. Other angles rely on Rotation alone.
                if (annotation.FreeTextRotation == 90 || annotation.FreeTextRotation == 270)
                {
                    double x = 0;
                    double y = 0;
                    double width = 0;
                    double height = 0;

                    // The offset moves the box so its centre stays on the original centre after
                    // the turn. For a 100 x 40 box, x = 30 and y = -30, before the multiplier and
                    // margin are applied. The 40-wide, 100-tall laid-out box is then still centred
                    // at (50, 20).
                    if (annotation.BoundingBox.Width > annotation.BoundingBox.Height)
                    {
                        x = (annotation.BoundingBox.Width - annotation.BoundingBox.Height) / 2f;
                        y = -(annotation.BoundingBox.Width - annotation.BoundingBox.Height) / 2f;
                    }
                    else
                    {
                        x = -(annotation.BoundingBox.Height - annotation.BoundingBox.Width) / 2f;
                        y = (annotation.BoundingBox.Height - annotation.BoundingBox.Width) / 2f;
                    }

                    if (annotation.FreeTextRotation == 90 || annotation.FreeTextRotation == 270)
                    {
                        // The margin is negated, so subtracting 2 * margin grows each side by
                        // twice SelectionBorderMargin.
                        double margin = -AnnotationConstants.SelectionBorderMargin;
                        width = annotation.BoundingBox.Width * AnnotationConstants.PageSizeMultiplier - (2 * margin);
                        height = annotation.BoundingBox.Height * AnnotationConstants.PageSizeMultiplier - (2 * margin);
                        this.Children.Add(this.border);
                        // Width and height go in swapped (height, width) because the border is
                        // laid out before its 90 or 270 degree rotation exchanges them.
                        Microsoft.Maui.Controls.AbsoluteLayout.SetLayoutBounds(this.border, new Microsoft.Maui.Graphics.Rect(x * AnnotationConstants.PageSizeMultiplier, y * AnnotationConstants.PageSizeMultiplier, height, width));
                    }
                }
                else
                {
                    this.Children.Add(this.border);
                }
            }
        }

        /// <summary>
        /// Sets the bounds of the <see cref="FreeTextAnnotationView"/> without triggering any additional layout computation or side effects.
        /// </summary>
        /// <param name="bounds">The new bounds to be set for the <see cref="FreeTextAnnotationView"/>.</param>
        internal void SetBoundsSilently(Microsoft.Maui.Graphics.Rect bounds)
        {
            // Writes only the annotation's bounds, narrowed from double to float; the view itself
            // is not relaid out here.
            this.Annotation!.SetBounds((Microsoft.Maui.Graphics.RectF)bounds);
        }

        /// <summary>
        /// Obtains the bounds for a constraint text view based on the provided view.
        /// </summary>
        /// <param name="view">The view for which the bounds are calculated.</param>
        /// <returns>The bounds for the constraint text view.</returns>
        internal Microsoft.Maui.Graphics.Rect GetConstraintTextBounds(Microsoft.Maui.Controls.View view)
        {
            Microsoft.Maui.Graphics.Rect boundsInfo = GetBoundsForAutoResize(view);
            // PageNumber is 1-based. With no viewport manager or page bounds list, the result is
            // null and the default (all-zero) Rect is used.
            Microsoft.Maui.Graphics.Rect? pageBoundInfo = viewportManager?.PagesBoundsInfo?[freeText.PageNumber - 1];
            Microsoft.Maui.Graphics.Rect page = pageBoundInfo.GetValueOrDefault();
            // Page size is divided by PageSizeMultiplier so it is in the same unscaled units as
            // the annotation bounds.
            double maxWidth = page.Width / AnnotationConstants.PageSizeMultiplier;
            double maxHeight = page.Height / AnnotationConstants.PageSizeMultiplier;

            Microsoft.Maui.Graphics.Rect annotationBound = boundsInfo;

            // Only the bottom and right edges are clamped by shrinking the height and width. X and
            // Y are left unchanged.
            if (annotationBound.Bottom > maxHeight)
                annotationBound.Height -= annotationBound.Bottom - maxHeight;

            if (annotationBound.Right > maxWidth)
                annotationBound.Width -= annotationBound.Right - maxWidth;

            return annotationBound;
        }

        /// <summary>
        /// Calculates the bounds for auto resizing based on the provided view.
        /// </summary>
        /// <param name="view">The view for which the bounds for auto resizing are calculated.</param>
        /// <returns>A rectangle representing the bounds for auto resizing.</returns>
        internal Microsoft.Maui.Graphics.Rect GetBoundsForAutoResize(Microsoft.Maui.Controls.View view)
        {
            // Until CreateFreeTextAnnotation has built the border, this returns Rect.Zero.
            if (this.border != null)
            {
                double annotationZoomFactor = 1;
                // OriginalScale is ZoomFactor, so the factor is ZoomFactor only when that exceeds
                // 1, and 1 otherwise.
                if (this.OriginalScale > 1)
                {
                    annotationZoomFactor = AnnotationConstants.ZoomFactor;
                }
                else
                {
                    annotationZoomFactor = 1;
                }

                Microsoft.Maui.Graphics.Rect textBound = default(Microsoft.Maui.Graphics.Rect);

                Microsoft.Maui.Graphics.Size availableSize = default(Microsoft.Maui.Graphics.Size);
                double annotationHeight = 0, annotationWidth = 0;
                if (view is Microsoft.Maui.Controls.Label label)
                {
                    if (this is FreeTextAnnotationView freeText && freeText.Annotation is FreeTextAnnotation annotation)
                    {
                        // The label is measured at the unscaled font size against the unscaled
                        // width, so the result compares directly with Bounds. The font is then
                        // scaled for display again.
                        label.FontSize = annotation.FontSize;
                        availableSize = label.Measure(annotation.Bounds.Width, double.PositiveInfinity);
                        label.FontSize *= (AnnotationConstants.PageSizeMultiplier * annotationZoomFactor);
                        annotationHeight = availableSize.Height;
                        annotationWidth = availableSize.Width;
                    }
                }
                double height = annotationHeight;
                double width = annotationWidth;
                // When the measured text is wider than the box, the height grows by the same
                // ratio. A 150-wide measure against a 100-wide box gives a factor of 1.5.
                double newFreeTextHeight = 1;
                if (width > freeText.Bounds.Width)
                {
                    newFreeTextHeight = width / freeText.Bounds.Width;
                }
                double margin = AnnotationConstants.SelectionBorderMargin * annotationZoomFactor;
                // Width, X and Y are kept from the annotation; only the height follows the text.
                textBound.Width = freeText.Bounds.Width;
                // The result is (height + margin) * factor, with a floor of 28. For a view that is
                // not a Label, the measured height is 0, so this yields the larger of the margin
                // and 28.
                textBound.Height = ((height + margin) * newFreeTextHeight) > 28 ? ((height + margin) * newFreeTextHeight) : 28;
                textBound.X = freeText.Bounds.X;
                textBound.Y = freeText.Bounds.Y;

                return textBound;
            }
            else
                return Microsoft.Maui.Graphics.Rect.Zero;
        }

        /// <summary>
        /// Sets the automation identifier used to locate and interact with elements in the user interface (UI).
        /// Automation identifiers are essential for automated testing frameworks.
        /// </summary>
        public void SetAutomationId()
        {
            // An AutomationId that is already set is kept. Otherwise the id is the type name
            // without the namespace prefix, for example "FreeTextAnnotation".
            if (string.IsNullOrEmpty(this.AutomationId))
                this.AutomationId = this.Annotation!.GetType().ToString().Replace("Syncfusion.Maui.PdfViewer.", string.Empty);
        }

        #endregion
    }
}
