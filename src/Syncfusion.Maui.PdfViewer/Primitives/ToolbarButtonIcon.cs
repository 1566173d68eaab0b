/*
 * Builds the PDF viewer's toolbar buttons as a Border with a transparent stroke and a rounded
 * outline, whose content is a Grid. Depending on the constructor, the Grid holds a colored
 * ellipse, a single icon-font glyph, or a glyph paired with a second label. Each constructor first
 * runs the theme hooks, then builds its content, sets the 40-unit height from
 * ToolbarConstants.IconSize, and subscribes to PropertyChanging. That handler reacts to IsEnabled
 * and IsFocused just before they change, switching between half and full opacity. Icon colors are
 * read from ToolbarIconTextColor, a bindable property that OnControlThemeChanged links to a theme
 * resource.
 */
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Platform;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a custom button icon with a border, label or shape, and optional binding context.
    /// </summary>
    internal class ToolbarButtonIcon : Border, IThemeElement, IKeyboardListener
    {
        #region Fields

        /// <summary>
        /// Defines the text color of the toolbar icons.
        /// </summary>
        private static readonly BindableProperty ToolbarIconTextColorProperty =
           BindableProperty.Create(nameof(ToolbarIconTextColor), typeof(Color), typeof(ToolbarButtonIcon),
           Color.FromArgb("#49454F"), BindingMode.OneWay);

        #endregion

        #region Fields

        /// <summary>
        /// Holds the second text; only the two-text constructors assign it.
        /// </summary>
        private Label iconNameLabel;

        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the label that shows the icon.
        /// </summary>
        internal Label? IconLabel { get; set; }

        #endregion
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarButtonIcon"/> class.
        /// </summary>
        /// <param name="text">The text to initialize with.</param>
        /// <param name="color">The color to initialize with.</param>
        /// <param name="bindingContext">The binding context to set.</param>
        public ToolbarButtonIcon(string text = "", Color? color = null, object bindingContext = null)
        {
            // Runs before any read of ToolbarIconTextColor below. Until OnControlThemeChanged
            // links that property to a theme resource, it returns its declared default.
            this.ApplyDynamicStyles();
            Grid mainGrid = new Grid();
            if (bindingContext != null)
            {
                // The grid is later set as Content, so the ellipse and label created below inherit
                // this context, and their bindings resolve against the given object.
                this.BindingContext = bindingContext;
            }

            // A color with no text gives a filled swatch. Its fill follows the bound view model
            // rather than the color argument, which here only selects the branch.
            if (color != null && string.IsNullOrEmpty(text))
            {
                Ellipse ellipse = new Ellipse();
                if (bindingContext != null)
                {
                    // Text markup and sticky note settings bind the fill to Color; every other
                    // settings object binds it to FillColor.
                    if (bindingContext is TextMarkupAnnotationSettings or StickyNoteAnnotationSettings)
                    {
                        ellipse.SetBinding(Shape.FillProperty, BindingHelper.CreateBinding<SecondaryAnnotationToolbarViewModel, Color>("Color", item => item.Color, (item, value) => item.Color = value));
                    }
                    else
                    {
                        ellipse.SetBinding(Shape.FillProperty, BindingHelper.CreateBinding<SecondaryAnnotationToolbarViewModel, Color>("FillColor", item => item.FillColor, (item, value) => item.Color = value));
                    }
                }
                // The stroke is copied once from the current property value, so a later theme
                // change does not recolor this outline.
                ellipse.Stroke = this.ToolbarIconTextColor;
                ellipse.StrokeThickness = 2;
                // 24 plus an 8 margin on each side gives 40, the same as
                // ToolbarConstants.IconSize, so swatch buttons line up with glyph buttons.
                ellipse.HeightRequest = 24;
                ellipse.WidthRequest = 24;
                ellipse.Margin = 8;
                ellipse.HorizontalOptions = LayoutOptions.Center;
                ellipse.VerticalOptions = LayoutOptions.Center;
                mainGrid.Add(ellipse);
            }
            else if (color != null && !string.IsNullOrEmpty(text))
            {
                // A color together with text gives a ring: only Stroke is bound, to Color. With no
                // Fill set, the ellipse draws hollow.
                Ellipse ellipse = new Ellipse();
                if (color != null && !string.IsNullOrEmpty(text))
                {
                    if (bindingContext != null)
                    {
                        ellipse.SetBinding(Shape.StrokeProperty, BindingHelper.CreateBinding<SecondaryAnnotationToolbarViewModel, Color>("Color", item => item.Color, (item, value) => item.Color = value));
                    }
                }
                else
                {
                    ellipse.Stroke = this.ToolbarIconTextColor;
                }
                ellipse.StrokeThickness = 2;
                ellipse.HeightRequest = 24;
                ellipse.WidthRequest = 24;
                ellipse.Margin = 8;
                ellipse.HorizontalOptions = LayoutOptions.Center;
                ellipse.VerticalOptions = LayoutOptions.Center;
                mainGrid.Add(ellipse);
            }
            else
            {
                // Without a color, the text is drawn as a glyph from the MauiMaterialAssets icon
                // font.
                Label iconLabel = new Label();
                if (color != null && !string.IsNullOrEmpty(text))
                {
                    if (bindingContext != null)
                    {
                        iconLabel.SetBinding(Label.TextColorProperty, BindingHelper.CreateBinding<SecondaryAnnotationToolbarViewModel, Color>("Color", item => item.Color, (item, value) => item.Color = value));
                    }
                }
                else
                {
                    iconLabel.TextColor = this.ToolbarIconTextColor;
                }
                iconLabel.HeightRequest = ToolbarConstants.IconSize;
                iconLabel.Text = text;
                // Turning off auto scaling keeps the glyph at a fixed size under system text
                // scaling, so it stays inside the 40-unit box.
                iconLabel.FontAutoScalingEnabled = false;
                iconLabel.FontFamily = "MauiMaterialAssets";
                iconLabel.HorizontalOptions = LayoutOptions.Center;
                iconLabel.VerticalOptions = LayoutOptions.Center;
                iconLabel.BackgroundColor = Colors.Transparent;

                if (!text.Equals("\uE76D"))
                {
                    // Font 24 plus 8 padding above and below gives 8 + 24 + 8 = 40, the same as
                    // HeightRequest.
                    iconLabel.FontSize = 24;
                    iconLabel.Padding = new Thickness(8, 8, 8, 8);
                }
                else
                {
                    iconLabel.FontSize = 45;
                    iconLabel.HeightRequest = ToolbarConstants.IconSize;
                    iconLabel.WidthRequest = ToolbarConstants.IconSize;
                }
                mainGrid.Add(iconLabel);

            }

            this.HeightRequest = ToolbarConstants.IconSize;
            RoundRectangle boundary = new RoundRectangle();
            boundary.CornerRadius = 4;
            this.Stroke = Brush.Transparent;
            // For that same text the border shrinks to 32 by 32. A corner radius of 70 is more
            // than half of 32, so the outline becomes fully round. The -4 left padding shifts the
            // content left.
            if (text.Equals("\uE76D"))
            {
                this.HeightRequest = 32;
                this.WidthRequest = 32;
                this.Stroke = Colors.Transparent;
                boundary.CornerRadius = 70;
                this.VerticalOptions = LayoutOptions.Center;
                this.Padding = new Thickness(-4, 0, 0, 0);
            }
            this.StrokeShape = boundary;

            this.Content = mainGrid;
            // Of the three constructors, only this one registers the icon as a keyboard listener.
            this.AddKeyboardListener(this);
            this.PropertyChanging += MaterialButton_PropertyChanging;

        }

        /// <summary>
        /// These empty handlers satisfy IKeyboardListener; key input does not change this icon.
        /// </summary>
        public void OnKeyDown(KeyEventArgs args)
        {

        }

        public void OnKeyUp(KeyEventArgs args)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarButtonIcon"/> class.
        /// </summary>
        /// <param name="text">The text to initialize with.</param>
        /// <param name="text2">The second text to initialize with.</param>
        /// <param name="diff">The difference between the texts.</param>
        public ToolbarButtonIcon(string text, string text2, bool diff)
        {
            this.ApplyDynamicStyles();
            Grid mainGrid = new Grid();
            // The grid's 184 width leaves room for an 18-unit glyph plus the 143-wide name label
            // and their paddings.
            mainGrid.HeightRequest = ToolbarConstants.IconSize;
            mainGrid.WidthRequest = 184;
            var colDef = new ColumnDefinition();
            mainGrid.ColumnDefinitions.Add(colDef);
            HorizontalStackLayout horizStack = new HorizontalStackLayout();

            Label iconLabel = new Label
            {
                FontSize = 18,
                FontAutoScalingEnabled = false,
                HeightRequest = 18,
                TextColor = this.ToolbarIconTextColor,
                FontFamily = "MauiMaterialAssets",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Text = text,
            };
            // Stored in IconLabel so callers can reach and restyle the glyph after construction.
            IconLabel = iconLabel;

            this.iconNameLabel = new Label
            {
                FontSize = 16,
                FontAutoScalingEnabled = false,
                FontFamily = "Roboto",
                TextColor = this.ToolbarIconTextColor,
                Padding = new Thickness(8, 0, 0, 0),
                WidthRequest = ToolbarConstants.ToolBarButtonIconLabelWidthRequest,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = ToolbarConstants.IconSize,
                Text = text2
            };

            if (IconLabel != null)
            {
                // When diff is true, the glyph leads with 16 left padding and the name follows
                // with 12. Otherwise the name comes first, keeping its 8 left padding, and the
                // glyph goes on the right.
                if (diff)
                {
                    this.iconNameLabel.Padding = new Thickness(12, 0, 0, 0);
                    IconLabel.Padding = new Thickness(16, 0, 0, 0);
                    horizStack.Children.Add(IconLabel);
                    horizStack.Children.Add(this.iconNameLabel);
                }
                else
                {
                    horizStack.Children.Add(this.iconNameLabel);
                    horizStack.Children.Add(IconLabel);
                }
            }

            mainGrid.Add(horizStack);

            this.HeightRequest = ToolbarConstants.IconSize;
            RoundRectangle boundary = new RoundRectangle();
            boundary.CornerRadius = 4;
            this.Stroke = Brush.Transparent;
            this.StrokeShape = boundary;

            this.Content = mainGrid;
            this.PropertyChanging += MaterialButton_PropertyChanging;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarButtonIcon"/> class.
        /// </summary>
        /// <param name="text">The text to initialize with.</param>
        /// <param name="text2">The second text to initialize with.</param>
        public ToolbarButtonIcon(string text, string text2)
        {
            this.ApplyDynamicStyles();
            Grid mainGrid = new Grid();
            mainGrid.HeightRequest = ToolbarConstants.IconSize;
            // A compact 60-wide grid: a 40-unit glyph followed by a 16-unit second label, 56 in
            // total.
            mainGrid.WidthRequest = 60;
            var colDef = new ColumnDefinition();
            mainGrid.ColumnDefinitions.Add(colDef);
            HorizontalStackLayout horizStack = new HorizontalStackLayout();

            Label iconLabel = new Label
            {
                FontSize = 24,
                FontAutoScalingEnabled = false,
                HeightRequest = 40,
                WidthRequest = 40,
                Padding = new Thickness(8, 8, 0, 8),
                TextColor = this.ToolbarIconTextColor,
                FontFamily = "MauiMaterialAssets",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = text
            };

            IconLabel = iconLabel;

            // The second text also uses the icon font, so it renders as a small 16 by 16 glyph
            // rather than words.
            this.iconNameLabel = new Label
            {
                HeightRequest = 16,
                WidthRequest = 16,
                FontAutoScalingEnabled = false,
                TextColor = this.ToolbarIconTextColor,
                Padding = new Thickness(0, 0, 0, 0),
                FontFamily = "MauiMaterialAssets",
                VerticalOptions = LayoutOptions.Center,
                Text = text2
            };

            horizStack.Children.Add(IconLabel);
            horizStack.Children.Add(this.iconNameLabel);

            mainGrid.Children.Add(horizStack);

            this.HeightRequest = ToolbarConstants.IconSize;
            RoundRectangle boundary = new RoundRectangle();
            boundary.CornerRadius = 4;
            this.Stroke = Brush.Transparent;
            this.StrokeShape = boundary;

            this.Content = mainGrid;
            this.PropertyChanging += MaterialButton_PropertyChanging;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handles the PropertyChanging existing event of MaterialButton.
        /// Updates the button state based on property changes.
        /// </summary>
        /// <param name="sender">The sender object of the event.</param>
        /// <param name="e">Event argument of this event.</param>
        private void MaterialButton_PropertyChanging(object? sender, PropertyChangingEventArgs e)
        {
            // PropertyChanging fires before the new value is stored, so any property read in this
            // handler still holds its old value.
            switch (e.PropertyName)
            {
                case nameof(this.IsEnabled):
                    // A true IsEnabled here means the button is about to be disabled, so it dims
                    // to 0.5 opacity. A false value means it is being enabled, so it returns to 1.
                    if (this.IsEnabled)
                    {
                        this.ApplyDisabledStyle();
                    }
                    else
                    {
                        this.ApplyNormalStyle();
                    }

                    break;
                case nameof(this.IsFocused):
                    // A true IsFocused here means focus is about to be lost, so the normal style
                    // is restored. Gaining focus changes nothing.
                    if (this.IsFocused)
                    {
                        this.ApplyNormalStyle();
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Applies the normal style to the button.
        /// </summary>
        private void ApplyNormalStyle()
        {
            // Goes through DispatcherUtils.Dispatch, whereas ApplyDisabledStyle sets its values
            // directly on the calling thread.
            DispatcherUtils.Dispatch(this, () =>
            {
                this.BackgroundColor = Colors.Transparent;
                this.Opacity = 1;
            });
        }

        /// <summary>
        /// Applies the disabled style to the button.
        /// </summary>
        private void ApplyDisabledStyle()
        {
            this.BackgroundColor = Colors.Transparent;
            this.Opacity = 0.5;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the text color of the toolbar icons.
        /// </summary>
        internal Color ToolbarIconTextColor
        {
            // There is no setter. The value is the declared default until OnControlThemeChanged
            // ties the property to the "SfPdfViewerToolbarIconColor" resource.
            get => (Color)this.GetValue(ToolbarIconTextColorProperty);
        }

        #endregion

        #region IThemeElement implementation

        /// <summary>
        /// Initialize the dynamic styles using the theme manager.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            // Every constructor calls this first, under the "SfPdfViewerTheme" control key.
            this.InitializeThemeResources("SfPdfViewerTheme");
        }

        /// <summary>
        /// Applies the current theme of the control key to this icon.
        /// </summary>
        private void InitializeThemeResources(string controlKey)
        {
            ThemeElement.InitializeThemeResources(this, controlKey);
        }

        /// <summary>
        /// Method to obtain get value based on last changed property.
        /// </summary>
        /// <param name="oldTheme">Previous theme of the application.</param>
        /// <param name="newTheme">Present theme of the application.</param>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // The dynamic resource keeps ToolbarIconTextColor in step with the theme. Colors
            // already assigned to labels and ellipses in the constructors stay as they were.
            base.SetDynamicResource(ToolbarIconTextColorProperty, "SfPdfViewerToolbarIconColor");
        }

        /// <summary>
        /// Action to perform on theme property name changes.
        /// </summary>
        /// <param name="oldTheme">Specifies the old theme of the application.</param>
        /// <param name="newTheme">Specifies the new theme of the application.</param>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        #endregion
    }
}
