using System.ComponentModel;
using System.IO;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the base class of the annotations of a PDF document.
    /// </summary>
    public abstract class Annotation : INotifyPropertyChanged
    {
        #region Fields

        private RectF boundingBox;
        private Color color = Colors.Transparent;
        private Color fillColor = Colors.Transparent;
        private float opacity = -1;
        private bool hidden;
        private bool isLocked;
        private string name = string.Empty;
        private bool markAnnotationViewDirty;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Annotation"/> class.
        /// </summary>
        internal Annotation()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property value of the annotation changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Occurs before a property value of the annotation changes; the change can be cancelled.
        /// </summary>
        internal event EventHandler<AnnotationPropertyChangingEventArgs>? PropertyChanging;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the one-based number of the page that holds the annotation.
        /// </summary>
        public int PageNumber { get; internal set; }

        /// <summary>
        /// Gets the location and size of the annotation in the PDF page.
        /// </summary>
        public RectF BoundingBox
        {
            get => boundingBox;
            internal set
            {
                if (boundingBox != value && !OnPropertyChanging(nameof(BoundingBox)))
                {
                    var oldValue = boundingBox;
                    boundingBox = value;
                    OnPropertyChanged(nameof(BoundingBox), oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the annotation.
        /// </summary>
        public Color Color
        {
            get => color;
            set
            {
                if (color != value && !OnPropertyChanging(nameof(Color)))
                {
                    var oldValue = color;
                    color = value;
                    OnPropertyChanged(nameof(Color), oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the fill color of the annotation.
        /// </summary>
        public Color FillColor
        {
            get => fillColor;
            set
            {
                if (fillColor != value && !OnPropertyChanging(nameof(FillColor)))
                {
                    var oldValue = fillColor;
                    fillColor = value;
                    OnPropertyChanged(nameof(FillColor), oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the opacity of the annotation, from 0 to 1.
        /// </summary>
        public float Opacity
        {
            get => opacity;
            set
            {
                if (opacity != value && !OnPropertyChanging(nameof(Opacity)))
                {
                    var oldValue = opacity;
                    opacity = value;
                    OnPropertyChanged(nameof(Opacity), oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the annotation is hidden.
        /// </summary>
        public bool Hidden
        {
            get => hidden;
            set
            {
                if (hidden != value && !OnPropertyChanging(nameof(Hidden)))
                {
                    hidden = value;
                    OnPropertyChanged(nameof(Hidden), !value, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the annotation is locked against editing.
        /// </summary>
        public bool IsLocked
        {
            get => isLocked;
            set
            {
                if (isLocked != value && !OnPropertyChanging(nameof(IsLocked)))
                {
                    isLocked = value;
                    OnPropertyChanged(nameof(IsLocked), !value, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the annotation.
        /// </summary>
        public string Name
        {
            get => name;
            set
            {
                if (name != value && !OnPropertyChanging(nameof(Name)))
                {
                    var oldValue = name;
                    name = value;
                    OnPropertyChanged(nameof(Name), oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the author of the annotation.
        /// </summary>
        public string Author { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the subject of the annotation.
        /// </summary>
        public string Subject { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the modified date and time of the annotation, as text.
        /// </summary>
        public string DateTime { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets custom data kept with the annotation in the document.
        /// </summary>
        public string? CustomData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the annotation is flattened into the page on save.
        /// </summary>
        public bool FlattenOnSave { get; set; }

        /// <summary>
        /// Gets a value indicating whether the annotation is selected.
        /// </summary>
        public bool IsSelected { get; internal set; }

        /// <summary>
        /// Gets or sets the stacking order of the annotation on its page; -1 when not yet placed.
        /// </summary>
        internal int ZOrder { get; set; } = -1;

        /// <summary>
        /// Gets or sets the view that shows the annotation content (stamps).
        /// </summary>
        internal View? View { get; set; }

        /// <summary>
        /// Gets or sets the image stream of the annotation (custom stamps).
        /// </summary>
        internal Stream? Stream { get; set; }

        /// <summary>
        /// Gets a value indicating whether the annotation is the signature of a signature form field.
        /// </summary>
        internal bool IsSigned => (this is StampAnnotation stamp && stamp.IsFormFieldSignature) || (this is InkAnnotation ink && ink.IsFormFieldSignature);

        /// <summary>
        /// Gets or sets a value indicating whether the view of the annotation must be redrawn.
        /// </summary>
        internal bool MarkAnnotationViewDirty
        {
            get => markAnnotationViewDirty;
            set
            {
                if (markAnnotationViewDirty != value)
                {
                    markAnnotationViewDirty = value;
                    OnPropertyChanged(nameof(MarkAnnotationViewDirty), !value, value);
                }
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Sets the bounds without raising the change events.
        /// </summary>
        internal void SetBounds(RectF bounds) => boundingBox = bounds;

        /// <summary>
        /// Sets the color without raising the change events.
        /// </summary>
        internal void SetColor(Color value) => color = value;

        /// <summary>
        /// Sets the fill color without raising the change events.
        /// </summary>
        internal void SetFillColor(Color value) => fillColor = value;

        /// <summary>
        /// Sets the opacity without raising the change events.
        /// </summary>
        internal void SetOpacity(float value) => opacity = value;

        /// <summary>
        /// Sets the name without raising the change events.
        /// </summary>
        internal void SetName(string? value) => name = value ?? string.Empty;

        /// <summary>
        /// Sets the locked state without raising the change events.
        /// </summary>
        internal void SetIsLocked(bool value) => isLocked = value;

        /// <summary>
        /// Sets the dirty state of the view without raising the change events.
        /// </summary>
        internal void SetMarkAnnotationViewDirty(bool value) => markAnnotationViewDirty = value;

        /// <summary>
        /// Raises <see cref="PropertyChanging"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property about to change.</param>
        /// <returns>True when a listener cancelled the change.</returns>
        internal bool OnPropertyChanging(string propertyName)
        {
            var handler = PropertyChanging;
            if (handler == null)
                return false;
            var args = new AnnotationPropertyChangingEventArgs(propertyName);
            handler(this, args);
            return args.CancelChange;
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> with the old and new values.
        /// </summary>
        internal void OnPropertyChanged(string propertyName, object? oldValue, object? newValue)
        {
            PropertyChanged?.Invoke(this, new AnnotationPropertyChangedEventArgs(propertyName, oldValue, newValue));
        }

        #endregion
    }
}
