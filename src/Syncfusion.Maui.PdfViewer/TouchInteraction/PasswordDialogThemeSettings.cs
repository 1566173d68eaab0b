using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the styling properties for the password dialog within the PDF Viewer.
    /// </summary>
    internal class PasswordDialogThemeSettings : PasswordDialog, IThemeElement
    {
        #region Dependency Properties

        /// <summary>
        /// The backing store for the <see cref="OkButtonTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonTextColorProperty = BindableProperty.Create(nameof(OkButtonTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgb(103, 80, 164), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonHoverTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonHoverTextColorProperty = BindableProperty.Create(nameof(OkButtonHoverTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgb(103, 80, 164), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonPressedTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonPressedTextColorProperty = BindableProperty.Create(nameof(OkButtonPressedTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgb(103, 80, 164), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonDisabledTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonDisabledTextColorProperty = BindableProperty.Create(nameof(OkButtonDisabledTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgba(28, 27, 31, 97), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonBorderColorProperty = BindableProperty.Create(nameof(OkButtonBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonHoverBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonHoverBorderColorProperty = BindableProperty.Create(nameof(OkButtonHoverBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonPressedBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonPressedBorderColorProperty = BindableProperty.Create(nameof(OkButtonPressedBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonDisabledBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonDisabledBorderColorProperty = BindableProperty.Create(nameof(OkButtonDisabledBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonBorderThicknessProperty = BindableProperty.Create(nameof(OkButtonBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonHoverBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonHoverBorderThicknessProperty = BindableProperty.Create(nameof(OkButtonHoverBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonPressedBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonPressedBorderThicknessProperty = BindableProperty.Create(nameof(OkButtonPressedBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonDisabledBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonDisabledBorderThicknessProperty = BindableProperty.Create(nameof(OkButtonDisabledBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonBackgroundColorProperty = BindableProperty.Create(nameof(OkButtonBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonHoverBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonHoverBackgroundColorProperty = BindableProperty.Create(nameof(OkButtonHoverBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgba(103, 80, 164, 20), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonPressedBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonPressedBackgroundColorProperty = BindableProperty.Create(nameof(OkButtonPressedBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgba(103, 80, 164, 31), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonDisabledBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonDisabledBackgroundColorProperty = BindableProperty.Create(nameof(OkButtonDisabledBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonFontSize"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonFontSizeProperty = BindableProperty.Create(nameof(OkButtonFontSize), typeof(double), typeof(PasswordDialogThemeSettings), 14.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="OkButtonCornerRadius"/> dependency property.
        /// </summary>
        private static readonly BindableProperty OkButtonCornerRadiusProperty = BindableProperty.Create(nameof(OkButtonCornerRadius), typeof(double), typeof(PasswordDialogThemeSettings), 20.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonTextColorProperty = BindableProperty.Create(nameof(CancelButtonTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgb(103, 80, 164), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonHoverTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonHoverTextColorProperty = BindableProperty.Create(nameof(CancelButtonHoverTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgb(103, 80, 164), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonPressedTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonPressedTextColorProperty = BindableProperty.Create(nameof(CancelButtonPressedTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgb(103, 80, 164), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonDisabledTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonDisabledTextColorProperty = BindableProperty.Create(nameof(CancelButtonDisabledTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgba(28, 27, 31, 97), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonBorderColorProperty = BindableProperty.Create(nameof(CancelButtonBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonHoverBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonHoverBorderColorProperty = BindableProperty.Create("CancelButtonHoverBorder", typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonPressedBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonPressedBorderColorProperty = BindableProperty.Create(nameof(CancelButtonPressedBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonDisabledBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonDisabledBorderColorProperty = BindableProperty.Create(nameof(CancelButtonDisabledBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonBorderThicknessProperty = BindableProperty.Create(nameof(CancelButtonBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonHoverBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonHoverBorderThicknessProperty = BindableProperty.Create(nameof(CancelButtonHoverBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonPressedBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonPressedBorderThicknessProperty = BindableProperty.Create(nameof(CancelButtonPressedBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonDisabledBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonDisabledBorderThicknessProperty = BindableProperty.Create(nameof(CancelButtonDisabledBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonBackgroundColorProperty = BindableProperty.Create(nameof(CancelButtonBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonHoverBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonHoverBackgroundColorProperty = BindableProperty.Create(nameof(CancelButtonHoverBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgba(103, 80, 164, 20), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonPressedBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonPressedBackgroundColorProperty = BindableProperty.Create(nameof(CancelButtonPressedBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgba(103, 80, 164, 31), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonDisabledBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonDisabledBackgroundColorProperty = BindableProperty.Create(nameof(CancelButtonDisabledBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonFontSize"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonFontSizeProperty = BindableProperty.Create(nameof(CancelButtonFontSize), typeof(double), typeof(PasswordDialogThemeSettings), 14.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CancelButtonCornerRadius"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CancelButtonCornerRadiusProperty = BindableProperty.Create(nameof(CancelButtonCornerRadius), typeof(double), typeof(PasswordDialogThemeSettings), 20.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonIconBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconBorderColorProperty = BindableProperty.Create(nameof(CloseButtonIconBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonHoverIconBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonHoverIconBorderColorProperty = BindableProperty.Create("CloseButtonHoverIconBorder", typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonPressedIconBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonPressedIconBorderColorProperty = BindableProperty.Create(nameof(CloseButtonPressedIconBorderColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonIconBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconBorderThicknessProperty = BindableProperty.Create(nameof(CloseButtonIconBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonHoverIconBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonHoverIconBorderThicknessProperty = BindableProperty.Create(nameof(CloseButtonHoverIconBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonPressedIconBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonPressedIconBorderThicknessProperty = BindableProperty.Create(nameof(CloseButtonPressedIconBorderThickness), typeof(double), typeof(PasswordDialogThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonBackgroundColorProperty = BindableProperty.Create(nameof(CloseButtonBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonHoverBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonHoverBackgroundColorProperty = BindableProperty.Create(nameof(CloseButtonHoverBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgba(73, 69, 79, 20), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonPressedBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonPressedBackgroundColorProperty = BindableProperty.Create(nameof(CloseButtonPressedBackgroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromRgba(73, 69, 79, 31), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonFontSize"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonFontSizeProperty = BindableProperty.Create(nameof(CloseButtonFontSize), typeof(double), typeof(PasswordDialogThemeSettings), 24.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonIconForegroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconForegroundColorProperty = BindableProperty.Create(nameof(CloseButtonIconForegroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonHoverIconForegroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonHoverIconForegroundColorProperty = BindableProperty.Create(nameof(CloseButtonHoverIconForegroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="CloseButtonPressedIconForegroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty CloseButtonPressedIconForegroundColorProperty = BindableProperty.Create(nameof(CloseButtonPressedIconForegroundColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="DialogTitleFontSize"/> dependency property.
        /// </summary>
        private static readonly BindableProperty DialogTitleFontSizeProperty = BindableProperty.Create(nameof(DialogTitleFontSize), typeof(double), typeof(HyperlinkThemeSettings), 18.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="DialogTitleTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty DialogTitleTextColorProperty = BindableProperty.Create(nameof(DialogTitleTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#1C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="DialogDescriptionFontSize"/> dependency property.
        /// </summary>
        private static readonly BindableProperty DialogDescriptionFontSizeProperty = BindableProperty.Create(nameof(DialogDescriptionFontSize), typeof(double), typeof(HyperlinkThemeSettings), 14.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="DialogDescriptionTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty DialogDescriptionTextColorProperty = BindableProperty.Create(nameof(DialogDescriptionTextColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="DialogCornerRadius"/> dependency property.
        /// </summary>
        private static readonly BindableProperty DialogCornerRadiusProperty = BindableProperty.Create(nameof(DialogCornerRadius), typeof(double), typeof(HyperlinkThemeSettings), 28.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="DialogBackgroundColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty DialogBackgroundColorProperty = BindableProperty.Create(nameof(DialogBackgroundColor), typeof(Color), typeof(HyperlinkThemeSettings), Color.FromArgb("#F3EDF7"), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="DialogBorderColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty DialogBorderColorProperty = BindableProperty.Create(nameof(DialogBorderColor), typeof(Color), typeof(HyperlinkThemeSettings), Colors.Transparent, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="DialogBorderThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty DialogBorderThicknessProperty = BindableProperty.Create(nameof(DialogBorderThickness), typeof(double), typeof(HyperlinkThemeSettings), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="PasswordEntryContainerBackground"/> dependency property.
        /// </summary>
        private static readonly BindableProperty PasswordEntryContainerBackgroundProperty = BindableProperty.Create(nameof(PasswordEntryContainerBackground), typeof(Brush), typeof(PasswordDialogThemeSettings), new SolidColorBrush(Color.FromRgba("#EEE8F4")), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="PasswordEntryErrorTextFontSize"/> dependency property.
        /// </summary>
        private static readonly BindableProperty PasswordEntryErrorTextFontSizeProperty = BindableProperty.Create(nameof(PasswordEntryErrorTextFontSize), typeof(double), typeof(PasswordDialogThemeSettings), 12.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="PasswordEntryErrorTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty PasswordEntryErrorTextColorProperty = BindableProperty.Create(nameof(PasswordEntryErrorTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromArgb("#B3261E"), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="PasswordEntryFocusedStrokeThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty PasswordEntryFocusedStrokeThicknessProperty = BindableProperty.Create(nameof(PasswordEntryFocusedStrokeThickness), typeof(double), typeof(PasswordDialogThemeSettings), 2.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="PasswordEntryUnFocusedStrokeThickness"/> dependency property.
        /// </summary>
        private static readonly BindableProperty PasswordEntryUnFocusedStrokeThicknessProperty = BindableProperty.Create(nameof(PasswordEntryUnFocusedStrokeThickness), typeof(double), typeof(PasswordDialogThemeSettings), 1.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="PasswordEntryOutlineCornerRadius"/> dependency property.
        /// </summary>
        private static readonly BindableProperty PasswordEntryOutlineCornerRadiusProperty = BindableProperty.Create(nameof(PasswordEntryOutlineCornerRadius), typeof(double), typeof(PasswordDialogThemeSettings), 4.0, BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="PasswordEntryStroke"/> dependency property.
        /// </summary>
        private static readonly BindableProperty PasswordEntryStrokeProperty = BindableProperty.Create(nameof(PasswordEntryStroke), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromArgb("#6750A4"), BindingMode.OneWay);

        /// <summary>
        /// The backing store for the <see cref="PasswordEntryTextColor"/> dependency property.
        /// </summary>
        private static readonly BindableProperty PasswordEntryTextColorProperty = BindableProperty.Create(nameof(PasswordEntryTextColor), typeof(Color), typeof(PasswordDialogThemeSettings), Color.FromArgb("#49454F"), BindingMode.OneWay);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordDialogThemeSettings"/> class.
        /// </summary>
        public PasswordDialogThemeSettings()
        {
            // The backing properties are private and the getters have no setters, so the only
            // values these getters can return are the defaults declared above or the theme
            // resources bound in OnControlThemeChanged. Until a resource is bound, each getter
            // returns its declared default.
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the text color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonTextColor
        {
            // The default is opaque 103, 80, 164, which is the same colour as "#6750A4", the
            // password entry stroke default. The OK text and the entry outline therefore match
            // until a theme overrides either one.
            get => (Color)GetValue(OkButtonTextColorProperty);
        }

        /// <summary>
        /// Gets the hover text color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonHoverTextColor
        {
            // This defaults to the same colour as the normal text. Before a theme is applied,
            // hover feedback comes only from the hover background tint.
            get => (Color)GetValue(OkButtonHoverTextColorProperty);
        }

        /// <summary>
        /// Gets the pressed text color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonPressedTextColor
        {
            // This also defaults to the normal text colour. Before a theme is applied, pressed
            // feedback comes only from the pressed background tint.
            get => (Color)GetValue(OkButtonPressedTextColorProperty);
        }

        /// <summary>
        /// Gets the disabled text color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonDisabledTextColor
        {
            // The default is 28, 27, 31 at alpha 97 of 255, about 38% opacity, so disabled text is
            // drawn faded over the dialog background.
            get => (Color)GetValue(OkButtonDisabledTextColorProperty);
        }

        /// <summary>
        /// Gets the password entry container background color.
        /// </summary>
        internal Brush PasswordEntryContainerBackground
        {
            // Unlike the other colour members, this one is a Brush. The default is a single
            // SolidColorBrush created once in the static field and returned by every instance that
            // has no resource value. A change made to that default brush would therefore show in
            // every dialog still using it.
            get => (Brush)GetValue(PasswordEntryContainerBackgroundProperty);
        }

        /// <summary>
        /// Gets the password entry error text font size.
        /// </summary>
        internal double PasswordEntryErrorTextFontSize
        {
            // The default is 12, two points smaller than the 14 used for the description and
            // button text.
            get { return (double)GetValue(PasswordEntryErrorTextFontSizeProperty); }
        }

        /// <summary>
        /// Gets the password entry error text color.
        /// </summary>
        internal Color PasswordEntryErrorTextColor
        {
            // The default is opaque "#B3261E".
            get => (Color)GetValue(PasswordEntryErrorTextColorProperty);
        }

        /// <summary>
        /// Gets the password entry focused stroke thickness.
        /// </summary>
        internal double PasswordEntryFocusedStrokeThickness
        {
            // The default is 2, twice the unfocused default of 1, so the outline visibly thickens
            // when the entry gains focus.
            get { return (double)GetValue(PasswordEntryFocusedStrokeThicknessProperty); }
        }

        /// <summary>
        /// Gets the password entry unfocused stroke thickness.
        /// </summary>
        internal double PasswordEntryUnFocusedStrokeThickness
        {
            // The default is 1. Together with the focused thickness of 2, it sets the one-unit
            // change seen on focus.
            get { return (double)GetValue(PasswordEntryUnFocusedStrokeThicknessProperty); }
        }

        /// <summary>
        /// Gets the password entry outline corner radius.
        /// </summary>
        internal double PasswordEntryOutlineCornerRadius
        {
            // The default is 4, much tighter than the 20 used for the buttons and the 28 used for
            // the dialog.
            get { return (double)GetValue(PasswordEntryOutlineCornerRadiusProperty); }
        }

        /// <summary>
        /// Gets the password entry outline color.
        /// </summary>
        internal Color PasswordEntryStroke
        {
            // This is a Color, not a Brush like the container background. Its default "#6750A4"
            // equals the OK text colour 103, 80, 164.
            get { return (Color)GetValue(PasswordEntryStrokeProperty); }
        }

        /// <summary>
        /// Gets the password entry text color.
        /// </summary>
        internal Color PasswordEntryTextColor
        {
            // The default "#49454F" is also the default for the description text and the close
            // icon. Those three stay alike until a theme sets them apart.
            get => (Color)GetValue(PasswordEntryTextColorProperty);
        }

        /// <summary>
        /// Gets the border color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonBorderColor
        {
            // The default is transparent. Every OK button border colour defaults to transparent,
            // so no border shows in any state until a theme supplies a visible colour.
            get { return (Color)GetValue(OkButtonBorderColorProperty); }
        }

        /// <summary>
        /// Gets the hover border color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonHoverBorderColor
        {
            // The default is transparent, the same as the normal border.
            get { return (Color)GetValue(OkButtonHoverBorderColorProperty); }
        }

        /// <summary>
        /// Gets the pressed border color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonPressedBorderColor
        {
            // The default is transparent, the same as the normal border.
            get { return (Color)GetValue(OkButtonPressedBorderColorProperty); }
        }

        /// <summary>
        /// Gets the disabled border color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonDisabledBorderColor
        {
            // The default is transparent, the same as the normal border.
            get { return (Color)GetValue(OkButtonDisabledBorderColorProperty); }
        }

        /// <summary>
        /// Gets the border thickness for the OK button in the password dialog.
        /// </summary>
        internal double OkButtonBorderThickness
        {
            // The default is 0. Because the border colours also default to transparent, a border
            // appears only when a theme sets both a nonzero thickness and a visible colour.
            get { return (double)GetValue(OkButtonBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the hover border thickness for the OK button in the password dialog.
        /// </summary>
        internal double OkButtonHoverBorderThickness
        {
            // The default is 0, matching the normal thickness, so the border size does not change
            // on hover before a theme is applied.
            get { return (double)GetValue(OkButtonHoverBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the pressed border thickness for the OK button in the password dialog.
        /// </summary>
        internal double OkButtonPressedBorderThickness
        {
            // The default is 0, matching the normal thickness.
            get { return (double)GetValue(OkButtonPressedBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the disabled border thickness for the OK button in the password dialog.
        /// </summary>
        internal double OkButtonDisabledBorderThickness
        {
            // The default is 0, matching the normal thickness.
            get { return (double)GetValue(OkButtonDisabledBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the background color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonBackgroundColor
        {
            // The default is transparent, so in the normal state the OK button shows the dialog
            // background behind it.
            get { return (Color)GetValue(OkButtonBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the hover background color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonHoverBackgroundColor
        {
            // The default is the OK text colour 103, 80, 164 at alpha 20 of 255, about 8% opacity.
            // This gives a light tint that lets the dialog background show through.
            get { return (Color)GetValue(OkButtonHoverBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the pressed background color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonPressedBackgroundColor
        {
            // The default is the same colour at alpha 31 of 255, about 12% opacity. That is a
            // slightly stronger tint than hover (20), so pressing reads as deeper than hovering.
            get { return (Color)GetValue(OkButtonPressedBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the disabled background color for the OK button in the password dialog.
        /// </summary>
        internal Color OkButtonDisabledBackgroundColor
        {
            // The default is transparent, the same as the normal background. Before a theme is
            // applied, a disabled button differs only by its faded text.
            get { return (Color)GetValue(OkButtonDisabledBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the font size for the OK button in the password dialog.
        /// </summary>
        internal double OkButtonFontSize
        {
            // The default is 14, the same as the description text.
            get { return (double)GetValue(OkButtonFontSizeProperty); }
        }

        /// <summary>
        /// Gets the corner radius for the OK button in the password dialog.
        /// </summary>
        internal double OkButtonCornerRadius
        {
            // The default is 20.
            get { return (double)GetValue(OkButtonCornerRadiusProperty); }
        }

        /// <summary>
        /// Gets the text color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonTextColor
        {
            // Every cancel button default equals its OK button counterpart: the text colours, the
            // transparent borders of thickness 0, the 8% and 12% background tints, font size 14
            // and corner radius 20. The two buttons look alike until a theme sets them apart.
            get => (Color)GetValue(CancelButtonTextColorProperty);
        }

        /// <summary>
        /// Gets the hover text color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonHoverTextColor
        {
            // The default is the normal cancel text colour. Before a theme is applied, hover is
            // shown by the background tint.
            get => (Color)GetValue(CancelButtonHoverTextColorProperty);
        }

        /// <summary>
        /// Gets the pressed text color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonPressedTextColor
        {
            // The default is the normal cancel text colour. Before a theme is applied, pressed is
            // shown by the background tint.
            get => (Color)GetValue(CancelButtonPressedTextColorProperty);
        }

        /// <summary>
        /// Gets the disabled text color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonDisabledTextColor
        {
            // The default is 28, 27, 31 at alpha 97 of 255, about 38% opacity, the same as the
            // disabled OK text.
            get => (Color)GetValue(CancelButtonDisabledTextColorProperty);
        }

        /// <summary>
        /// Gets the border color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonBorderColor
        {
            get { return (Color)GetValue(CancelButtonBorderColorProperty); }
        }

        /// <summary>
        /// Gets the hover border color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonHoverBorderColor
        {
            get { return (Color)GetValue(CancelButtonHoverBorderColorProperty); }
        }

        /// <summary>
        /// Gets the pressed border color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonPressedBorderColor
        {
            get { return (Color)GetValue(CancelButtonPressedBorderColorProperty); }
        }

        /// <summary>
        /// Gets the disabled border color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonDisabledBorderColor
        {
            get { return (Color)GetValue(CancelButtonDisabledBorderColorProperty); }
        }

        /// <summary>
        /// Gets the border thickness for the cancel button in the password dialog.
        /// </summary>
        internal double CancelButtonBorderThickness
        {
            // The default is 0. Paired with the transparent border colours, no cancel button
            // border shows until a theme sets both values.
            get { return (double)GetValue(CancelButtonBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the hover border thickness for the cancel button in the password dialog.
        /// </summary>
        internal double CancelButtonHoverBorderThickness
        {
            get { return (double)GetValue(CancelButtonHoverBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the pressed border thickness for the cancel button in the password dialog.
        /// </summary>
        internal double CancelButtonPressedBorderThickness
        {
            get { return (double)GetValue(CancelButtonPressedBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the disabled border thickness for the cancel button in the password dialog.
        /// </summary>
        internal double CancelButtonDisabledBorderThickness
        {
            get { return (double)GetValue(CancelButtonDisabledBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the background color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonBackgroundColor
        {
            get { return (Color)GetValue(CancelButtonBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the hover background color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonHoverBackgroundColor
        {
            // The default is 103, 80, 164 at alpha 20 of 255, about 8% opacity.
            get { return (Color)GetValue(CancelButtonHoverBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the pressed background color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonPressedBackgroundColor
        {
            // The default is 103, 80, 164 at alpha 31 of 255, about 12% opacity.
            get { return (Color)GetValue(CancelButtonPressedBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the disabled background color for the cancel button in the password dialog.
        /// </summary>
        internal Color CancelButtonDisabledBackgroundColor
        {
            // The default is transparent, so before a theme is applied a disabled cancel button
            // differs only by its faded text.
            get { return (Color)GetValue(CancelButtonDisabledBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the font size for the cancel button in the password dialog.
        /// </summary>
        internal double CancelButtonFontSize
        {
            get { return (double)GetValue(CancelButtonFontSizeProperty); }
        }

        /// <summary>
        /// Gets the corner radius for the cancel button in the password dialog.
        /// </summary>
        internal double CancelButtonCornerRadius
        {
            get { return (double)GetValue(CancelButtonCornerRadiusProperty); }
        }

        /// <summary>
        /// Gets the icon border color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonIconBorderColor
        {
            // The default is transparent. The close button has normal, hover and pressed members
            // but no disabled member.
            get { return (Color)GetValue(CloseButtonIconBorderColorProperty); }
        }

        /// <summary>
        /// Gets the hover icon border color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonHoverIconBorderColor
        {
            get { return (Color)GetValue(CloseButtonHoverIconBorderColorProperty); }
        }

        /// <summary>
        /// Gets the pressed icon border color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonPressedIconBorderColor
        {
            get { return (Color)GetValue(CloseButtonPressedIconBorderColorProperty); }
        }

        /// <summary>
        /// Gets the icon border thickness for the close button in the password dialog.
        /// </summary>
        internal double CloseButtonIconBorderThickness
        {
            // The default is 0. Together with the transparent icon border colours, the close icon
            // has no visible border until a theme sets one.
            get { return (double)GetValue(CloseButtonIconBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the hover icon border thickness for the close button in the password dialog.
        /// </summary>
        internal double CloseButtonHoverIconBorderThickness
        {
            get { return (double)GetValue(CloseButtonHoverIconBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the pressed icon border thickness for the close button in the password dialog.
        /// </summary>
        internal double CloseButtonPressedIconBorderThickness
        {
            get { return (double)GetValue(CloseButtonPressedIconBorderThicknessProperty); }
        }

        /// <summary>
        /// Gets the background color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonBackgroundColor
        {
            // The default is transparent, so the close button shows the dialog background until it
            // is hovered or pressed.
            get { return (Color)GetValue(CloseButtonBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the hover background color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonHoverBackgroundColor
        {
            // The default is 73, 69, 79, the same colour as the close icon's "#49454F", at alpha
            // 20 of 255, about 8% opacity. The hover tint is therefore a faint wash of the icon's
            // own colour.
            get { return (Color)GetValue(CloseButtonHoverBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the pressed background color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonPressedBackgroundColor
        {
            // The default is the same colour at alpha 31 of 255, about 12% opacity, slightly
            // stronger than hover.
            get { return (Color)GetValue(CloseButtonPressedBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the font size for the close button in the password dialog.
        /// </summary>
        internal double CloseButtonFontSize
        {
            // The default is 24, larger than any text size in the dialog, including the title at
            // 18.
            get { return (double)GetValue(CloseButtonFontSizeProperty); }
        }

        /// <summary>
        /// Gets the icon foreground color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonIconForegroundColor
        {
            // The default "#49454F" is opaque. The hover and pressed defaults are the same, so
            // state feedback comes from the background tints.
            get => (Color)GetValue(CloseButtonIconForegroundColorProperty);
        }

        /// <summary>
        /// Gets the hover icon foreground color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonHoverIconForegroundColor
        {
            get => (Color)GetValue(CloseButtonHoverIconForegroundColorProperty);
        }

        /// <summary>
        /// Gets the pressed icon foreground color for the close button in the password dialog.
        /// </summary>
        internal Color CloseButtonPressedIconForegroundColor
        {
            get => (Color)GetValue(CloseButtonPressedIconForegroundColorProperty);
        }

        /// <summary>
        /// Gets the font size of the dialog title.
        /// </summary>
        internal double DialogTitleFontSize
        {
            // The default is 18, larger than the 14 used for the description and buttons.
            get { return (double)GetValue(DialogTitleFontSizeProperty); }
        }

        /// <summary>
        /// Gets the text color of the dialog title.
        /// </summary>
        internal Color DialogTitleTextColor
        {
            // The default is opaque "#1C1B1F". It has the same red, green and blue values as the
            // faded disabled button text, 28, 27, 31, but at full opacity.
            get => (Color)GetValue(DialogTitleTextColorProperty);
        }

        /// <summary>
        /// Gets the font size of the dialog description.
        /// </summary>
        internal double DialogDescriptionFontSize
        {
            // The default is 14, matching the button font size.
            get { return (double)GetValue(DialogDescriptionFontSizeProperty); }
        }

        /// <summary>
        /// Gets the text color of the dialog description.
        /// </summary>
        internal Color DialogDescriptionTextColor
        {
            // The default is opaque "#49454F", the same as the entry text and the close icon.
            get => (Color)GetValue(DialogDescriptionTextColorProperty);
        }

        /// <summary>
        /// Gets the corner radius of the dialog.
        /// </summary>
        internal double DialogCornerRadius
        {
            // The default is 28, the largest radius in the dialog. The buttons use 20 and the
            // entry outline uses 4.
            get { return (double)GetValue(DialogCornerRadiusProperty); }
        }

        /// <summary>
        /// Gets the background color of the dialog.
        /// </summary>
        internal Color DialogBackgroundColor
        {
            // The default is opaque "#F3EDF7". The partly transparent button tints are drawn over
            // this colour.
            get { return (Color)GetValue(DialogBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets the border color of the dialog.
        /// </summary>
        internal Color DialogBorderColor
        {
            // The default is transparent, so no dialog border shows unless a theme supplies a
            // colour.
            get { return (Color)GetValue(DialogBorderColorProperty); }
        }

        /// <summary>
        /// Gets the border thickness of the dialog.
        /// </summary>
        internal double DialogBorderThickness
        {
            // The default is 0. As with the buttons, a dialog border needs both a nonzero
            // thickness and a visible colour from the theme.
            get { return (double)GetValue(DialogBorderThicknessProperty); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Invoked when the common theme changes.
        /// </summary>
        /// <param name="oldTheme">The previous theme.</param>
        /// <param name="newTheme">The new theme.</param>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Invoked when the control theme changes and binds the styling properties to the theme resources.
        /// </summary>
        /// <param name="oldTheme">The previous theme.</param>
        /// <param name="newTheme">The new theme.</param>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Each call binds its own property, so the order of these lines has no effect. Because
            // they are dynamic bindings, a later change to a resource value reaches the property
            // without this method running again. Binding a property a second time replaces its
            // earlier binding rather than adding a second one. The oldTheme and newTheme arguments
            // are not read, so every call rebinds the full set whatever the theme names are.
            SetDynamicResource(OkButtonTextColorProperty, "SfPdfViewerNormalDialogOkButtonTextColor");
            SetDynamicResource(OkButtonHoverTextColorProperty, "SfPdfViewerHoverDialogOkButtonTextColor");
            SetDynamicResource(OkButtonPressedTextColorProperty, "SfPdfViewerPressedDialogOkButtonTextColor");
            SetDynamicResource(OkButtonDisabledTextColorProperty, "SfPdfViewerDisabledDialogOkButtonTextColor");
            SetDynamicResource(OkButtonBackgroundColorProperty, "SfPdfViewerNormalDialogOkButtonBackgroundColor");
            SetDynamicResource(OkButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogOkButtonBackgroundColor");
            SetDynamicResource(OkButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogOkButtonBackgroundColor");
            SetDynamicResource(OkButtonDisabledBackgroundColorProperty, "SfPdfViewerDisabledDialogOkButtonBackgroundColor");
            SetDynamicResource(OkButtonBorderColorProperty, "SfPdfViewerNormalDialogOkButtonBorderColor");
            SetDynamicResource(OkButtonHoverBorderColorProperty, "SfPdfViewerHoverDialogOkButtonBorderColor");
            SetDynamicResource(OkButtonPressedBorderColorProperty, "SfPdfViewerPressedDialogOkButtonBorderColor");
            SetDynamicResource(OkButtonDisabledBorderColorProperty, "SfPdfViewerDisabledDialogOkButtonBorderColor");
            SetDynamicResource(OkButtonBorderThicknessProperty, "SfPdfViewerNormalDialogOkButtonBorderThickness");
            SetDynamicResource(OkButtonHoverBorderThicknessProperty, "SfPdfViewerHoverDialogOkButtonBorderThickness");
            SetDynamicResource(OkButtonPressedBorderThicknessProperty, "SfPdfViewerPressedDialogOkButtonBorderThickness");
            SetDynamicResource(OkButtonDisabledBorderThicknessProperty, "SfPdfViewerDisabledDialogOkButtonBorderThickness");
            // Font size and corner radius have only Normal keys. The same value serves every
            // button state.
            SetDynamicResource(OkButtonFontSizeProperty, "SfPdfViewerNormalDialogOkButtonFontSize");
            SetDynamicResource(OkButtonCornerRadiusProperty, "SfPdfViewerNormalDialogOkButtonCornerRadius");
            // The cancel button keys mirror the OK button keys one for one, with CancelButton in
            // place of OkButton.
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
            // The close button is bound for Normal, Hover and Pressed only. It has no Disabled
            // keys, unlike the OK and cancel buttons.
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
            SetDynamicResource(CloseButtonIconForegroundColorProperty, "SfPdfViewerNormalDialogCloseButtonIconForegroundColor");
            SetDynamicResource(CloseButtonHoverIconForegroundColorProperty, "SfPdfViewerHoverDialogCloseButtonIconForegroundColor");
            SetDynamicResource(CloseButtonPressedIconForegroundColorProperty, "SfPdfViewerPressedDialogCloseButtonIconForegroundColor");
            // The password entry keys drop the Dialog segment: SfPdfViewerNormalPasswordEntry +
            // property, not SfPdfViewerNormalDialog + property.
            SetDynamicResource(PasswordEntryOutlineCornerRadiusProperty, "SfPdfViewerNormalPasswordEntryOutlineCornerRadius");
            SetDynamicResource(PasswordEntryStrokeProperty, "SfPdfViewerNormalPasswordEntryStroke");
            SetDynamicResource(PasswordEntryFocusedStrokeThicknessProperty, "SfPdfViewerNormalPasswordEntryFocusedStrokeThickness");
            SetDynamicResource(PasswordEntryUnFocusedStrokeThicknessProperty, "SfPdfViewerNormalPasswordEntryUnFocusedStrokeThickness");
            SetDynamicResource(PasswordEntryErrorTextColorProperty, "SfPdfViewerNormalPasswordEntryErrorTextColor");
            SetDynamicResource(PasswordEntryErrorTextFontSizeProperty, "SfPdfViewerNormalPasswordEntryErrorTextFontSize");
            // The getter casts this property to Brush, so the value stored under this key must be
            // usable as a Brush rather than a plain Color.
            SetDynamicResource(PasswordEntryContainerBackgroundProperty, "SfPdfViewerNormalPasswordEntryContainerBackground");
            // Dialog-level keys carry only the Normal state, because the dialog body has no hover,
            // pressed or disabled variants here.
            SetDynamicResource(DialogTitleFontSizeProperty, "SfPdfViewerNormalDialogTitleFontSize");
            SetDynamicResource(DialogTitleTextColorProperty, "SfPdfViewerNormalDialogTitleTextColor");
            SetDynamicResource(DialogDescriptionFontSizeProperty, "SfPdfViewerNormalDialogDescriptionFontSize");
            SetDynamicResource(DialogDescriptionTextColorProperty, "SfPdfViewerNormalDialogDescriptionTextColor");
            SetDynamicResource(DialogCornerRadiusProperty, "SfPdfViewerNormalDialogCornerRadius");
            SetDynamicResource(DialogBackgroundColorProperty, "SfPdfViewerNormalDialogBackgroundColor");
            SetDynamicResource(DialogBorderColorProperty, "SfPdfViewerNormalDialogBorderColor");
            SetDynamicResource(DialogBorderThicknessProperty, "SfPdfViewerNormalDialogBorderThickness");
            SetDynamicResource(PasswordEntryTextColorProperty, "SfPdfViewerNormalPasswordEntryTextColor");
        }

        #endregion
    }
}
