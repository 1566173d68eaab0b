/*
 * Draws a small rounded badge that shows the current page number in bold, with a divider and a
 * line reading the localized "of" plus the page count below it. The constructor builds the grid,
 * places it inside the border and sets a fixed size and colors. Callers update the text through
 * the two setter methods. Theme changes rebind the two color properties to resource keys.
 */
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Themes;
namespace Syncfusion.Maui.PdfViewer
{
    internal class PageCountLabelView : Border, IThemeElement
    {
        /// <summary>
        /// Default background used until a theme resource replaces it through
        /// OnControlThemeChanged.
        /// </summary>
        private static readonly BindableProperty PageCountLabelBackgroundColorProperty = BindableProperty.Create(nameof(PageCountLabelBackgroundColor), typeof(Color), typeof(PageCountLabelView), Color.FromArgb("#393D47"));

        /// <summary>
        /// Shared by both labels and the divider, so one theme key recolors all three.
        /// </summary>
        private static readonly BindableProperty PageCountLabelTextColorProperty = BindableProperty.Create(nameof(PageCountLabelTextColor), typeof(Color), typeof(PageCountLabelView), Color.FromArgb("#F4EFF4"));

        Grid? pageDialogGrid;

        Label? pageNumberLabel;

        Label? pageCountLabel;

        internal PageCountLabelView()
        {
            // Runs before InitializeComponent so any theme values it sets are in place before the
            // labels read the colors.
            this.ApplyDynamicStyles();
            this.InitializeComponent();
            // InitializeComponent always assigns the grid, so the null-forgiving operator holds
            // here.
            this.Content = this.pageDialogGrid!;
            this.HeightRequest = 64;
            this.WidthRequest = 70;
            this.HorizontalOptions = LayoutOptions.Center;
            this.VerticalOptions = LayoutOptions.Center;
            this.BackgroundColor = PageCountLabelBackgroundColor;
            this.StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(4)
            };
        }

        private void InitializeComponent()
        {
            this.pageDialogGrid = new Grid
            {
                Padding = 3,
                HeightRequest = 64,
                WidthRequest = 70,

                RowDefinitions =
                {
                    new RowDefinition { Height = 30 },
                    new RowDefinition { Height = 5 },
                    new RowDefinition { Height = 20 }
                }                
            };

            this.pageNumberLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = PageCountLabelTextColor,
                FontSize = 20,
                FontAutoScalingEnabled = false,
                FontAttributes = FontAttributes.Bold
            };
            this.pageDialogGrid.Add(this.pageNumberLabel, 0, 0);

            this.pageDialogGrid.Add(new BoxView
            {
                BackgroundColor = PageCountLabelTextColor,
                HeightRequest = 1,
                WidthRequest = 38,
                HorizontalOptions = LayoutOptions.FillAndExpand
            }, 0, 1);

            this.pageCountLabel = new Label
            {
                FontSize = 16,
                FontAutoScalingEnabled = false,
                TextColor = PageCountLabelTextColor,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            this.pageDialogGrid!.Add(this.pageCountLabel, 0, 2);
        }

        /// <summary>
        /// Defines the text of the page number label.
        /// </summary>
        /// <param name="pageNumber">The page number to be set as the label text.</param>
        public void SetPageNumberLabelText(int pageNumber)
        {
            // Ignored until InitializeComponent has created the label.
            if (this.pageNumberLabel != null)
                this.pageNumberLabel.Text = Convert.ToString(pageNumber);
        }

        /// <summary>
        /// Defines the text of the page count label.
        /// </summary>
        /// <param name="pageCount">The page count to be set as the label text.</param>
        public void SetPageCountLabelText(int pageCount)
        {
            // With a page count of 12, the label reads the localized "of" word, then a space, then
            // 12.
            if (this.pageCountLabel != null)
                this.pageCountLabel.Text = SfPdfViewerResources.GetLocalizedString("of") + " " + Convert.ToString(pageCount);
        }

        /// <summary>
        /// Gets the value of PageCountLabelBackgroundColorProperty bindable property.
        /// </summary>
        internal Color PageCountLabelBackgroundColor
        {
            get { return (Color)GetValue(PageCountLabelBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the value of PageCountLabelTextColorProperty bindable property.
        /// </summary>
        internal Color PageCountLabelTextColor
        {
            get { return (Color)GetValue(PageCountLabelTextColorProperty); }
        }

        /// <summary>
        /// Method to apply dynamic styles for the PDF Viewer control.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // The dynamic resource keeps the property in step with later theme switches, not just
            // the current one.
            this.SetDynamicResource(PageCountLabelBackgroundColorProperty, "SfPdfViewerPageCountLabelBackgroundColor");

            this.SetDynamicResource(PageCountLabelTextColorProperty, "SfPdfViewerPageCountLabelTextColor");
        }

        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {

        }
    }
}
