/*
 * Models a sticky note annotation: its text, its icon and its position on a page, with Position
 * and Bounds each updating the other. Each setter skips equal values, asks OnPropertyChanging
 * whether to cancel, stores the value and then raises OnPropertyChanged with the old and new
 * values. The public constructor takes a point and passes SetBounds an icon-sized rectangle. It
 * then shifts the position back by half the width and height of Bounds, which centres the note on
 * that point. The internal constructor takes ready-made bounds instead. SetText updates the text,
 * and Focus and Unfocus raise the focus events.
 */
using System;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represent the sticky note annotation class.
    /// </summary>
#nullable disable
    public class StickyNoteAnnotation : Annotation
    {
        #region Fields

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string text = string.Empty;

        private StickyNoteIcon icon;

        private Microsoft.Maui.Graphics.PointF position;

        /// <summary>
        /// The public constructor leaves this true, while the internal constructor, which builds
        /// the note from given bounds, clears it.
        /// </summary>
        internal bool IsNewlyAdded = true;

        /// <summary>
        /// When false, the next SetText call stores the text without any change notification, and
        /// SetText then sets this back to true.
        /// </summary>
        internal bool IsConfirmed { get; set; } = true;

        private Microsoft.Maui.Graphics.Point pathMargin;

        internal Microsoft.Maui.Graphics.Point PathMargin { set => this.pathMargin = value; }

        #endregion

        #region Events

        /// <summary>
        /// Provide an notification when the sticky note gets focus.
        /// </summary>
        internal event EventHandler Focused;

        /// <summary>
        /// Provide an notification when the sticky note loses focus.
        /// </summary>
        internal event EventHandler Unfocused;
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets the text of the annotation.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                if (this.text != value)
                {
                    // If OnPropertyChanging returns true, the change is cancelled: the old text
                    // stays and no changed notification follows.
                    bool isCancel = this.OnPropertyChanging("Text");
                    if (!isCancel)
                    {
                        var oldValue = this.text;
                        this.text = value;
                        this.OnPropertyChanged("Text", oldValue, this.text);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="StickyNoteIcon"/> for the sticky note annotation.
        /// </summary>
        public StickyNoteIcon Icon
        {
            get
            {
                return this.icon;
            }

            set
            {
                if (this.icon != value)
                {
                    bool isCancel = this.OnPropertyChanging("Icon");
                    if (!isCancel)
                    {
                        var oldValue = this.icon;
                        this.icon = value;
                        this.OnPropertyChanged("Icon", oldValue, this.icon);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the position of the sticky note annotation.
        /// </summary>
        public Microsoft.Maui.Graphics.PointF Position
        {
            get
            {
                return this.position;
            }

            set
            {
                if (this.position != value)
                {
                    bool isCancel = this.OnPropertyChanging("Position");
                    if (!isCancel)
                    {
                        var oldValue = this.position;
                        this.position = value;
                        // Passes SetBounds a rectangle at the new origin that keeps the current
                        // BoundingBox width and height, so only the location changes.
                        this.SetBounds(new Microsoft.Maui.Graphics.RectF(
                                this.position.X,
                                this.position.Y,
                                this.BoundingBox.Width,
                                this.BoundingBox.Height));
                        this.OnPropertyChanged("Position", oldValue, this.position);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the bounds of the annotation.
        /// </summary>
        internal Microsoft.Maui.Graphics.RectF Bounds
        {
            get
            {
                return this.BoundingBox;
            }

            set
            {
                if (this.BoundingBox != value)
                {
                    bool isCancel = this.OnPropertyChanging("Bounds");
                    if (!isCancel)
                    {
                        var oldValue = this.BoundingBox;
                        this.BoundingBox = value;
                        // Keeps Position in step with the new origin. The Position setter then
                        // calls SetBounds rather than Bounds, so the update does not loop back
                        // into this setter.
                        this.Position = new Microsoft.Maui.Graphics.PointF(this.BoundingBox.X, this.BoundingBox.Y);
                        this.OnPropertyChanged("Bounds", oldValue, this.BoundingBox);
                    }
                }
            }
        }

        #endregion

        #region Constructor

        internal StickyNoteAnnotation(int pageNumber, Microsoft.Maui.Graphics.RectF bounds, string text, StickyNoteIcon icon)
        {
            // Bounds are set first so that the Position assignment below, which reuses the
            // BoundingBox width and height, keeps the given size.
            this.SetBounds(bounds);
            this.PageNumber = pageNumber;
            this.Text = text;
            this.Icon = icon;
            this.Position = new Microsoft.Maui.Graphics.PointF(bounds.X, bounds.Y);
            this.IsNewlyAdded = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StickyNoteAnnotation" /> class.
        /// </summary>
        public StickyNoteAnnotation(StickyNoteIcon icon, string text, int pageNumber, Microsoft.Maui.Graphics.PointF stickyNotePosition)
        {
            this.PageNumber = pageNumber;
            this.Text = text;
            this.Icon = icon;
            // Order matters here: Position and Icon must be set before GetDefualtStickyNoteSize,
            // which builds its rectangle at the current Position with a size chosen by Icon.
            this.Position = stickyNotePosition;
            this.SetBounds(this.GetDefualtStickyNoteSize());
            // GetUnscaledPosition reads Bounds, so it needs the icon-sized rectangle from the line
            // above to find the half width and height it subtracts.
            this.Position = this.GetUnscaledPosition(stickyNotePosition);
        }

        /// <summary>
        /// Gets the unscaled position
        /// </summary>
        internal Microsoft.Maui.Graphics.PointF GetUnscaledPosition(Microsoft.Maui.Graphics.PointF position)
        {
            // Dividing by ZoomFactor and multiplying back cancel out apart from float rounding, so
            // the result is the point moved up and left by half the note's size. At zoom 2, a
            // point (100, 60) and a 20 by 20 note give unscaled (50, 30) and half size (5, 5). The
            // result is (45 times 2, 25 times 2) = (90, 50).
            double magnificationFactor = 1 / AnnotationConstants.ZoomFactor;

            Microsoft.Maui.Graphics.PointF unscaledPosition = new Microsoft.Maui.Graphics.PointF((float)(position.X * magnificationFactor), (float)(position.Y * magnificationFactor));

            var width = (float)(this.Bounds.Width * magnificationFactor * 0.5);
            var height = (float)(this.Bounds.Height * magnificationFactor * 0.5);

            position = new Microsoft.Maui.Graphics.PointF((float)((unscaledPosition.X - width) * AnnotationConstants.ZoomFactor), (float)((unscaledPosition.Y - height) * AnnotationConstants.ZoomFactor));

            return position;
        }

        /// <summary>
        /// Sets the text.
        /// </summary>
        internal void SetText(string text)
        {
            // An unconfirmed note takes the text straight into the field, skipping the cancel
            // check and the change notification. A confirmed note goes through the Text setter
            // instead. Either way, the note counts as confirmed afterwards.
            if (!this.IsConfirmed)
            {
                this.text = text;
            }
            else
            {
                this.Text = text;
            }

            this.IsConfirmed = true;
        }

        /// <summary>
        /// Raises the <see cref="Focused"/> event.
        /// </summary>
        internal void Focus()            
        {
            // Raises the event with empty arguments; if nothing is subscribed, nothing happens.
            this.Focused?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the <see cref="Unfocused"/> event.
        /// </summary>
        internal void Unfocus()
        {
            this.Unfocused?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets the bounds of the sticky note annotation.
        /// </summary>
        internal Microsoft.Maui.Graphics.RectF GetDefualtStickyNoteSize()
        {
            // Each listed icon has a fixed width and height, and any other value falls to the
            // default, which matches Comment. The rectangle's origin is the current Position, so
            // Position must be set before calling this method.
            switch (this.Icon)
            {
                case StickyNoteIcon.Comment:
                    return new Microsoft.Maui.Graphics.RectF(Position.X, Position.Y, 24.000397f, 24f);
                case StickyNoteIcon.Note:
                    return new Microsoft.Maui.Graphics.RectF(Position.X, Position.Y, 18f, 20.00003f);
                case StickyNoteIcon.Help:
                    return new Microsoft.Maui.Graphics.RectF(Position.X, Position.Y, 20f, 20f);
                case StickyNoteIcon.Insert:
                    return new Microsoft.Maui.Graphics.RectF(Position.X, Position.Y, 17f, 20f);
                case StickyNoteIcon.Key:
                    return new Microsoft.Maui.Graphics.RectF(Position.X, Position.Y, 13f, 18f);
                case StickyNoteIcon.NewParagraph:
                    return new Microsoft.Maui.Graphics.RectF(Position.X, Position.Y, 12.999992f, 20f);
                case StickyNoteIcon.Paragraph:
                    return new Microsoft.Maui.Graphics.RectF(Position.X, Position.Y, 20f, 20f);
                default:
                    return new Microsoft.Maui.Graphics.RectF(Position.X, Position.Y, 24.000397f, 24f);
            }
        }
        #endregion
    }
#nullable restore
}
