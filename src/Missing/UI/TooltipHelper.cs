using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Draws a short-lived tooltip next to a toolbar item on the canvas of the PDF viewer.
    /// </summary>
    internal class TooltipHelper
    {
        #region Fields

        private const float Gap = 4f;

        private static readonly TimeSpan s_showDuration = TimeSpan.FromSeconds(1.5);

        private readonly Action m_invalidate;

        private Rect m_frame;

        private Rect m_targetRect;

        private bool m_isVisible;

        private int m_showCount;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TooltipHelper"/> class.
        /// </summary>
        /// <param name="invalidate">Redraws the view that draws the tooltip.</param>
        internal TooltipHelper(Action invalidate)
        {
            this.m_invalidate = invalidate;
        }

        #endregion

        #region Properties

        /// <summary>Gets the label that holds the text, its color and its font size.</summary>
        internal Label TooltipLabel { get; } = new Label();

        /// <summary>Gets or sets the background color of the tooltip.</summary>
        internal Color Background { get; set; } = Colors.White;

        /// <summary>Gets or sets the text color of the tooltip.</summary>
        internal Color TextColor
        {
            get => this.TooltipLabel.TextColor ?? Colors.Black;
            set => this.TooltipLabel.TextColor = value;
        }

        /// <summary>Gets or sets the font size of the tooltip text.</summary>
        internal double FontSize
        {
            get => this.TooltipLabel.FontSize;
            set => this.TooltipLabel.FontSize = value;
        }

        /// <summary>Gets or sets the space between the text and the edge of the tooltip.</summary>
        internal Thickness Padding { get; set; }

        /// <summary>Gets or sets the side of the target the tooltip is shown on.</summary>
        internal TooltipPosition Position { get; set; } = TooltipPosition.Top;

        /// <summary>Gets or sets the text of the tooltip.</summary>
        internal string Text
        {
            get => this.TooltipLabel.Text ?? string.Empty;
            set => this.TooltipLabel.Text = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the tooltip beside the target.
        /// </summary>
        /// <param name="frame">The frame of the view the tooltip is drawn on.</param>
        /// <param name="targetRect">The bounds of the target, in the coordinates of that view.</param>
        /// <param name="animate">Whether the tooltip hides itself after a short time.</param>
        internal void Show(Rect frame, Rect targetRect, bool animate)
        {
            this.m_frame = frame;
            this.m_targetRect = targetRect;
            this.m_isVisible = true;
            int showCount = ++this.m_showCount;
            this.m_invalidate();
            if (animate)
            {
                this.TooltipLabel.Dispatcher.DispatchDelayed(s_showDuration, () =>
                {
                    // A later Show keeps the tooltip for its own duration.
                    if (showCount == this.m_showCount)
                    {
                        this.m_isVisible = false;
                        this.m_invalidate();
                    }
                });
            }
        }

        /// <summary>
        /// Draws the tooltip, when shown, on the canvas.
        /// </summary>
        /// <param name="canvas">The canvas of the view.</param>
        internal void Draw(ICanvas canvas)
        {
            string text = this.Text;
            if (!this.m_isVisible || string.IsNullOrEmpty(text))
                return;

            float fontSize = (float)this.FontSize;
            SizeF textSize = canvas.GetStringSize(text, Microsoft.Maui.Graphics.Font.Default, fontSize);
            float width = textSize.Width + (float)(this.Padding.Left + this.Padding.Right);
            float height = textSize.Height + (float)(this.Padding.Top + this.Padding.Bottom);
            RectF bounds = this.GetTooltipBounds(width, height);

            canvas.SaveState();
            canvas.FillColor = this.Background;
            canvas.FillRoundedRectangle(bounds, 4);
            canvas.Font = Microsoft.Maui.Graphics.Font.Default;
            canvas.FontSize = fontSize;
            canvas.FontColor = this.TextColor;
            canvas.DrawString(text, bounds.X + (float)this.Padding.Left, bounds.Y + (float)this.Padding.Top, textSize.Width, textSize.Height,
                Microsoft.Maui.Graphics.HorizontalAlignment.Left, Microsoft.Maui.Graphics.VerticalAlignment.Center);
            canvas.RestoreState();
        }

        /// <summary>
        /// Places a tooltip of the given size beside the target and keeps it inside the frame.
        /// </summary>
        private RectF GetTooltipBounds(float width, float height)
        {
            Rect target = this.m_targetRect;
            double x, y;
            switch (this.Position)
            {
                case TooltipPosition.Bottom:
                    x = target.Center.X - width / 2;
                    y = target.Bottom + Gap;
                    break;
                case TooltipPosition.Left:
                    x = target.Left - width - Gap;
                    y = target.Center.Y - height / 2;
                    break;
                case TooltipPosition.Right:
                    x = target.Right + Gap;
                    y = target.Center.Y - height / 2;
                    break;
                case TooltipPosition.BelowLeft:
                    x = target.Right - width;
                    y = target.Bottom + Gap;
                    break;
                default:
                    x = target.Center.X - width / 2;
                    y = target.Top - height - Gap;
                    break;
            }

            x = Math.Clamp(x, 0, Math.Max(0, this.m_frame.Width - width));
            y = Math.Clamp(y, 0, Math.Max(0, this.m_frame.Height - height));
            return new RectF((float)x, (float)y, width, height);
        }

        #endregion
    }
}
