using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a sheet that rises from the bottom over a dimmed background; dragging its handle down or
    /// tapping the background hides it.
    /// </summary>
    internal class SwipeUpView : Grid, ITouchListener
    {
        #region Fields

        private const double HandleAreaHeight = 40;

        private Border? m_sheet;

        private Point m_pressedPoint;

        private bool m_isDragging;

        private bool m_isPressedOutside;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SwipeUpView"/> class.
        /// </summary>
        internal SwipeUpView()
        {
            this.BackgroundColor = Color.FromRgba(72, 70, 73, 80);
            this.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            this.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            this.AddTouchListener(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Puts the content in the sheet, under its drag handle, and adds the sheet to the host.
        /// </summary>
        /// <param name="content">The content of the sheet.</param>
        /// <param name="host">The layout that holds the sheet.</param>
        internal void AddContent(View content, Layout host)
        {
            Grid sheetContent = new Grid { RowSpacing = 0 };
            sheetContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(HandleAreaHeight) });
            sheetContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            Border handle = new Border
            {
                WidthRequest = 32,
                HeightRequest = 4,
                BackgroundColor = Color.FromArgb("#79747E"),
                StrokeThickness = 0,
                StrokeShape = new RoundRectangle { CornerRadius = 2 },
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            sheetContent.Children.Add(handle);
            Grid.SetRow(content, 1);
            sheetContent.Children.Add(content);

            this.m_sheet = new Border
            {
                StrokeThickness = 0,
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(28, 28, 0, 0) },
                BackgroundColor = content.BackgroundColor,
                Content = sheetContent,
            };
            Grid.SetRow(this.m_sheet, 1);
            host.Children.Add(this.m_sheet);
        }

        /// <summary>
        /// Moves the sheet with a drag that starts on its handle, and hides the view when the sheet is dragged
        /// down by a third of its height or the background is tapped.
        /// </summary>
        /// <param name="e">The pointer event.</param>
        public void OnTouch(Syncfusion.Maui.Core.Internals.PointerEventArgs e)
        {
            Border? sheet = this.m_sheet;
            if (sheet == null)
                return;

            switch (e.Action)
            {
                case PointerActions.Pressed:
                    this.m_pressedPoint = e.TouchPoint;
                    Rect sheetBounds = sheet.Bounds;
                    this.m_isPressedOutside = !sheetBounds.Contains(e.TouchPoint);
                    this.m_isDragging = !this.m_isPressedOutside && e.TouchPoint.Y - sheetBounds.Y <= HandleAreaHeight;
                    break;
                case PointerActions.Moved:
                    if (this.m_isDragging)
                        sheet.TranslationY = Math.Max(0, e.TouchPoint.Y - this.m_pressedPoint.Y);
                    break;
                case PointerActions.Released:
                    if (this.m_isDragging)
                    {
                        if (sheet.TranslationY > sheet.Height / 3)
                            this.IsVisible = false;
                        sheet.TranslationY = 0;
                    }
                    else if (this.m_isPressedOutside && !sheet.Bounds.Contains(e.TouchPoint))
                    {
                        this.IsVisible = false;
                    }

                    this.m_isDragging = false;
                    this.m_isPressedOutside = false;
                    break;
                case PointerActions.Cancelled:
                    sheet.TranslationY = 0;
                    this.m_isDragging = false;
                    this.m_isPressedOutside = false;
                    break;
            }
        }

        #endregion
    }
}
