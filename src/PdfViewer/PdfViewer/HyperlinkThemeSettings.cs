/*
 * Holds the styling values for the hyperlink dialog, a subclass of HyperlinkDialog: its open,
 * cancel and close buttons, its title and description text, and its surface. Each value is a
 * private static BindableProperty with a built-in default, and each is read through an internal
 * getter-only property. Outside code cannot set these properties directly, so a value is either
 * its default or whatever a dynamic resource supplies. The constructor registers the element with
 * the Syncfusion theme system under the "SfPdfViewerTheme" key. When the control theme changes,
 * OnControlThemeChanged links every property to a named resource key.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The <see cref="HyperlinkThemeSettings"/> class provides support for setting the default themes of <see cref="HyperlinkDialog"/>.
    /// </summary>
    internal class HyperlinkThemeSettings : HyperlinkDialog, IThemeElement
    {
        #region BindableProperties

        /// <summary>
        /// Default open-button text color. The normal (here), hover (18) and pressed (21) defaults
        /// are the same opaque "#6750A4", so the label keeps one color across these states. With
        /// the defaults alone, only the background changes to show state.
        /// </summary>
        private static readonly BindableProperty OpenButtonTextColorProperty =
                BindableProperty.Create(nameof(OpenButtonTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#6750A4"));

        private static readonly BindableProperty OpenButtonHoverTextColorProperty =
                BindableProperty.Create(nameof(OpenButtonHoverTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#6750A4"));

        private static readonly BindableProperty OpenButtonPressedTextColorProperty =
                BindableProperty.Create(nameof(OpenButtonPressedTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#6750A4"));

        /// <summary>
        /// Integer Color.FromRgba works on a 0–255 scale, so the alpha of 97 gives about 97/255 ≈
        /// 0.38 opacity. The disabled label is therefore a faded dark gray rather than the accent
        /// color the other states use.
        /// </summary>
        private static readonly BindableProperty OpenButtonDisabledTextColorProperty =
                BindableProperty.Create(nameof(OpenButtonDisabledTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromRgba(28, 27, 31, 97));

        /// <summary>
        /// Every open-button border color defaults to transparent, and every border thickness
        /// defaults to 0.0 (39–48). A theme resource must change both color and thickness before
        /// any border becomes visible in a given state.
        /// </summary>
        private static readonly BindableProperty OpenButtonBorderColorProperty =
                BindableProperty.Create(nameof(OpenButtonBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty OpenButtonHoverBorderColorProperty =
                BindableProperty.Create(nameof(OpenButtonHoverBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty OpenButtonPressedBorderColorProperty =
                BindableProperty.Create(nameof(OpenButtonPressedBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty OpenButtonDisabledBorderColorProperty =
            BindableProperty.Create(nameof(OpenButtonDisabledBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        /// <summary>
        /// The default has to be the double literal 0.0, not the int 0. BindableProperty.Create
        /// rejects a default whose type does not match the declared return type typeof(double).
        /// </summary>
        private static readonly BindableProperty OpenButtonBorderThicknessProperty =
                BindableProperty.Create(nameof(OpenButtonBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty OpenButtonHoverBorderThicknessProperty =
                BindableProperty.Create(nameof(OpenButtonHoverBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty OpenButtonPressedBorderThicknessProperty =
                BindableProperty.Create(nameof(OpenButtonPressedBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty OpenButtonDisabledBorderThicknessProperty =
            BindableProperty.Create(nameof(OpenButtonDisabledBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        /// <summary>
        /// The normal background is transparent, so the button shows the dialog surface behind it
        /// until it is hovered or pressed.
        /// </summary>
        private static readonly BindableProperty OpenButtonBackgroundColorProperty =
                BindableProperty.Create(nameof(OpenButtonBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        /// <summary>
        /// The hover overlay RGB (103, 80, 164) is 0x67, 0x50, 0xA4, the same hue as the "#6750A4"
        /// text. Its alpha of 20/255 is about 8% opacity. The pressed overlay at 57 uses alpha 31,
        /// about 12%, so pressing looks slightly darker than hovering.
        /// </summary>
        private static readonly BindableProperty OpenButtonHoverBackgroundColorProperty =
                BindableProperty.Create(nameof(OpenButtonHoverBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromRgba(103, 80, 164, 20));

        private static readonly BindableProperty OpenButtonPressedBackgroundColorProperty =
                BindableProperty.Create(nameof(OpenButtonPressedBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromRgba(103, 80, 164, 31));

        private static readonly BindableProperty OpenButtonDisabledBackgroundColorProperty =
            BindableProperty.Create(nameof(OpenButtonDisabledBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        /// <summary>
        /// One font size for all open-button states, since no hover, pressed or disabled variant
        /// exists. The value is a double, matching the cast in the getter.
        /// </summary>
        private static readonly BindableProperty OpenButtonFontSizeProperty =
                BindableProperty.Create(nameof(OpenButtonFontSize), typeof(double), typeof(HyperlinkThemeSettings), 14.0);

        /// <summary>
        /// The corner radius is a single double rather than a per-corner value, so all four corners
        /// share it.
        /// </summary>
        private static readonly BindableProperty OpenButtonCornerRadiusProperty =
        BindableProperty.Create(nameof(OpenButtonCornerRadius), typeof(double), typeof(HyperlinkThemeSettings), 20.0);
        /// <summary>
        /// The cancel-button defaults copy the open-button defaults value for value. They are still
        /// separate properties with their own resource keys, so a theme can style the two buttons
        /// differently.
        /// </summary>
        private static readonly BindableProperty CancelButtonTextColorProperty =
                BindableProperty.Create(nameof(CancelButtonTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#6750A4"));

        private static readonly BindableProperty CancelButtonHoverTextColorProperty =
                BindableProperty.Create(nameof(CancelButtonHoverTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#6750A4"));

        private static readonly BindableProperty CancelButtonPressedTextColorProperty =
                BindableProperty.Create(nameof(CancelButtonPressedTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#6750A4"));

        /// <summary>
        /// As with the open button, the integer alpha 97 on a 0–255 scale gives the disabled cancel
        /// label about 38% opacity.
        /// </summary>
        private static readonly BindableProperty CancelButtonDisabledTextColorProperty =
                BindableProperty.Create(nameof(CancelButtonDisabledTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromRgba(28, 27, 31, 97));

        private static readonly BindableProperty CancelButtonBorderColorProperty =
                BindableProperty.Create(nameof(CancelButtonBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonHoverBorderColorProperty =
                BindableProperty.Create("CancelButtonHoverBorder", typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonPressedBorderColorProperty =
                BindableProperty.Create(nameof(CancelButtonPressedBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonDisabledBorderColorProperty =
            BindableProperty.Create(nameof(CancelButtonDisabledBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonBorderThicknessProperty =
                BindableProperty.Create(nameof(CancelButtonBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty CancelButtonHoverBorderThicknessProperty =
                BindableProperty.Create(nameof(CancelButtonHoverBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty CancelButtonPressedBorderThicknessProperty =
                BindableProperty.Create(nameof(CancelButtonPressedBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty CancelButtonDisabledBorderThicknessProperty =
            BindableProperty.Create(nameof(CancelButtonDisabledBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty CancelButtonBackgroundColorProperty =
                BindableProperty.Create(nameof(CancelButtonBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        /// <summary>
        /// Same overlays as the open button: the accent hue at alpha 20 on hover and alpha 31 when
        /// pressed (110).
        /// </summary>
        private static readonly BindableProperty CancelButtonHoverBackgroundColorProperty =
                BindableProperty.Create(nameof(CancelButtonHoverBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromRgba(103, 80, 164, 20));

        private static readonly BindableProperty CancelButtonPressedBackgroundColorProperty =
                BindableProperty.Create(nameof(CancelButtonPressedBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromRgba(103, 80, 164, 31));

        private static readonly BindableProperty CancelButtonDisabledBackgroundColorProperty =
            BindableProperty.Create(nameof(CancelButtonDisabledBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CancelButtonFontSizeProperty =
                BindableProperty.Create(nameof(CancelButtonFontSize), typeof(double), typeof(HyperlinkThemeSettings), 14.0);

        private static readonly BindableProperty CancelButtonCornerRadiusProperty =
        BindableProperty.Create(nameof(CancelButtonCornerRadius), typeof(double), typeof(HyperlinkThemeSettings), 20.0);

        /// <summary>
        /// The close button has only normal, hover and pressed variants, with no disabled variant,
        /// unlike the open and cancel buttons. Its icon border is invisible by default: transparent
        /// color here and 0.0 thickness (131–137).
        /// </summary>
        private static readonly BindableProperty CloseButtonIconBorderColorProperty =
                BindableProperty.Create(nameof(CloseButtonIconBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CloseButtonHoverIconBorderColorProperty =
                BindableProperty.Create("CloseButtonHoverIconBorder", typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CloseButtonPressedIconBorderColorProperty =
                BindableProperty.Create(nameof(CloseButtonPressedIconBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty CloseButtonIconBorderThicknessProperty =
                BindableProperty.Create(nameof(CloseButtonIconBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty CloseButtonHoverIconBorderThicknessProperty =
                BindableProperty.Create(nameof(CloseButtonHoverIconBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty CloseButtonPressedIconBorderThicknessProperty =
                BindableProperty.Create(nameof(CloseButtonPressedIconBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        private static readonly BindableProperty CloseButtonBackgroundColorProperty =
                BindableProperty.Create(nameof(CloseButtonBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        /// <summary>
        /// Color.FromArgb with eight hex digits reads the first pair as alpha, so "#1449454F" is
        /// alpha 0x14 (20) over the "#49454F" of the close icon (152). The pressed value at 146
        /// uses 0x1F (31), the same 20/31 alpha pair the other buttons use.
        /// </summary>
        private static readonly BindableProperty CloseButtonHoverBackgroundColorProperty =
                BindableProperty.Create(nameof(CloseButtonHoverBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#1449454F"));

        private static readonly BindableProperty CloseButtonPressedBackgroundColorProperty =
                BindableProperty.Create(nameof(CloseButtonPressedBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#1F49454F"));

        /// <summary>
        /// The close button's font size defaults to 24.0, larger than the 14.0 used for the open
        /// and cancel button text.
        /// </summary>
        private static readonly BindableProperty CloseButtonFontSizeProperty =
        BindableProperty.Create(nameof(CloseButtonFontSize), typeof(double), typeof(HyperlinkThemeSettings), 24.0);

        /// <summary>
        /// All three icon-foreground defaults are the same "#49454F", so with the defaults only the
        /// background overlay signals hover or press.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconForegroundColorProperty =
        BindableProperty.Create(nameof(CloseButtonIconForegroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#49454F"));

        private static readonly BindableProperty CloseButtonHoverIconForegroundColorProperty =
        BindableProperty.Create(nameof(CloseButtonHoverIconForegroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#49454F"));

        private static readonly BindableProperty CloseButtonPressedIconForegroundColorProperty =
        BindableProperty.Create(nameof(CloseButtonPressedIconForegroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#49454F"));

        /// <summary>
        /// The title defaults to 18.0, above the 14.0 description size at 167, so the title stands
        /// out by size. Its opaque "#1C1B1F" color (164) is darker than the description's "#49454F"
        /// (170).
        /// </summary>
        private static readonly BindableProperty DialogTitleFontSizeProperty =
                BindableProperty.Create(nameof(DialogTitleFontSize), typeof(double), typeof(HyperlinkThemeSettings), 18.0);

        private static readonly BindableProperty DialogTitleTextColorProperty =
                BindableProperty.Create(nameof(DialogTitleTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#1C1B1F"));

        private static readonly BindableProperty DialogDescriptionFontSizeProperty =
                BindableProperty.Create(nameof(DialogDescriptionFontSize), typeof(double), typeof(HyperlinkThemeSettings), 14.0);

        private static readonly BindableProperty DialogDescriptionTextColorProperty =
                BindableProperty.Create(nameof(DialogDescriptionTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#49454F"));

        /// <summary>
        /// The dialog surface corner radius of 28.0 is larger than the buttons' 20.0.
        /// </summary>
        private static readonly BindableProperty DialogCornerRadiusProperty =
        BindableProperty.Create(nameof(DialogCornerRadius), typeof(double), typeof(HyperlinkThemeSettings), 28.0);

        /// <summary>
        /// The dialog background is fully opaque because "#F3EDF7" has only six hex digits and no
        /// alpha pair. The border defaults to transparent (179) with zero thickness (182), so no
        /// outline shows unless a theme sets both.
        /// </summary>
        private static readonly BindableProperty DialogBackgroundColorProperty =
                BindableProperty.Create(nameof(DialogBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#F3EDF7"));

        private static readonly BindableProperty DialogBorderColorProperty =
                BindableProperty.Create(nameof(DialogBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent);

        private static readonly BindableProperty DialogBorderThicknessProperty =
        BindableProperty.Create(nameof(DialogBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0);

        #endregion

        #region Internal Properties
        /// <summary>
        /// Each getter reads the current effective value from the bindable store: the default until
        /// a dynamic resource supplies one, then the resource value. The cast assumes the stored
        /// object is a Color.
        /// </summary>
        internal Color OpenButtonTextColor
        {
            get => (Color)GetValue(OpenButtonTextColorProperty);
        }

        /// <summary>
        /// Hover and pressed variants are separate properties, not derived from the normal one, so
        /// each needs its own default and resource key.
        /// </summary>
        internal Color OpenButtonHoverTextColor
        {
            get => (Color)GetValue(OpenButtonHoverTextColorProperty);
        }
        internal Color OpenButtonPressedTextColor
        {
            get => (Color)GetValue(OpenButtonPressedTextColorProperty);
        }
        /// <summary>
        /// The disabled text color is stored independently. Nothing here computes it from the
        /// normal color by lowering opacity.
        /// </summary>
        internal Color OpenButtonDisabledTextColor
        {
            get => (Color)GetValue(OpenButtonDisabledTextColorProperty);
        }
        /// <summary>
        /// Border color getters pair with the thickness getters at 225–242. A visible border needs
        /// a non-transparent color and a thickness above zero for the same state.
        /// </summary>
        internal Color OpenButtonBorderColor
        {
            get { return (Color)GetValue(OpenButtonBorderColorProperty); }
        }

        internal Color OpenButtonHoverBorderColor
        {
            get { return (Color)GetValue(OpenButtonHoverBorderColorProperty); }
        }

        internal Color OpenButtonPressedBorderColor
        {
            get { return (Color)GetValue(OpenButtonPressedBorderColorProperty); }
        }

        internal Color OpenButtonDisabledBorderColor
        {
            get { return (Color)GetValue(OpenButtonDisabledBorderColorProperty); }
        }

        /// <summary>
        /// Thickness getters unbox with (double), so a value of any other numeric type stored under
        /// these properties would fail the cast.
        /// </summary>
        internal double OpenButtonBorderThickness
        {
            get { return (double)GetValue(OpenButtonBorderThicknessProperty); }
        }

        internal double OpenButtonHoverBorderThickness
        {
            get { return (double)GetValue(OpenButtonHoverBorderThicknessProperty); }
        }

        internal double OpenButtonPressedBorderThickness
        {
            get { return (double)GetValue(OpenButtonPressedBorderThicknessProperty); }
        }

        internal double OpenButtonDisabledBorderThickness
        {
            get { return (double)GetValue(OpenButtonDisabledBorderThicknessProperty); }
        }

        /// <summary>
        /// Background getters return the transparent or low-alpha overlay colors defined above
        /// unless a theme replaces them.
        /// </summary>
        internal Color OpenButtonBackgroundColor
        {
            get { return (Color)GetValue(OpenButtonBackgroundColorProperty); }
        }

        internal Color OpenButtonHoverBackgroundColor
        {
            get { return (Color)GetValue(OpenButtonHoverBackgroundColorProperty); }
        }

        internal Color OpenButtonPressedBackgroundColor
        {
            get { return (Color)GetValue(OpenButtonPressedBackgroundColorProperty); }
        }

        internal Color OpenButtonDisabledBackgroundColor
        {
            get { return (Color)GetValue(OpenButtonDisabledBackgroundColorProperty); }
        }

        /// <summary>
        /// Font size and corner radius have no state variants, so the same value applies whether
        /// the button is normal, hovered, pressed or disabled.
        /// </summary>
        internal double OpenButtonFontSize
        {
            get { return (double)GetValue(OpenButtonFontSizeProperty); }
        }

        internal double OpenButtonCornerRadius
        {
            get { return (double)GetValue(OpenButtonCornerRadiusProperty); }
        }
        /// <summary>
        /// Cancel-button getters mirror the open-button ones one for one. Code that styles both
        /// buttons reads the matching member from each group.
        /// </summary>
        internal Color CancelButtonTextColor
        {
            get => (Color)GetValue(CancelButtonTextColorProperty);
        }

        internal Color CancelButtonHoverTextColor
        {
            get => (Color)GetValue(CancelButtonHoverTextColorProperty);
        }
        internal Color CancelButtonPressedTextColor
        {
            get => (Color)GetValue(CancelButtonPressedTextColorProperty);
        }
        /// <summary>
        /// The disabled cancel text defaults to the same faded gray as the open button but is read
        /// from its own property.
        /// </summary>
        internal Color CancelButtonDisabledTextColor
        {
            get => (Color)GetValue(CancelButtonDisabledTextColorProperty);
        }

        internal Color CancelButtonBorderColor
        {
            get { return (Color)GetValue(CancelButtonBorderColorProperty); }
        }

        internal Color CancelButtonHoverBorderColor
        {
            get { return (Color)GetValue(CancelButtonHoverBorderColorProperty); }
        }

        internal Color CancelButtonPressedBorderColor
        {
            get { return (Color)GetValue(CancelButtonPressedBorderColorProperty); }
        }

        internal Color CancelButtonDisabledBorderColor
        {
            get { return (Color)GetValue(CancelButtonDisabledBorderColorProperty); }
        }

        internal double CancelButtonBorderThickness
        {
            get { return (double)GetValue(CancelButtonBorderThicknessProperty); }
        }

        internal double CancelButtonHoverBorderThickness
        {
            get { return (double)GetValue(CancelButtonHoverBorderThicknessProperty); }
        }

        internal double CancelButtonPressedBorderThickness
        {
            get { return (double)GetValue(CancelButtonPressedBorderThicknessProperty); }
        }

        internal double CancelButtonDisabledBorderThickness
        {
            get { return (double)GetValue(CancelButtonDisabledBorderThicknessProperty); }
        }

        internal Color CancelButtonBackgroundColor
        {
            get { return (Color)GetValue(CancelButtonBackgroundColorProperty); }
        }

        internal Color CancelButtonHoverBackgroundColor
        {
            get { return (Color)GetValue(CancelButtonHoverBackgroundColorProperty); }
        }

        internal Color CancelButtonPressedBackgroundColor
        {
            get { return (Color)GetValue(CancelButtonPressedBackgroundColorProperty); }
        }

        internal Color CancelButtonDisabledBackgroundColor
        {
            get { return (Color)GetValue(CancelButtonDisabledBackgroundColorProperty); }
        }

        internal double CancelButtonFontSize
        {
            get { return (double)GetValue(CancelButtonFontSizeProperty); }
        }

        internal double CancelButtonCornerRadius
        {
            get { return (double)GetValue(CancelButtonCornerRadiusProperty); }
        }

        /// <summary>
        /// Close-button getters cover only normal, hover and pressed states. Any disabled look for
        /// this button cannot come from this class.
        /// </summary>
        internal Color CloseButtonIconBorderColor
        {
            get { return (Color)GetValue(CloseButtonIconBorderColorProperty); }
        }

        internal Color CloseButtonHoverIconBorderColor
        {
            get { return (Color)GetValue(CloseButtonHoverIconBorderColorProperty); }
        }

        internal Color CloseButtonPressedIconBorderColor
        {
            get { return (Color)GetValue(CloseButtonPressedIconBorderColorProperty); }
        }

        /// <summary>
        /// Icon border thickness for the close button, zero in every state by default.
        /// </summary>
        internal double CloseButtonIconBorderThickness
        {
            get { return (double)GetValue(CloseButtonIconBorderThicknessProperty); }
        }

        internal double CloseButtonHoverIconBorderThickness
        {
            get { return (double)GetValue(CloseButtonHoverIconBorderThicknessProperty); }
        }

        internal double CloseButtonPressedIconBorderThickness
        {
            get { return (double)GetValue(CloseButtonPressedIconBorderThicknessProperty); }
        }

        /// <summary>
        /// Close-button background getters return the "#49454F"-based overlays. The normal state is
        /// transparent.
        /// </summary>
        internal Color CloseButtonBackgroundColor
        {
            get { return (Color)GetValue(CloseButtonBackgroundColorProperty); }
        }

        internal Color CloseButtonHoverBackgroundColor
        {
            get { return (Color)GetValue(CloseButtonHoverBackgroundColorProperty); }
        }

        internal Color CloseButtonPressedBackgroundColor
        {
            get { return (Color)GetValue(CloseButtonPressedBackgroundColorProperty); }
        }

        /// <summary>
        /// A single close-button font size with no state variants.
        /// </summary>
        internal double CloseButtonFontSize
        {
            get { return (double)GetValue(CloseButtonFontSizeProperty); }
        }

        /// <summary>
        /// Icon foreground getters return the same color in all three states unless a theme gives
        /// them different resources.
        /// </summary>
        internal Color CloseButtonIconForegroundColor
        {
            get => (Color)GetValue(CloseButtonIconForegroundColorProperty);
        }

        internal Color CloseButtonHoverIconForegroundColor
        {
            get => (Color)GetValue(CloseButtonHoverIconForegroundColorProperty);
        }

        internal Color CloseButtonPressedIconForegroundColor
        {
            get => (Color)GetValue(CloseButtonPressedIconForegroundColorProperty);
        }

        /// <summary>
        /// Title and description each expose a font size and a text color, with no state variants.
        /// </summary>
        internal double DialogTitleFontSize
        {
            get { return (double)GetValue(DialogTitleFontSizeProperty); }
        }

        internal Color DialogTitleTextColor
        {
            get => (Color)GetValue(DialogTitleTextColorProperty);
        }

        internal double DialogDescriptionFontSize
        {
            get { return (double)GetValue(DialogDescriptionFontSizeProperty); }
        }

        internal Color DialogDescriptionTextColor
        {
            get => (Color)GetValue(DialogDescriptionTextColorProperty);
        }

        /// <summary>
        /// Dialog surface values: corner radius, background, border color and border thickness.
        /// </summary>
        internal double DialogCornerRadius
        {
            get { return (double)GetValue(DialogCornerRadiusProperty); }
        }

        internal Color DialogBackgroundColor
        {
            get { return (Color)GetValue(DialogBackgroundColorProperty); }
        }

        internal Color DialogBorderColor
        {
            get { return (Color)GetValue(DialogBorderColorProperty); }
        }

        /// <summary>
        /// The last surface value. It is zero by default, so the dialog has no outline.
        /// </summary>
        internal double DialogBorderThickness
        {
            get { return (double)GetValue(DialogBorderThicknessProperty); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Until the theme system calls OnControlThemeChanged, every property here returns the
        /// default given in its BindableProperty.Create call.
        /// </summary>
        public HyperlinkThemeSettings()
        {
            // Registers this element under the "SfPdfViewerTheme" key. That key matches the
            // "SfPdfViewer" prefix that every resource key in OnControlThemeChanged starts with.
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        #endregion

        #region Interface Members
        /// <summary>
        /// For internal use.
        /// This will be triggered when Common theme is changed.
        /// </summary>
        /// <param name="oldTheme">Specifies the old theme value</param>
        /// <param name="newTheme">Specifies the new theme value</param>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// For internal use.
        /// This will be triggered when control theme changed.
        /// </summary>
        /// <param name="oldTheme">Specifies the old theme value</param>
        /// <param name="newTheme">Specifies the new theme value</param>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // SetDynamicResource links the property to a resource key instead of copying a value,
            // so a later change to that resource updates the property without another call. If no
            // resource with the key is found, the property keeps its current value. Each key
            // follows the pattern SfPdfViewer, state, Dialog, element, attribute.
            SetDynamicResource(OpenButtonTextColorProperty, "SfPdfViewerNormalDialogOpenButtonTextColor");
            SetDynamicResource(OpenButtonHoverTextColorProperty, "SfPdfViewerHoverDialogOpenButtonTextColor");
            SetDynamicResource(OpenButtonPressedTextColorProperty, "SfPdfViewerPressedDialogOpenButtonTextColor");
            SetDynamicResource(OpenButtonDisabledTextColorProperty, "SfPdfViewerDisabledDialogOpenButtonTextColor");

            // Each call links one property to one key and does not depend on the others, so the
            // order of these groups has no effect. Calling again on a later theme change replaces
            // the existing link for that property.
            SetDynamicResource(OpenButtonBackgroundColorProperty, "SfPdfViewerNormalDialogOpenButtonBackgroundColor");
            SetDynamicResource(OpenButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogOpenButtonBackgroundColor");
            SetDynamicResource(OpenButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogOpenButtonBackgroundColor");
            SetDynamicResource(OpenButtonDisabledBackgroundColorProperty, "SfPdfViewerDisabledDialogOpenButtonBackgroundColor");

            // The border color keys are linked separately from the thickness keys at 512. A theme
            // that sets only one of the pair still leaves the border invisible under the defaults.
            SetDynamicResource(OpenButtonBorderColorProperty, "SfPdfViewerNormalDialogOpenButtonBorderColor");
            SetDynamicResource(OpenButtonHoverBorderColorProperty, "SfPdfViewerHoverDialogOpenButtonBorderColor");
            SetDynamicResource(OpenButtonPressedBorderColorProperty, "SfPdfViewerPressedDialogOpenButtonBorderColor");
            SetDynamicResource(OpenButtonDisabledBorderColorProperty, "SfPdfViewerDisabledDialogOpenButtonBorderColor");

            // OpenButtonBorderThickness and its variants cast with (double), so the value behind
            // each of these keys has to be a double.
            SetDynamicResource(OpenButtonBorderThicknessProperty, "SfPdfViewerNormalDialogOpenButtonBorderThickness");
            SetDynamicResource(OpenButtonHoverBorderThicknessProperty, "SfPdfViewerHoverDialogOpenButtonBorderThickness");
            SetDynamicResource(OpenButtonPressedBorderThicknessProperty, "SfPdfViewerPressedDialogOpenButtonBorderThickness");
            SetDynamicResource(OpenButtonDisabledBorderThicknessProperty, "SfPdfViewerDisabledDialogOpenButtonBorderThickness");

            // Font size and corner radius are linked only to "Normal" keys, matching the single
            // state-independent properties.
            SetDynamicResource(OpenButtonFontSizeProperty, "SfPdfViewerNormalDialogOpenButtonFontSize");
            SetDynamicResource(OpenButtonCornerRadiusProperty, "SfPdfViewerNormalDialogOpenButtonCornerRadius");

            // The cancel block repeats the open block with "Cancel" in place of "Open" in every
            // key, covering the same four states and six attributes.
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

            // Cancel thickness keys, like the open ones, must supply doubles because the getters
            // cast with (double).
            SetDynamicResource(CancelButtonBorderThicknessProperty, "SfPdfViewerNormalDialogCancelButtonBorderThickness");
            SetDynamicResource(CancelButtonHoverBorderThicknessProperty, "SfPdfViewerHoverDialogCancelButtonBorderThickness");
            SetDynamicResource(CancelButtonPressedBorderThicknessProperty, "SfPdfViewerPressedDialogCancelButtonBorderThickness");
            SetDynamicResource(CancelButtonDisabledBorderThicknessProperty, "SfPdfViewerDisabledDialogCancelButtonBorderThickness");

            // As for the open button, only normal keys exist for cancel font size and corner
            // radius.
            SetDynamicResource(CancelButtonFontSizeProperty, "SfPdfViewerNormalDialogCancelButtonFontSize");
            SetDynamicResource(CancelButtonCornerRadiusProperty, "SfPdfViewerNormalDialogCancelButtonCornerRadius");

            // The close-button block has no "Disabled" keys, matching its three-state properties.
            SetDynamicResource(CloseButtonBackgroundColorProperty, "SfPdfViewerNormalDialogCloseButtonBackgroundColor");
            SetDynamicResource(CloseButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogCloseButtonBackgroundColor");
            SetDynamicResource(CloseButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogCloseButtonBackgroundColor");

            // Icon border color and thickness (551) are linked per state, like the open and cancel
            // button borders.
            SetDynamicResource(CloseButtonIconBorderColorProperty, "SfPdfViewerNormalDialogCloseButtonIconBorderColor");
            SetDynamicResource(CloseButtonHoverIconBorderColorProperty, "SfPdfViewerHoverDialogCloseButtonIconBorderColor");
            SetDynamicResource(CloseButtonPressedIconBorderColorProperty, "SfPdfViewerPressedDialogCloseButtonIconBorderColor");

            SetDynamicResource(CloseButtonIconBorderThicknessProperty, "SfPdfViewerNormalDialogCloseButtonIconBorderThickness");
            SetDynamicResource(CloseButtonHoverIconBorderThicknessProperty, "SfPdfViewerHoverDialogCloseButtonIconBorderThickness");
            SetDynamicResource(CloseButtonPressedIconBorderThicknessProperty, "SfPdfViewerPressedDialogCloseButtonIconBorderThickness");

            // A single normal-state key for the close-button font size.
            SetDynamicResource(CloseButtonFontSizeProperty, "SfPdfViewerNormalDialogCloseButtonFontSize");

            // Icon foreground keys for normal, hover and pressed. A theme can make the icon change
            // color by state, which the defaults do not.
            SetDynamicResource(CloseButtonIconForegroundColorProperty, "SfPdfViewerNormalDialogCloseButtonIconForegroundColor");
            SetDynamicResource(CloseButtonHoverIconForegroundColorProperty, "SfPdfViewerHoverDialogCloseButtonIconForegroundColor");
            SetDynamicResource(CloseButtonPressedIconForegroundColorProperty, "SfPdfViewerPressedDialogCloseButtonIconForegroundColor");

            // The title and description keys use only the "Normal" state, since these texts have
            // no interactive variants.
            SetDynamicResource(DialogTitleFontSizeProperty, "SfPdfViewerNormalDialogTitleFontSize");
            SetDynamicResource(DialogTitleTextColorProperty, "SfPdfViewerNormalDialogTitleTextColor");

            SetDynamicResource(DialogDescriptionFontSizeProperty, "SfPdfViewerNormalDialogDescriptionFontSize");
            SetDynamicResource(DialogDescriptionTextColorProperty, "SfPdfViewerNormalDialogDescriptionTextColor");

            // The dialog surface keys come last. Their position has no effect, because each link
            // is independent of the others.
            SetDynamicResource(DialogCornerRadiusProperty, "SfPdfViewerNormalDialogCornerRadius");
            SetDynamicResource(DialogBackgroundColorProperty, "SfPdfViewerNormalDialogBackgroundColor");
            SetDynamicResource(DialogBorderColorProperty, "SfPdfViewerNormalDialogBorderColor");
            // If this key is missing from the active theme, the dialog border keeps its 0.0
            // default thickness.
            SetDynamicResource(DialogBorderThicknessProperty, "SfPdfViewerNormalDialogBorderThickness");
        }
        #endregion
    }
}
