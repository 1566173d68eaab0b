namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Provides data for the events raised when an annotation is added, removed, selected, deselected or edited.
    /// </summary>
    public class AnnotationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationEventArgs"/> class.
        /// </summary>
        /// <param name="annotation">The annotation concerned.</param>
        internal AnnotationEventArgs(Annotation annotation)
        {
            Annotation = annotation;
        }

        /// <summary>
        /// Gets the annotation concerned.
        /// </summary>
        public Annotation Annotation { get; }
    }

    /// <summary>
    /// Provides data for the event raised before a property of an annotation changes.
    /// </summary>
    internal class AnnotationPropertyChangingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationPropertyChangingEventArgs"/> class.
        /// </summary>
        internal AnnotationPropertyChangingEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the name of the property about to change.
        /// </summary>
        internal string PropertyName { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the change is cancelled.
        /// </summary>
        internal bool CancelChange { get; set; }
    }

    /// <summary>
    /// Provides data for the event raised after a property of an annotation changed, with its old and new values.
    /// </summary>
    internal class AnnotationPropertyChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationPropertyChangedEventArgs"/> class.
        /// </summary>
        internal AnnotationPropertyChangedEventArgs(string propertyName, object? oldValue, object? newValue) : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Gets the value before the change.
        /// </summary>
        internal object? OldValue { get; }

        /// <summary>
        /// Gets the value after the change.
        /// </summary>
        internal object? NewValue { get; }
    }

    /// <summary>
    /// Provides data for the request to add a text markup annotation over the selected text.
    /// </summary>
    internal class TextMarkupRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextMarkupRequestedEventArgs"/> class.
        /// </summary>
        internal TextMarkupRequestedEventArgs(string textMarkupAnnotationType)
        {
            TextMarkupAnnotationType = textMarkupAnnotationType;
        }

        /// <summary>
        /// Gets the localized name of the requested markup (Highlight, Underline, Strikeout or Squiggly).
        /// </summary>
        internal string TextMarkupAnnotationType { get; }
    }

    /// <summary>
    /// Specifies what a pan gesture does on a page.
    /// </summary>
    internal enum PanMode
    {
        /// <summary>
        /// The pan scrolls the page.
        /// </summary>
        None,

        /// <summary>
        /// The pan selects text.
        /// </summary>
        TextSelection,
    }
}
