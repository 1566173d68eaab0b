using System.ComponentModel;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Holds the default properties that new annotations of each kind take, and who may edit annotations.
    /// </summary>
    public class AnnotationSettings
    {
        /// <summary>
        /// Gets or sets the author name given to new annotations.
        /// </summary>
        public string Author { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether all annotations are locked against editing.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>Gets the defaults of rectangle annotations.</summary>
        public ShapeAnnotationSettings Square { get; } = new ShapeAnnotationSettings();

        /// <summary>Gets the defaults of circle annotations.</summary>
        public ShapeAnnotationSettings Circle { get; } = new ShapeAnnotationSettings();

        /// <summary>Gets the defaults of line annotations.</summary>
        public ShapeAnnotationSettings Line { get; } = new ShapeAnnotationSettings();

        /// <summary>Gets the defaults of arrow annotations.</summary>
        public ShapeAnnotationSettings Arrow { get; } = new ShapeAnnotationSettings();

        /// <summary>Gets the defaults of polygon annotations.</summary>
        public ShapeAnnotationSettings Polygon { get; } = new ShapeAnnotationSettings();

        /// <summary>Gets the defaults of polyline annotations.</summary>
        public ShapeAnnotationSettings Polyline { get; } = new ShapeAnnotationSettings();

        /// <summary>Gets the defaults of ink annotations.</summary>
        public InkAnnotationSettings Ink { get; } = new InkAnnotationSettings();

        /// <summary>Gets the settings of the ink eraser.</summary>
        public InkEraserSettings InkEraser { get; } = new InkEraserSettings { Thickness = 10 };

        /// <summary>Gets the defaults of highlight annotations.</summary>
        public TextMarkupAnnotationSettings Highlight { get; } = new TextMarkupAnnotationSettings(Color.FromArgb("#FFFF00"));

        /// <summary>Gets the defaults of underline annotations.</summary>
        public TextMarkupAnnotationSettings Underline { get; } = new TextMarkupAnnotationSettings(Color.FromArgb("#00FF00"));

        /// <summary>Gets the defaults of strikethrough annotations.</summary>
        public TextMarkupAnnotationSettings StrikeOut { get; } = new TextMarkupAnnotationSettings(Color.FromArgb("#FF0000"));

        /// <summary>Gets the defaults of squiggly annotations.</summary>
        public TextMarkupAnnotationSettings Squiggly { get; } = new TextMarkupAnnotationSettings(Color.FromArgb("#FF8000"));

        /// <summary>Gets the defaults of sticky note annotations.</summary>
        public StickyNoteAnnotationSettings StickyNote { get; } = new StickyNoteAnnotationSettings();

        /// <summary>Gets the defaults of free text annotations.</summary>
        public FreeTextAnnotationSettings FreeText { get; } = new FreeTextAnnotationSettings();

        /// <summary>Gets the defaults of stamp annotations.</summary>
        public StampAnnotationSettings Stamp { get; } = new StampAnnotationSettings();

        /// <summary>Gets the colors of the selection border drawn around a selected annotation.</summary>
        public AnnotationSelectorSettings Selector { get; } = new AnnotationSelectorSettings();

        /// <summary>
        /// Gets whether the given annotation may be edited: neither all annotations nor the annotation itself is locked.
        /// </summary>
        /// <param name="annotation">The annotation.</param>
        /// <returns>True when the annotation may be edited.</returns>
        internal bool CanEdit(Annotation? annotation)
        {
            return !IsLocked && annotation != null && !annotation.IsLocked;
        }
    }

    /// <summary>
    /// Holds the defaults of shape annotations (rectangle, circle, line, arrow, polygon, polyline).
    /// </summary>
    public class ShapeAnnotationSettings
    {
        /// <summary>Gets or sets the stroke color.</summary>
        public Color Color { get; set; } = Color.FromArgb("#FF0000");

        /// <summary>Gets or sets the fill color.</summary>
        public Color FillColor { get; set; } = Colors.Transparent;

        /// <summary>Gets or sets the border width.</summary>
        public float BorderWidth { get; set; } = 1;

        /// <summary>Gets or sets the opacity, from 0 to 1.</summary>
        public float Opacity { get; set; } = 1;

        /// <summary>Gets or sets the border style (polygon).</summary>
        public BorderStyle BorderStyle { get; set; } = BorderStyle.Solid;

        /// <summary>Gets or sets the smallest size the annotation can be resized to.</summary>
        public Size MinimumSize { get; set; } = AnnotationConstants.DefaultMinimumSize;
    }

    /// <summary>
    /// Holds the defaults of ink annotations.
    /// </summary>
    public class InkAnnotationSettings : INotifyPropertyChanged
    {
        private TouchScreenInputMode touchScreenInputMode = TouchScreenInputMode.FingerAndStylus;
        private bool isStylusModeWithStylusTouch;

        /// <summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>Gets or sets the stroke color.</summary>
        public Color Color { get; set; } = Color.FromArgb("#FF0000");

        /// <summary>Gets or sets the stroke thickness.</summary>
        public float BorderWidth { get; set; } = 2;

        /// <summary>Gets or sets the opacity, from 0 to 1.</summary>
        public float Opacity { get; set; } = 1;

        /// <summary>Gets or sets the smallest size the annotation can be resized to.</summary>
        public Size MinimumSize { get; set; } = AnnotationConstants.DefaultMinimumSize;

        /// <summary>Gets or sets a value indicating whether strokes drawn in one session are joined into one annotation.</summary>
        public bool AggregateInkStrokes { get; set; } = true;

        /// <summary>Gets or sets whether ink is drawn by finger and stylus or by stylus only.</summary>
        public TouchScreenInputMode TouchScreenInputMode
        {
            get => touchScreenInputMode;
            set
            {
                if (touchScreenInputMode != value)
                {
                    touchScreenInputMode = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TouchScreenInputMode)));
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether the current touch, in stylus mode, comes from a stylus.</summary>
        internal bool IsStylusModeWithStylusTouch
        {
            get => isStylusModeWithStylusTouch;
            set
            {
                if (isStylusModeWithStylusTouch != value)
                {
                    isStylusModeWithStylusTouch = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsStylusModeWithStylusTouch)));
                }
            }
        }
    }

    /// <summary>
    /// Holds the defaults of text markup annotations (highlight, underline, strikethrough, squiggly).
    /// </summary>
    public class TextMarkupAnnotationSettings
    {
        internal TextMarkupAnnotationSettings(Color color)
        {
            Color = color;
        }

        /// <summary>Gets or sets the color.</summary>
        public Color Color { get; set; }

        /// <summary>Gets or sets the opacity, from 0 to 1.</summary>
        public float Opacity { get; set; } = 1;
    }

    /// <summary>
    /// Holds the defaults of sticky note annotations.
    /// </summary>
    public class StickyNoteAnnotationSettings
    {
        /// <summary>Gets or sets the color.</summary>
        public Color Color { get; set; } = Color.FromArgb("#FFD700");

        /// <summary>Gets or sets the opacity, from 0 to 1.</summary>
        public float Opacity { get; set; } = 1;

        /// <summary>Gets or sets the icon.</summary>
        public StickyNoteIcon Icon { get; set; } = StickyNoteIcon.Comment;
    }

    /// <summary>
    /// Holds the defaults of free text annotations.
    /// </summary>
    public class FreeTextAnnotationSettings
    {
        /// <summary>Gets or sets the text color.</summary>
        public Color Color { get; set; } = Colors.Black;

        /// <summary>Gets or sets the fill color.</summary>
        public Color FillColor { get; set; } = Colors.Transparent;

        /// <summary>Gets or sets the border color.</summary>
        public Color BorderColor { get; set; } = Colors.Transparent;

        /// <summary>Gets or sets the border width.</summary>
        public float BorderWidth { get; set; } = 1;

        /// <summary>Gets or sets the font size.</summary>
        public double FontSize { get; set; } = 12;

        /// <summary>Gets or sets the opacity, from 0 to 1.</summary>
        public float Opacity { get; set; } = 1;
    }

    /// <summary>
    /// Holds the defaults of stamp annotations.
    /// </summary>
    public class StampAnnotationSettings
    {
        /// <summary>Gets or sets the opacity, from 0 to 1.</summary>
        public float Opacity { get; set; } = 1;

        /// <summary>Gets or sets the smallest size the annotation can be resized to.</summary>
        public Size MinimumSize { get; set; } = AnnotationConstants.DefaultMinimumSize;
    }

    /// <summary>
    /// Holds the colors of the selection border of a selected annotation.
    /// </summary>
    public class AnnotationSelectorSettings
    {
        /// <summary>Gets or sets the border color of an editable annotation.</summary>
        public Color Color { get; set; } = Color.FromArgb("#0078D4");

        /// <summary>Gets or sets the border color of a locked annotation.</summary>
        public Color LockedColor { get; set; } = Color.FromArgb("#9E9E9E");
    }
}
