/*
 * Builds the horizontal match-case row shown under the mobile search bar. It holds a checkbox,
 * two-way bound to the search toolbar's IsMatchCase flag, and a localized, tail-truncated label
 * beside it. The constructor first initializes theme resources, then reads the themed label color
 * and background into the views, and finally stacks the checkbox before the label. Whenever the
 * label resizes, the viewer's match-case layout has its left margin shifted so that the offset
 * tracks the row's current total width. OnControlThemeChanged links the four color properties to
 * theme resource keys.
 */
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Themes;
using static Microsoft.Maui.Controls.Button;
using ContentView = Microsoft.Maui.Controls.ContentView;
using Location = Microsoft.Maui.Graphics.Point;

namespace Syncfusion.Maui.PdfViewer
{
    internal class MatchCaseToolbar : StackLayout, IThemeElement
    {
        /// <summary>
        /// Text for Match case 
        /// </summary>
        private string matchcaseText;

        /// <summary>
        /// Gets the color used for the match case label text.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color MatchcaseLabelTextColor => (Microsoft.Maui.Graphics.Color)GetValue(MatchcaseLabelTextColorProperty);

        /// <summary>
        /// Gets the background color of the match case toolbar.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color MatchcaseToolbarBackgroundColor => (Microsoft.Maui.Graphics.Color)GetValue(MatchcaseToolbarBackgroundColorProperty);


        #region Construct and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchCaseToolbar"/> class.
        /// </summary>
        /// <param name="pdfViewer">Defines the pdfViewer for this new instance of MatchCaseToolbar.</param>
        public MatchCaseToolbar(SfPdfViewer pdfViewer)
        {
            // Falls back to the English text when the resource lookup returns null.
            matchcaseText = SfPdfViewerResources.GetLocalizedString("MatchCase") ?? "Match Case";
            // Theme resources are set up before the color properties are read further down, and
            // those reads take whatever values are current at that point.
            ApplyDynamicStyles();
            // The checkbox binding below resolves IsMatchCase against this search toolbar
            // instance, so ticking the box changes the search setting and a change there updates
            // the box.
            BindingContext = pdfViewer.SearchToolbarViewMobile;
            SfCheckBox matchCaseCheckBox = new SfCheckBox()
            {
                HeightRequest = 40,
                WidthRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(8, 8, 4, 8),
            };
            // Two-way binding: the getter and setter lambdas read and write IsMatchCase on the
            // SearchToolbar context.
            matchCaseCheckBox.SetBinding(SfCheckBox.IsCheckedProperty,
              Core.Internals.BindingHelper.CreateBinding<SearchToolbar, bool>(nameof(SearchToolbar.IsMatchCase), (viewModel) => viewModel.IsMatchCase, (viewModel, value) => viewModel.IsMatchCase = value, bindingMode: BindingMode.TwoWay));

            Label matchCaseLabel = new Label
            {
                Text = matchcaseText,
                FontAutoScalingEnabled = false,
                HeightRequest = 25,
                FontSize = 16,
                FontFamily = "Roboto",
                Margin = new Thickness(0, 16, 16, 15),
                MaximumWidthRequest = 312,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = this.MatchcaseLabelTextColor,
            };

            // Width already subtracted from the layout's left margin; it starts at 0, so the first
            // resize subtracts the full row width.
            double appliedWidth = 0;
            matchCaseLabel.SizeChanged += (sender, e) =>
            {
                // Sum of both children's rendered widths and horizontal margins, e.g. a 100-wide
                // label (margins 0 and 16) plus a 40-wide checkbox (margins 8 and 4) gives 168.
                double totalWidth = matchCaseLabel.Width + matchCaseLabel.Margin.Left + matchCaseLabel.Margin.Right +
                matchCaseCheckBox.Width + matchCaseCheckBox.Margin.Left + matchCaseCheckBox.Margin.Right;

                if (pdfViewer.MatchCaseToolbarLayoutMobile != null)
                {
                    Thickness currentMargin = pdfViewer.MatchCaseToolbarLayoutMobile!.Margin;
                    // Moves the margin by the difference from the last applied width: a first
                    // event with 168 shifts it by -168, and if the label then grows to 120 the
                    // total is 188, so the shift is 168 - 188 = -20, a net -188. When the layout
                    // is null nothing is applied and appliedWidth keeps its old value.
                    pdfViewer.MatchCaseToolbarLayoutMobile!.Margin = new Thickness(currentMargin.Left + appliedWidth - totalWidth, currentMargin.Top, currentMargin.Right, currentMargin.Bottom);
                    appliedWidth = totalWidth;
                }

            };

            this.HeightRequest = 56;
            // Background takes the color value current after theme initialization; it is an
            // assignment, not a binding.
            this.Background = this.MatchcaseToolbarBackgroundColor;

            this.Orientation = StackOrientation.Horizontal;
            this.Children.Add(matchCaseCheckBox);
            this.Children.Add(matchCaseLabel);
        }

        #endregion

        #region DynamicResourse

        #region Static Field
        /// <summary>
        /// Default colors used when no theme resource is supplied; the properties are private and
        /// are read through the getters above or linked to theme keys in OnControlThemeChanged.
        /// </summary>
        static readonly BindableProperty MatchcaseLabelTextColorProperty =
            BindableProperty.Create("MatchcaseLabelTextColor", typeof(Microsoft.Maui.Graphics.Color), typeof(StampListView), Microsoft.Maui.Graphics.Color.FromArgb("#49454F"), BindingMode.OneWay);

        static readonly BindableProperty MatchcaseToolbarBackgroundColorProperty =
            BindableProperty.Create("MatchcaseToolbarBackgroundColor", typeof(Microsoft.Maui.Graphics.Color), typeof(StampListView), Microsoft.Maui.Graphics.Color.FromArgb("#EEE8F4"), BindingMode.OneWay);
        
        static readonly BindableProperty MatchcaseLabelCheckBoxNormalColorProperty =
            BindableProperty.Create("MatchcaseLabelCheckBoxNormalColor", typeof(Microsoft.Maui.Graphics.Color), typeof(StampListView), Microsoft.Maui.Graphics.Color.FromArgb("#302D38"), BindingMode.OneWay);

        static readonly BindableProperty MatchcaseLabelCheckboxIsCheckedColorProperty =
            BindableProperty.Create("MatchcaseLabelCheckboxIsCheckedColor", typeof(Microsoft.Maui.Graphics.Color), typeof(StampListView), Microsoft.Maui.Graphics.Color.FromArgb("#302D38"), BindingMode.OneWay);
        #endregion

        #region Methods
        private void ApplyDynamicStyles()
        {
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldValue, string newValue)
        {
            // Each SetDynamicResource call links a property to a theme dictionary key, so its
            // value follows that resource when it changes.
            this.SetDynamicResource(MatchcaseLabelTextColorProperty, "SfPdfViewerMatchcaseLabelTextColor");
            this.SetDynamicResource(MatchcaseToolbarBackgroundColorProperty, "SfPdfViewerMatchcaseToolbarBackgroundColor");
            this.SetDynamicResource(MatchcaseLabelCheckBoxNormalColorProperty, "SfPdfViewerMatchcaseLabelCheckBoxNormalColor");
            this.SetDynamicResource(MatchcaseLabelCheckboxIsCheckedColorProperty, "SfPdfViewerMatchcaseLabelCheckboxIsCheckedColor");
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldValue, string newValue)
        {
        }
        #endregion

        #endregion
    }
}
