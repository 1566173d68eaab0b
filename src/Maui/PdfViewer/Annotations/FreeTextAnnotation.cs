using Microsoft.Maui.Graphics;


namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This is used to add and update a free text annotation.
    /// </summary>
    public class FreeTextAnnotation : Annotation
    {
        /// <summary>
        /// Used to update the text.
        /// </summary>
        private string text = string.Empty;

        /// <summary>
        /// Holds the font size of the text.
        /// </summary>
        private double fontSize;

        /// <summary>
        /// Holds the border color of the shape annotation.
        /// </summary>
        private Color borderColor = Colors.Transparent;

        /// <summary>
        /// Holds the border thickness of the shape annotation.
        /// </summary>
        private float borderThickness = -1;

        /// <summary>
        /// We need to update the bounds only in the case of when the freetext annotation is newly added by us.
        /// </summary>
        internal bool IsNewlyAdded { get; set; } = false;

        /// <summary>
        /// To handle while deleting the free text annotation, for by-pass the updating logic.
        /// </summary>
        private bool isDelete = false;

        /// <summary>
        /// To handle while confirm the free text annotation, for by-pass the updating logic.
        /// </summary>
        private bool isChangedToLabel = false;

        private bool isEditing = false;

        /// <summary>
        /// Indicates whether the text annotation has been committed or if the editing process has been canceled.
        /// When the text annotation is confirmed, this value is true.
        /// When the editing process is canceled, this value is false, and the associated annotation is updated to its original state.
        /// </summary>
        internal bool IsConfirmed { get; set; } = true;

        /// <summary>
        /// Read-only view of isChangedToLabel; nothing outside the class can change it through this
        /// property.
        /// </summary>
        internal bool IsChangedToLabel
        {
            get => isChangedToLabel;
        }
        
        /// <summary>
        /// Stores the rotation value of the free text annotation control based on the page rotation angle.
        /// </summary>
        internal double FreeTextRotation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeTextAnnotation" /> class.
        /// </summary>
        /// <param name="text">Specifies to set the text contents.</param>
        /// <param name="pageNumber">Specifies the zero-based index of the matched page.</param>
        /// <param name="bounds">Specifies to set the bounds of the text Annotations.</param>
        public FreeTextAnnotation(string text, int pageNumber, RectF bounds)
        {
            // Bounds and page are stored silently, but Text goes through the public setter. A
            // non-empty text raises the changing and changed notifications during construction; an
            // empty text matches the initial field and raises nothing.
            SetBounds(bounds);
            PageNumber = pageNumber;
            Text = text;
        }

        /// <summary>
        /// Gets or sets the font size of the text.
        /// </summary>
        public double FontSize
        {
            get
            {
                return fontSize;
            }

            set
            {
                // Assigning the current value does nothing. When OnPropertyChanging reports a
                // cancel, the old value stays and no changed notification is raised. BorderColor,
                // BorderWidth, Text and Bounds follow the same rule.
                if (fontSize != value)
                {
                    var isCancel = OnPropertyChanging("FontSize");
                    if (!isCancel)
                    {
                        var oldValue = fontSize;
                        fontSize = value;
                        OnPropertyChanged("FontSize", oldValue, fontSize);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the border color of the text annotation.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }

            set
            {
                if (borderColor != value)
                {
                    var isCancel = OnPropertyChanging("BorderColor");
                    if (!isCancel)
                    {
                        var oldValue = borderColor;
                        borderColor = value;
                        OnPropertyChanged("BorderColor", oldValue, borderColor);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the border width of the text annotation.
        /// </summary>
        public float BorderWidth
        {
            get
            {
                return borderThickness;
            }

            set
            {
                if (borderThickness != value)
                {
                    var isCancel = OnPropertyChanging("BorderWidth");
                    if (!isCancel)
                    {
                        var oldValue = borderThickness;
                        borderThickness = value;
                        OnPropertyChanged("BorderWidth", oldValue, borderThickness);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the text value.
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                if (text != value)
                {
                    var isCancel = OnPropertyChanging("Text");
                    if (!isCancel)
                    {
                        var oldValue = text;
                        text = value;
                        OnPropertyChanged("Text", oldValue, text);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the location and size of the free text annotation in the PDF page.
        /// </summary>
        public RectF Bounds
        {
            get
            {
                return BoundingBox;
            }

            set
            {
                if (BoundingBox != value)
                {
                    var isCancel = OnPropertyChanging("Bounds");
                    if (!isCancel)
                    {
                        var oldValue = BoundingBox;
                        BoundingBox = value;
                        OnPropertyChanged("Bounds", oldValue, BoundingBox);
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to set the text size.
        /// </summary>
        /// <param name="thickness">The value represents the font size.</param>
        internal void SetTextSize(float thickness)
        {
            // Writes the field directly, bypassing FontSize's equality check, cancellation and
            // change notifications.
            fontSize = thickness;
        }

        /// <summary>
        /// This method is used to set the border thickness.
        /// </summary>
        /// <param name="thickness">The value represents the border thickness.</param>
        internal void SetBorderThickness(float thickness)
        {
            // Bypasses BorderWidth's notifications and cancellation; any value, including the
            // initial -1, is stored as given.
            borderThickness = thickness;
        }

        /// <summary>
        /// This method is used to set the border color.
        /// </summary>
        /// <param name="color">The value represents the border color.</param>
        internal void SetBorderColor(Color color)
        {
            // Bypasses BorderColor's notifications and cancellation.
            borderColor = color;
        }

        /// <summary>
        /// This method is used to set the label rotation based on the page rotation.
        /// </summary>
        /// <param name="pageRotation">The value represents the page rotation.</param>
        internal void SetFreeTextRotation(Pdf.PdfPageRotateAngle pageRotation)
        {
            // RotateAngle0 and any value not listed map to 0 degrees.
            if (pageRotation == Pdf.PdfPageRotateAngle.RotateAngle90)
                FreeTextRotation = 90;
            else if (pageRotation == Pdf.PdfPageRotateAngle.RotateAngle270)
                FreeTextRotation = 270;
            else if (pageRotation == Pdf.PdfPageRotateAngle.RotateAngle180)
                FreeTextRotation = 180;
            else
                FreeTextRotation = 0;
        }

        /// <summary>
        /// This method is used to set the text.
        /// </summary>
        /// <param name="text">The value represents the text.</param>
        internal void SetText(string text)
        {
            // After a cancelled edit the field is written directly, so no cancel check or
            // notification runs. A confirmed edit goes through Text so listeners see the change.
            if (!IsConfirmed)
                this.text = text;
            else
                this.Text = text;
            // Reset so the next call takes the notifying path unless IsConfirmed is cleared again.
            IsConfirmed = true;
        }
    }
}
