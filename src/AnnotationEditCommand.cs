/*
 * Records one property edit on an annotation as a property name with an old and a new boxed value,
 * and applies one or the other on undo and redo. SetPropertyValue chooses a typed setter from the
 * property name and the annotation's runtime type. It falls back to reflection only for names it
 * does not list.
 */
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    internal class AnnotationEditCommand : IChangeCommand
    {
        /// <summary>
        /// Store the property name of an annotation
        /// </summary>
        private string propertyName;

        /// <summary>
        /// Store the selected annotation.
        /// </summary>
        private Annotation annotation;

        /// <summary>
        /// Store the old value of annotation property.
        /// </summary>
        private object oldValue;

        /// <summary>
        /// Store the new value of annotation property.
        /// </summary>
        private object newValue;

        /// <summary>
        /// Constructs a new instance for <see cref="AnnotationEditCommand"/> class.
        /// </summary>
        public AnnotationEditCommand(Annotation annotation, string propertyName, object oldValue, object newValue)
        {
            this.annotation = annotation;
            this.propertyName = propertyName;
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Undo method is not trim compatible")]
        public void Redo()
        {
            // A null stored value is skipped, so Redo does nothing when the new value is null, and
            // Undo does nothing when the old value is null.
            if (this.newValue != null)
            {
                this.SetPropertyValue(newValue);
            }
        }

        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Undo method is not trim compatible")]
        public void Undo()
        {
            if (this.oldValue != null)
            {
                this.SetPropertyValue(oldValue);
            }
        }

        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The SetPropertyValue method is not trim compatible")]
        internal void SetPropertyValue(object value)
        {
            if (annotation != null)
            {
                // Once a listed name matches, the reflection branch at the end is not reached. For
                // example, a "Bounds" edit on an annotation of any type other than the five
                // checked here changes nothing.
                if (this.propertyName == "Bounds")
                {
                    // This is an unboxing cast, so the stored value must be a boxed RectF or an
                    // InvalidCastException is thrown.
                    RectF rectValue = (RectF)value;

                    if (annotation is InkAnnotation inkAnnotation)
                    {
                        inkAnnotation.Bounds = rectValue;
                    }
                    else if (annotation is ShapeAnnotation shapeAnnotation)
                    {
                        shapeAnnotation.Bounds = rectValue;
                    }
                    else if (annotation is StampAnnotation stampAnnotation)
                    {
                        stampAnnotation.Bounds = rectValue;
                    }
                    else if (annotation is StickyNoteAnnotation stickyNoteAnnotation)
                    {
                        stickyNoteAnnotation.Bounds = rectValue;
                    }
                    else if (annotation is FreeTextAnnotation freeTextAnnotation)
                    {
                        freeTextAnnotation.Bounds = rectValue;
                    }
                }
                else if (this.propertyName == "FillColor")
                {
                    if (annotation is ShapeAnnotation shapeAnnotation)
                    {
                        shapeAnnotation.FillColor = (Color)value;
                    }
                    else if (annotation is FreeTextAnnotation freeTextAnnotation)
                    {
                        freeTextAnnotation.FillColor = (Color)value;
                    }
                }
                else if (this.propertyName == "BorderWidth")
                {
                    if (annotation is ShapeAnnotation shapeAnnotation)
                    {
                        // (float)value unboxes, so the stored value must be a boxed float; a boxed
                        // double would throw InvalidCastException here.
                        shapeAnnotation.BorderWidth = (float)value;
                    }
                    else if (annotation is InkAnnotation inkAnnotation)
                    {
                        inkAnnotation.BorderWidth = (float)value;
                    }
                    else if (annotation is FreeTextAnnotation freeTextAnnotation)
                    {
                        freeTextAnnotation.BorderWidth = (float)value;
                    }
                }
                else if (this.propertyName == "Text")
                {
                    if (annotation is FreeTextAnnotation freeTextAnnotation)
                    {
                        freeTextAnnotation.Text = (string)value;
                    }
                    else if (annotation is StickyNoteAnnotation stickyNote)
                    {
                        stickyNote.Text = (string)value;
                    }
                }
                else if (this.propertyName == "FontSize")
                {
                    // Font size is expected as a boxed double and narrowed to float, so 12.5
                    // stored as a double becomes 12.5f. A value of any other boxed type is ignored
                    // rather than cast.
                    if (annotation is FreeTextAnnotation freeTextAnnotation && value is double val)
                    {
                        freeTextAnnotation.FontSize = (float)val;
                    }
                }
                else if (this.propertyName == "BorderColor")
                {
                    if (annotation is FreeTextAnnotation freeTextAnnotation)
                    {
                        freeTextAnnotation.BorderColor = (Color)value;
                    }
                }
                else if (!string.IsNullOrEmpty(this.propertyName))
                {
                    // Looks up a public instance property by name. If none exists, GetProperty
                    // returns null and the null-conditional skips the set. SetValue still throws
                    // if the value's type does not fit the property. This reflection lookup is why
                    // the methods carry RequiresUnreferencedCode, since trimming can remove
                    // properties that are only reached by name.
                    annotation?.GetType()?.GetProperty(this.propertyName)?.SetValue(annotation, value);
                }
            }
        }
    }
}
