/*
 * Base for shape annotations that carry a border width. BorderWidth and Bounds are public setters
 * that raise a cancellable changing event and then a changed event carrying the old and new
 * values. SetThickness is the path without events, and derived shapes override it to recompute
 * their bounds.
 */
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents Shape Annotation class.
    /// </summary>
    public abstract class ShapeAnnotation : Annotation
    {
        #region Fields

        /// <summary>
        /// -1 marks a width that has not been set yet, so the first SetThickness call with a real
        /// width sees a difference.
        /// </summary>
        private float borderWidth = -1;

        #endregion

        #region Internal Method

        internal ShapeAnnotation()
        {
        }

        internal virtual void SetThickness(float thickness)
        {
            borderWidth = thickness;
        }

        #endregion

        #region Property

        /// <summary>
        /// Sets the bounds of the annotation.
        /// </summary>
        public RectF Bounds
        {
            set
            {
                // Writes BoundingBox directly and does not recompute from any point list, so a
                // derived shape's points are left unchanged.
                if (this.BoundingBox != value)
                {
                    bool isEventHandled = OnPropertyChanging("Bounds");

                    if (!isEventHandled)
                    {
                        RectF oldValue = this.BoundingBox;
                        this.BoundingBox = value;
                        OnPropertyChanged("Bounds", oldValue, this.BoundingBox);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the border width of the annotation.
        /// </summary>
        public float BorderWidth
        {
            get
            {
                return borderWidth;
            }

            set
            {
                if (borderWidth != value)
                {
                    bool isEventHandled = OnPropertyChanging("BorderWidth");

                    if (!isEventHandled)
                    {
                        float oldValue = borderWidth;
                        // Goes through the virtual SetThickness so that overrides can recompute
                        // bounds; the changed event then reports the width as it stands after that
                        // call.
                        SetThickness(value);
                        OnPropertyChanged("BorderWidth", oldValue, borderWidth);
                    }
                }
            }
        }
        #endregion
    }
}
