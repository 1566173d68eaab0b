/*
 * Holds the colors, border thicknesses, font sizes and corner radii used to style a message
 * dialog: its OK, Cancel and close buttons, its title and description text, and its frame. Each
 * setting is a private bindable property with a built-in default. The constructor registers the
 * instance with the theme system under the "SfPdfViewerTheme" key. OnControlThemeChanged ties
 * every property to a named dynamic resource, so values from a loaded theme dictionary replace the
 * defaults. Internal read-only getters expose the current OK button, close button and dialog
 * values; the Cancel button properties are bound the same way but have no getters here.
 */
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Extends MessageDialog, so the theme values live on the dialog object itself through GetValue
    /// and SetDynamicResource rather than on a separate holder. IThemeElement supplies the two
    /// theme-change callbacks below.
    /// </summary>
    internal class MessageDialogThemeSettings : MessageDialog, IThemeElement
    {
        /// <summary>
        /// Each getter reads the current value of its bindable property and casts it to the
        /// declared type. Before any resource is attached, this returns the default passed to
        /// BindableProperty.Create: here 103, 80, 164, fully opaque.
        /// </summary>
        internal Color OkButtonTextColor => (Color)GetValue(OkButtonTextColorProperty);

        /// <summary>
        /// Normal, hover, pressed and disabled states each have their own property. Choosing which
        /// state's value to use is left to the code that reads these getters.
        /// </summary>
        internal Color OkButtonHoverTextColor => (Color)GetValue(OkButtonHoverTextColorProperty); 

        internal Color OkButtonPressedTextColor => (Color)GetValue(OkButtonPressedTextColorProperty); 

        /// <summary>
        /// Defaults to 28, 27, 31 with alpha 97 of 255, about 38 percent opacity, so disabled text
        /// appears faded against the dialog background.
        /// </summary>
        internal Color OkButtonDisabledTextColor => (Color)GetValue(OkButtonDisabledTextColorProperty);

        /// <summary>
        /// All four OK border colors default to Colors.Transparent, so no border shows until a
        /// theme supplies a visible color.
        /// </summary>
        internal Color OkButtonBorderColor
        {
            get
            {
                return (Color)GetValue(OkButtonBorderColorProperty);
            }
        }

        internal Color OkButtonHoverBorderColor
        {
            get
            {
                return (Color)GetValue(OkButtonHoverBorderColorProperty);
            }
        }

        internal Color OkButtonPressedBorderColor
        {
            get
            {
                return (Color)GetValue(OkButtonPressedBorderColorProperty);
            }
        }

        internal Color OkButtonDisabledBorderColor
        {
            get
            {
                return (Color)GetValue(OkButtonDisabledBorderColorProperty);
            }
        }

        /// <summary>
        /// The OK border thicknesses default to 0.0 in every state. Combined with the transparent
        /// border colors, the OK button has no drawn outline by default.
        /// </summary>
        internal double OkButtonBorderThickness
        {
            get
            {
                return (double)GetValue(OkButtonBorderThicknessProperty);
            }
        }

        internal double OkButtonHoverBorderThickness
        {
            get
            {
                return (double)GetValue(OkButtonHoverBorderThicknessProperty);
            }
        }

        internal double OkButtonPressedBorderThickness
        {
            get
            {
                return (double)GetValue(OkButtonPressedBorderThicknessProperty);
            }
        }

        internal double OkButtonDisabledBorderThickness
        {
            get
            {
                return (double)GetValue(OkButtonDisabledBorderThicknessProperty);
            }
        }

        /// <summary>
        /// The normal OK background defaults to transparent. Only the hover and pressed states get
        /// a tinted default, so the button shows a fill only while it is being interacted with.
        /// </summary>
        internal Color OkButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue(OkButtonBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Defaults to 103, 80, 164 at alpha 20 of 255, roughly 8 percent, giving a light tint on
        /// hover.
        /// </summary>
        internal Color OkButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue(OkButtonHoverBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Defaults to the same color at alpha 31 of 255, roughly 12 percent, so a pressed button
        /// looks slightly darker than a hovered one.
        /// </summary>
        internal Color OkButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue(OkButtonPressedBackgroundColorProperty);
            }
        }

        internal Color OkButtonDisabledBackgroundColor
        {
            get
            {
                return (Color)GetValue(OkButtonDisabledBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Font size and corner radius have a single normal value each, not one per state, and the
        /// theme binds only a "Normal" key for them.
        /// </summary>
        internal double OkButtonFontSize
        {
            get
            {
                return (double)GetValue(OkButtonFontSizeProperty);
            }
        }

        /// <summary>
        /// Defaults to 20. This is a single double, so all four corners receive the same radius
        /// when it is applied.
        /// </summary>
        internal double OkButtonCornerRadius
        {
            get
            {
                return (double)GetValue(OkButtonCornerRadiusProperty);
            }
        }

        /// <summary>
        /// The close button has normal, hover and pressed values but no disabled variant, unlike
        /// the OK button. All its border colors default to transparent.
        /// </summary>
        internal Color CloseButtonIconBorderColor
        {
            get
            {
                return (Color)GetValue(CloseButtonIconBorderColorProperty);
            }
        }

        internal Color CloseButtonHoverIconBorderColor
        {
            get
            {
                return (Color)GetValue(CloseButtonHoverIconBorderColorProperty);
            }
        }

        internal Color CloseButtonPressedIconBorderColor
        {
            get
            {
                return (Color)GetValue(CloseButtonPressedIconBorderColorProperty);
            }
        }

        /// <summary>
        /// Defaults to 0.0 in all three states, so the close button has no outline unless a theme
        /// sets these thicknesses.
        /// </summary>
        internal double CloseButtonIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonIconBorderThicknessProperty);
            }
        }

        internal double CloseButtonHoverIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonHoverIconBorderThicknessProperty);
            }
        }

        internal double CloseButtonPressedIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonPressedIconBorderThicknessProperty);
            }
        }

        /// <summary>
        /// As with the OK button, the normal close background is transparent, while hover and
        /// pressed use the 20 and 31 alpha tints of the same color.
        /// </summary>
        internal Color CloseButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonBackgroundColorProperty);
            }
        }

        internal Color CloseButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonHoverBackgroundColorProperty);
            }
        }

        internal Color CloseButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonPressedBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Defaults to 14, matching the OK and Cancel button font sizes.
        /// </summary>
        internal double CloseButtonFontSize
        {
            get
            {
                return (double)GetValue(CloseButtonFontSizeProperty);
            }
        }

        /// <summary>
        /// All three icon foreground defaults use the hex string "#6750A4". This is the same color
        /// as the 103, 80, 164 used for button text, since hex 67, 50 and A4 equal 103, 80 and 164.
        /// </summary>
        internal Color CloseButtonIconForegroundColor => (Color)GetValue(CloseButtonIconForegroundColorProperty);

        internal Color CloseButtonHoverIconForegroundColor => (Color)GetValue(CloseButtonHoverIconForegroundColorProperty);

        internal Color CloseButtonPressedIconForegroundColor => (Color)GetValue(CloseButtonPressedIconForegroundColorProperty);

        /// <summary>
        /// Defaults to 18, larger than the 14 used for the description and the buttons, so the
        /// title stands out.
        /// </summary>
        internal double DialogTitleFontSize
        {
            get
            {
                return (double)GetValue(DialogTitleFontSizeProperty);
            }
        }

        /// <summary>
        /// Defaults to "#1C1B1F", which has the same RGB components as the disabled text color 28,
        /// 27, 31 but at full opacity here.
        /// </summary>
        internal Color DialogTitleTextColor => (Color)GetValue(DialogTitleTextColorProperty);

        internal double DialogDescriptionFontSize
        {
            get
            {
                return (double)GetValue(DialogDescriptionFontSizeProperty);
            }
        }

        /// <summary>
        /// Defaults to "#49454F", a separate color from the title text.
        /// </summary>
        internal Color DialogDescriptionTextColor => (Color)GetValue(DialogDescriptionTextColorProperty);

        /// <summary>
        /// Defaults to 28, the largest radius in this class, above the 20 used for the buttons.
        /// </summary>
        internal double DialogCornerRadius
        {
            get
            {
                return (double)GetValue(DialogCornerRadiusProperty);
            }
        }

        /// <summary>
        /// Defaults to "#F3EDF7". The six-digit hex form carries no alpha, so the color is opaque.
        /// </summary>
        internal Color DialogBackgroundColor
        {
            get
            {
                return (Color)GetValue(DialogBackgroundColorProperty);
            }
        }

        /// <summary>
        /// The dialog border color defaults to transparent and its thickness to 0.0, so the frame
        /// has no visible outline by default.
        /// </summary>
        internal Color DialogBorderColor
        {
            get
            {
                return (Color)GetValue(DialogBorderColorProperty);
            }
        }

        internal double DialogBorderThickness
        {
            get
            {
                return (double)GetValue(DialogBorderThicknessProperty);
            }
        }

        /// <summary>
        /// Each field creates a bindable property owned by this type. The first argument is the
        /// property name, followed by the value type, the owner type and the default value. The
        /// default is what GetValue returns until a dynamic resource supplies a value.
        /// </summary>
        private static readonly BindableProperty OkButtonTextColorProperty = BindableProperty.Create("OkButtonTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgb(103, 80, 164));

        private static readonly BindableProperty OkButtonHoverTextColorProperty = BindableProperty.Create("OkButtonHoverTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgb(103, 80, 164));

        private static readonly BindableProperty OkButtonPressedTextColorProperty = BindableProperty.Create("OkButtonPressedTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgb(103, 80, 164));

        /// <summary>
        /// FromRgba with int arguments takes each channel in the range 0 to 255. The fourth
        /// argument is alpha, so 97 gives partial transparency rather than a near-opaque color.
        /// </summary>
        private static readonly BindableProperty OkButtonDisabledTextColorProperty = BindableProperty.Create("OkButtonDisabledTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgba(28, 27, 31, 97));

        private static readonly BindableProperty OkButtonBorderColorProperty = BindableProperty.Create("OkButtonBorderColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty OkButtonHoverBorderColorProperty = BindableProperty.Create("OkButtonHoverBorderColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty OkButtonPressedBorderColorProperty = BindableProperty.Create("OkButtonPressedBorderColor", typeof(Color),typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty OkButtonDisabledBorderColorProperty = BindableProperty.Create("OkButtonDisabledBorderColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        /// <summary>
        /// The explicit (double) casts on 0.0, 14, 20 and 28 keep the boxed defaults as doubles.
        /// This matters because the getters unbox them with (double), which would fail on a boxed
        /// int.
        /// </summary>
        private static readonly BindableProperty OkButtonBorderThicknessProperty = BindableProperty.Create("OkButtonBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty OkButtonHoverBorderThicknessProperty = BindableProperty.Create("OkButtonHoverBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty OkButtonPressedBorderThicknessProperty = BindableProperty.Create("OkButtonPressedBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty OkButtonDisabledBorderThicknessProperty = BindableProperty.Create("OkButtonDisabledBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty OkButtonBackgroundColorProperty = BindableProperty.Create("OkButtonBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        /// <summary>
        /// Alpha 20 out of 255 is about 0.08. The same 103, 80, 164 base is reused for the OK,
        /// Cancel and close hover backgrounds.
        /// </summary>
        private static readonly BindableProperty OkButtonHoverBackgroundColorProperty = BindableProperty.Create("OkButtonHoverBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgba(103, 80, 164, 20));

        private static readonly BindableProperty OkButtonPressedBackgroundColorProperty = BindableProperty.Create("OkButtonPressedBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgba(103, 80, 164, 31));

        private static readonly BindableProperty OkButtonDisabledBackgroundColorProperty = BindableProperty.Create("OkButtonDisabledBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        /// <summary>
        /// Declared type and default are both double, so the (double) unboxing in OkButtonFontSize
        /// matches the stored default of 14.
        /// </summary>
        private static readonly BindableProperty OkButtonFontSizeProperty = BindableProperty.Create("OkButtonFontSize", typeof(double), typeof(MessageDialogThemeSettings),(double)14);

        private static readonly BindableProperty OkButtonCornerRadiusProperty = BindableProperty.Create("OkButtonCornerRadius", typeof(double), typeof(MessageDialogThemeSettings),(double)20);

        /// <summary>
        /// The Cancel button properties mirror the OK button's defaults one for one: the same text
        /// colors, transparent borders, zero thicknesses, the same hover and pressed tints, font
        /// size 14 and corner radius 20.
        /// </summary>
        private static readonly BindableProperty CancelButtonTextColorProperty = BindableProperty.Create("CancelButtonTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgb(103, 80, 164));

        private static readonly BindableProperty CancelButtonHoverTextColorProperty = BindableProperty.Create("CancelButtonHoverTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgb(103, 80, 164));

        private static readonly BindableProperty CancelButtonPressedTextColorProperty = BindableProperty.Create("CancelButtonPressedTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgb(103, 80, 164));

        /// <summary>
        /// The disabled text color is the same 28, 27, 31 at alpha 97 that the OK button uses, so
        /// both buttons fade alike when disabled.
        /// </summary>
        private static readonly BindableProperty CancelButtonDisabledTextColorProperty = BindableProperty.Create("CancelButtonDisabledTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgba(28, 27, 31, 97));

        private static readonly BindableProperty CancelButtonBorderColorProperty = BindableProperty.Create("CancelButtonBorderColor", typeof(Color), typeof(MessageDialogThemeSettings),Colors.Transparent);

        private static readonly BindableProperty CancelButtonHoverBorderColorProperty = BindableProperty.Create("CancelButtonHoverBorder", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonPressedBorderColorProperty = BindableProperty.Create("CancelButtonPressedBorderColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonDisabledBorderColorProperty = BindableProperty.Create("CancelButtonDisabledBorderColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonBorderThicknessProperty = BindableProperty.Create("CancelButtonBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty CancelButtonHoverBorderThicknessProperty = BindableProperty.Create("CancelButtonHoverBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty CancelButtonPressedBorderThicknessProperty = BindableProperty.Create("CancelButtonPressedBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty CancelButtonDisabledBorderThicknessProperty = BindableProperty.Create("CancelButtonDisabledBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        /// <summary>
        /// As with the OK button, the normal Cancel background is transparent, with tinted defaults
        /// only for hover and pressed.
        /// </summary>
        private static readonly BindableProperty CancelButtonBackgroundColorProperty = BindableProperty.Create("CancelButtonBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings),Colors.Transparent);

        private static readonly BindableProperty CancelButtonHoverBackgroundColorProperty = BindableProperty.Create("CancelButtonHoverBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgba(103, 80, 164, 20));

        private static readonly BindableProperty CancelButtonPressedBackgroundColorProperty = BindableProperty.Create("CancelButtonPressedBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgba(103, 80, 164, 31));

        private static readonly BindableProperty CancelButtonDisabledBackgroundColorProperty = BindableProperty.Create("CancelButtonDisabledBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonFontSizeProperty = BindableProperty.Create("CancelButtonFontSize", typeof(double), typeof(MessageDialogThemeSettings),(double)14);

        private static readonly BindableProperty CancelButtonCornerRadiusProperty = BindableProperty.Create("CancelButtonCornerRadius", typeof(double), typeof(MessageDialogThemeSettings),(double)20);

        /// <summary>
        /// The close button properties cover icon border, background, font size and icon foreground
        /// in normal, hover and pressed states. None of them has a disabled variant.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconBorderColorProperty = BindableProperty.Create("CloseButtonIconBorderColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CloseButtonHoverIconBorderColorProperty = BindableProperty.Create("CloseButtonHoverIconBorder", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CloseButtonPressedIconBorderColorProperty = BindableProperty.Create("CloseButtonPressedIconBorderColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        /// <summary>
        /// The close button icon border thicknesses all default to 0.0, matching the OK and Cancel
        /// buttons.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconBorderThicknessProperty = BindableProperty.Create("CloseButtonIconBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty CloseButtonHoverIconBorderThicknessProperty = BindableProperty.Create("CloseButtonHoverIconBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty CloseButtonPressedIconBorderThicknessProperty = BindableProperty.Create("CloseButtonPressedIconBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        private static readonly BindableProperty CloseButtonBackgroundColorProperty = BindableProperty.Create("CloseButtonBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        /// <summary>
        /// The hover and pressed close button backgrounds reuse the 20 and 31 alpha tints from the
        /// other two buttons.
        /// </summary>
        private static readonly BindableProperty CloseButtonHoverBackgroundColorProperty = BindableProperty.Create("CloseButtonHoverBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgba(103, 80, 164, 20));

        private static readonly BindableProperty CloseButtonPressedBackgroundColorProperty = BindableProperty.Create("CloseButtonPressedBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromRgba(103, 80, 164, 31));

        private static readonly BindableProperty CloseButtonFontSizeProperty = BindableProperty.Create("CloseButtonFontSize", typeof(double), typeof(MessageDialogThemeSettings),(double)14);

        /// <summary>
        /// Color.FromArgb with a six-digit hex string parses it as red, green and blue with full
        /// opacity, despite the "Argb" in the method name.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconForegroundColorProperty = BindableProperty.Create("CloseButtonIconForegroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromArgb("#6750A4"));

        private static readonly BindableProperty CloseButtonHoverIconForegroundColorProperty = BindableProperty.Create("CloseButtonHoverIconForegroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromArgb("#6750A4"));

        private static readonly BindableProperty CloseButtonPressedIconForegroundColorProperty = BindableProperty.Create("CloseButtonPressedIconForegroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromArgb("#6750A4"));

        /// <summary>
        /// The dialog-level properties below set title and description font and color, plus the
        /// frame's corner radius, background, border color and thickness.
        /// </summary>
        private static readonly BindableProperty DialogTitleFontSizeProperty = BindableProperty.Create("DialogTitleFontSize", typeof(double), typeof(MessageDialogThemeSettings),(double)18);

        private static readonly BindableProperty DialogTitleTextColorProperty = BindableProperty.Create("DialogTitleTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromArgb("#1C1B1F"));

        private static readonly BindableProperty DialogDescriptionFontSizeProperty = BindableProperty.Create("DialogDescriptionFontSize", typeof(double), typeof(MessageDialogThemeSettings),(double)14);

        private static readonly BindableProperty DialogDescriptionTextColorProperty = BindableProperty.Create("DialogDescriptionTextColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromArgb("#49454F"));

        /// <summary>
        /// The dialog corner radius default of 28 is larger than the button radius of 20.
        /// </summary>
        private static readonly BindableProperty DialogCornerRadiusProperty = BindableProperty.Create("DialogCornerRadius", typeof(double), typeof(MessageDialogThemeSettings),(double)28);

        private static readonly BindableProperty DialogBackgroundColorProperty = BindableProperty.Create("DialogBackgroundColor", typeof(Color), typeof(MessageDialogThemeSettings), Color.FromArgb("#F3EDF7"));

        /// <summary>
        /// Paired with DialogBorderThicknessProperty's 0.0 default, this leaves the dialog frame
        /// without a drawn border unless a theme supplies both values.
        /// </summary>
        private static readonly BindableProperty DialogBorderColorProperty = BindableProperty.Create("DialogBorderColor", typeof(Color), typeof(MessageDialogThemeSettings), Colors.Transparent);

        private static readonly BindableProperty DialogBorderThicknessProperty = BindableProperty.Create("DialogBorderThickness", typeof(double), typeof(MessageDialogThemeSettings), (double)0.0);

        #region Constructor
        /// <summary>
        /// Construction registers the dialog with the theme system before any other setup. The
        /// resource bindings themselves are attached only in OnControlThemeChanged, not here.
        /// </summary>
        public MessageDialogThemeSettings()
        {
            // "SfPdfViewerTheme" is the key this element is registered under. Every resource key
            // bound below shares the "SfPdfViewer" prefix.
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }
        #endregion

        #region Interface

        /// <summary>
        /// This is the IThemeElement callback for common theme changes. It is empty, so only
        /// OnControlThemeChanged affects these settings.
        /// </summary>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// This method points each bindable property at a resource key, so its value follows
        /// whatever the active resource dictionaries hold under that key. The same keys are bound
        /// whatever strings arrive in oldTheme and newTheme; the loaded theme decides the values.
        /// Until a binding here finds its key, the property keeps its Create default.
        /// </summary>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Keys follow a naming pattern: prefix, then state (Normal, Hover, Pressed or
            // Disabled), then "Dialog", then the part and the setting. For example, the hover text
            // color of the OK button becomes "SfPdfViewerHoverDialogOkButtonTextColor".
            SetDynamicResource(OkButtonTextColorProperty, "SfPdfViewerNormalDialogOkButtonTextColor");
            SetDynamicResource(OkButtonHoverTextColorProperty, "SfPdfViewerHoverDialogOkButtonTextColor");
            SetDynamicResource(OkButtonPressedTextColorProperty, "SfPdfViewerPressedDialogOkButtonTextColor");
            SetDynamicResource(OkButtonDisabledTextColorProperty, "SfPdfViewerDisabledDialogOkButtonTextColor");
            // Background keys are bound for all four OK button states, so a theme can give the
            // normal state a fill even though its built-in default is transparent.
            SetDynamicResource(OkButtonBackgroundColorProperty, "SfPdfViewerNormalDialogOkButtonBackgroundColor");
            SetDynamicResource(OkButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogOkButtonBackgroundColor");
            SetDynamicResource(OkButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogOkButtonBackgroundColor");
            SetDynamicResource(OkButtonDisabledBackgroundColorProperty, "SfPdfViewerDisabledDialogOkButtonBackgroundColor");
            SetDynamicResource(OkButtonBorderColorProperty, "SfPdfViewerNormalDialogOkButtonBorderColor");
            SetDynamicResource(OkButtonHoverBorderColorProperty, "SfPdfViewerHoverDialogOkButtonBorderColor");
            SetDynamicResource(OkButtonPressedBorderColorProperty, "SfPdfViewerPressedDialogOkButtonBorderColor");
             SetDynamicResource(OkButtonDisabledBorderColorProperty, "SfPdfViewerDisabledDialogOkButtonBorderColor");
            // Thickness keys are bound per state. A theme can therefore show an outline on hover
            // or press only, while the normal state stays at zero.
            SetDynamicResource(OkButtonBorderThicknessProperty, "SfPdfViewerNormalDialogOkButtonBorderThickness");
            SetDynamicResource(OkButtonHoverBorderThicknessProperty, "SfPdfViewerHoverDialogOkButtonBorderThickness");
            SetDynamicResource(OkButtonPressedBorderThicknessProperty, "SfPdfViewerPressedDialogOkButtonBorderThickness");
            SetDynamicResource(OkButtonDisabledBorderThicknessProperty, "SfPdfViewerDisabledDialogOkButtonBorderThickness");
            // Font size and corner radius are bound only under "Normal" keys, which matches their
            // single properties.
            SetDynamicResource(OkButtonFontSizeProperty, "SfPdfViewerNormalDialogOkButtonFontSize");
            SetDynamicResource(OkButtonCornerRadiusProperty, "SfPdfViewerNormalDialogOkButtonCornerRadius");
            // The Cancel button is bound with the same key pattern as the OK button, using
            // "CancelButton" in place of "OkButton". The two buttons can therefore be themed
            // independently even though their defaults are identical.
            SetDynamicResource(CancelButtonTextColorProperty, "SfPdfViewerNormalDialogCancelButtonTextColor");
            SetDynamicResource(CancelButtonHoverTextColorProperty, "SfPdfViewerHoverDialogCancelButtonTextColor");
            SetDynamicResource(CancelButtonPressedTextColorProperty, "SfPdfViewerPressedDialogCancelButtonTextColor");
            SetDynamicResource(CancelButtonDisabledTextColorProperty, "SfPdfViewerDisabledDialogCancelButtonTextColor");
            SetDynamicResource(CancelButtonBackgroundColorProperty, "SfPdfViewerNormalDialogCancelButtonBackgroundColor");
            SetDynamicResource(CancelButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogCancelButtonBackgroundColor");
            SetDynamicResource(CancelButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogCancelButtonBackgroundColor");
            SetDynamicResource(CancelButtonDisabledBackgroundColorProperty, "SfPdfViewerDisabledDialogCancelButtonBackgroundColor");
            SetDynamicResource(CancelButtonBorderColorProperty, "SfPdfViewerNormalDialogCancelButtonBorderColor");
            SetDynamicResource(CancelButtonHoverBorderColorProperty, "SfPdfViewerHoverDialogCancelButtonBorderColor");
            SetDynamicResource(CancelButtonPressedBorderColorProperty, "SfPdfViewerPressedDialogCancelButtonBorderColor");
            SetDynamicResource(CancelButtonDisabledBorderColorProperty, "SfPdfViewerDisabledDialogCancelButtonBorderColor");
            SetDynamicResource(CancelButtonBorderThicknessProperty, "SfPdfViewerNormalDialogCancelButtonBorderThickness");
            SetDynamicResource(CancelButtonHoverBorderThicknessProperty, "SfPdfViewerHoverDialogCancelButtonBorderThickness");
            SetDynamicResource(CancelButtonPressedBorderThicknessProperty, "SfPdfViewerPressedDialogCancelButtonBorderThickness");
            SetDynamicResource(CancelButtonDisabledBorderThicknessProperty, "SfPdfViewerDisabledDialogCancelButtonBorderThickness");
            SetDynamicResource(CancelButtonFontSizeProperty, "SfPdfViewerNormalDialogCancelButtonFontSize");
            SetDynamicResource(CancelButtonCornerRadiusProperty, "SfPdfViewerNormalDialogCancelButtonCornerRadius");
            // The close button binds background, icon border, thickness, font size and icon
            // foreground keys for the normal, hover and pressed states only. This matches the
            // absence of disabled properties for it.
            SetDynamicResource(CloseButtonBackgroundColorProperty, "SfPdfViewerNormalDialogCloseButtonBackgroundColor");
            SetDynamicResource(CloseButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogCloseButtonBackgroundColor");
            SetDynamicResource(CloseButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogCloseButtonBackgroundColor");
            SetDynamicResource(CloseButtonIconBorderColorProperty, "SfPdfViewerNormalDialogCloseButtonIconBorderColor");
            SetDynamicResource(CloseButtonHoverIconBorderColorProperty, "SfPdfViewerHoverDialogCloseButtonIconBorderColor");
            SetDynamicResource(CloseButtonPressedIconBorderColorProperty, "SfPdfViewerPressedDialogCloseButtonIconBorderColor");
            SetDynamicResource(CloseButtonIconBorderThicknessProperty, "SfPdfViewerNormalDialogCloseButtonIconBorderThickness");
            SetDynamicResource(CloseButtonHoverIconBorderThicknessProperty, "SfPdfViewerHoverDialogCloseButtonIconBorderThickness");
            SetDynamicResource(CloseButtonPressedIconBorderThicknessProperty, "SfPdfViewerPressedDialogCloseButtonIconBorderThickness");
            SetDynamicResource(CloseButtonFontSizeProperty, "SfPdfViewerNormalDialogCloseButtonFontSize");
            // The icon foreground keys are separate from the background keys, so a theme can
            // change the icon color on hover without changing the fill behind it.
            SetDynamicResource(CloseButtonIconForegroundColorProperty, "SfPdfViewerNormalDialogCloseButtonIconForegroundColor");
            SetDynamicResource(CloseButtonHoverIconForegroundColorProperty, "SfPdfViewerHoverDialogCloseButtonIconForegroundColor");
            SetDynamicResource(CloseButtonPressedIconForegroundColorProperty, "SfPdfViewerPressedDialogCloseButtonIconForegroundColor");
            // The dialog-level keys all use the "Normal" state, since the title, description and
            // frame have no interaction states.
            SetDynamicResource(DialogTitleFontSizeProperty, "SfPdfViewerNormalDialogTitleFontSize");
            SetDynamicResource(DialogTitleTextColorProperty, "SfPdfViewerNormalDialogTitleTextColor");
            SetDynamicResource(DialogDescriptionFontSizeProperty, "SfPdfViewerNormalDialogDescriptionFontSize");
            SetDynamicResource(DialogDescriptionTextColorProperty, "SfPdfViewerNormalDialogDescriptionTextColor");
            SetDynamicResource(DialogCornerRadiusProperty, "SfPdfViewerNormalDialogCornerRadius");
            SetDynamicResource(DialogBackgroundColorProperty, "SfPdfViewerNormalDialogBackgroundColor");
            SetDynamicResource(DialogBorderColorProperty, "SfPdfViewerNormalDialogBorderColor");
            // This is the last binding. If a resource is missing from the theme, only that
            // property keeps its built-in default; the other bindings are not affected.
            SetDynamicResource(DialogBorderThicknessProperty, "SfPdfViewerNormalDialogBorderThickness");
        }
        #endregion
    }
}
