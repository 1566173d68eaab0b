/*
 * Shows a title and a wrapped message with a single OK button, and applies optional theme settings
 * to it. The constructor builds the message label and the OK button and places them in the body
 * and footer of the base dialog. SetContent fills in the text before showing, and
 * ApplyStyleForButtons changes nothing until MessageDialogSettings has been set. Pressing OK
 * resets the button's style and closes the dialog, and OnClose then clears both texts.
 */
using Microsoft.Maui.Controls.Shapes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the dialog that shows an error or information message with an OK button.
    /// </summary>
    internal class MessageDialog : DialogBase
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor and kept for the dialog's lifetime; SetContent writes
        /// the message here and OnClose empties it.
        /// </summary>
        private Label? m_descriptionLabel;

        /// <summary>
        /// The footer's only button; ApplyStyleForButtons styles it only when it is a
        /// MaterialTextButton.
        /// </summary>
        private Button? m_okButton;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageDialog"/> class.
        /// </summary>
        internal MessageDialog()
        {
            // The title stays empty until SetContent supplies one.
            this.Title = string.Empty;
            if (this.Dialog != null)
            {
                // Uses the same 312 as the label's MaximumWidthRequest, so the message is kept to
                // the dialog's requested width.
                this.Dialog.WidthRequest = 312;
            }

            // Word wrapping with a width cap lets a long message run onto more lines rather than
            // growing past 312 wide.
            this.m_descriptionLabel = new Label
            {
                MaximumWidthRequest = 312,
                LineHeight = 1.25,
                FontAutoScalingEnabled = false,
                LineBreakMode = LineBreakMode.WordWrap,
            };
            this.AddBody(this.m_descriptionLabel);
            // Falls back to "OK" when the localized lookup returns null.
            this.m_okButton = this.CreateTextButton(SfPdfViewerResources.GetLocalizedString("Ok") ?? "OK");
            this.m_okButton.FontAutoScalingEnabled = false;
            this.m_okButton.Clicked += this.OkButton_Clicked;
            // Passes an empty Thickness as the spacing argument for the footer.
            this.AddFooterOptions(new List<Button> { this.m_okButton }, new Thickness());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the theme settings the dialog takes its colors and sizes from.
        /// </summary>
        internal MessageDialogThemeSettings? MessageDialogSettings { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the title and the message of the dialog.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="message">The message of the dialog.</param>
        internal void SetContent(string title, string message)
        {
            // Setting Title needs no null check, unlike the label, which is nullable.
            this.Title = title;
            if (this.m_descriptionLabel != null)
            {
                this.m_descriptionLabel.Text = message;
                // Called after Text is assigned, so it runs on the new message.
                this.m_descriptionLabel.SetAccessibility();
            }
        }

        /// <summary>
        /// Applies the <see cref="MessageDialogSettings"/> to the buttons, labels and background of the dialog.
        /// </summary>
        internal void ApplyStyleForButtons()
        {
            // Read into a local once, so every property below comes from the same settings object.
            MessageDialogThemeSettings? settings = this.MessageDialogSettings;
            // Without settings every element keeps its current colors and sizes.
            if (settings == null)
                return;

            // A close button of any other type keeps its own style.
            if (this.CloseButton is MaterialIconButton closeButton)
            {
                closeButton.NormalBackgroundColor = settings.CloseButtonBackgroundColor;
                closeButton.HoverBackgroundColor = settings.CloseButtonHoverBackgroundColor;
                closeButton.PressedBackgroundColor = settings.CloseButtonPressedBackgroundColor;
                closeButton.NormalBorderColor = settings.CloseButtonIconBorderColor;
                closeButton.HoverBorderColor = settings.CloseButtonHoverIconBorderColor;
                closeButton.PressedBorderColor = settings.CloseButtonPressedIconBorderColor;
                closeButton.NormalBorderThickness = settings.CloseButtonIconBorderThickness;
                closeButton.HoverBorderThickness = settings.CloseButtonHoverIconBorderThickness;
                closeButton.PressedBorderThickness = settings.CloseButtonPressedIconBorderThickness;
                closeButton.NormalTextColor = settings.CloseButtonIconForegroundColor;
                closeButton.HoverTextColor = settings.CloseButtonHoverIconForegroundColor;
                closeButton.PressedTextColor = settings.CloseButtonPressedIconForegroundColor;
                closeButton.NormalFontSize = settings.CloseButtonFontSize;
            }

            // Every OK-button state is covered (normal, hover, pressed, disabled), plus font size
            // and corner radius.
            if (this.m_okButton is MaterialTextButton okButton)
            {
                okButton.NormalTextColor = settings.OkButtonTextColor;
                okButton.HoverTextColor = settings.OkButtonHoverTextColor;
                okButton.PressedTextColor = settings.OkButtonPressedTextColor;
                okButton.DisabledTextColor = settings.OkButtonDisabledTextColor;
                okButton.NormalBackgroundColor = settings.OkButtonBackgroundColor;
                okButton.HoverBackgroundColor = settings.OkButtonHoverBackgroundColor;
                okButton.PressedBackgroundColor = settings.OkButtonPressedBackgroundColor;
                okButton.DisabledBackgroundColor = settings.OkButtonDisabledBackgroundColor;
                okButton.NormalBorderColor = settings.OkButtonBorderColor;
                okButton.HoverBorderColor = settings.OkButtonHoverBorderColor;
                okButton.PressedBorderColor = settings.OkButtonPressedBorderColor;
                okButton.DisabledBorderColor = settings.OkButtonDisabledBorderColor;
                okButton.NormalBorderThickness = settings.OkButtonBorderThickness;
                okButton.HoverBorderThickness = settings.OkButtonHoverBorderThickness;
                okButton.PressedBorderThickness = settings.OkButtonPressedBorderThickness;
                okButton.DisabledBorderThickness = settings.OkButtonDisabledBorderThickness;
                okButton.NormalFontSize = settings.OkButtonFontSize;
                okButton.NormalCornerRadius = settings.OkButtonCornerRadius;
            }

            // TitleLabel comes from the base dialog and may be null, so it is checked before
            // styling.
            if (this.TitleLabel != null)
            {
                this.TitleLabel.FontSize = settings.DialogTitleFontSize;
                this.TitleLabel.TextColor = settings.DialogTitleTextColor;
            }

            if (this.m_descriptionLabel != null)
            {
                this.m_descriptionLabel.FontSize = settings.DialogDescriptionFontSize;
                this.m_descriptionLabel.TextColor = settings.DialogDescriptionTextColor;
            }

            // The dialog's own background gets DialogBackgroundColor, which is separate from the
            // border color applied below.
            if (this.Dialog != null)
            {
                this.Dialog.BackgroundColor = settings.DialogBackgroundColor;
            }

            // The corner radius is applied only when the stroke shape is a RoundRectangle; other
            // shapes are left as they are.
            if (this.BackgroundContent.StrokeShape is RoundRectangle roundRectangle)
            {
                roundRectangle.CornerRadius = settings.DialogCornerRadius;
            }

            // The border color goes to BackgroundContent's BackgroundColor, not to its stroke
            // color, while StrokeThickness gets the border thickness.
            this.BackgroundContent.BackgroundColor = settings.DialogBorderColor;
            this.BackgroundContent.StrokeThickness = settings.DialogBorderThickness;
        }

        private void OkButton_Clicked(object? sender, EventArgs e)
        {
            // Assumes the event always supplies a sender; the style is reset before closing.
            this.ResetButtonStyleOnClose(sender!);
            this.Close();
        }

        /// <summary>
        /// Clears the title and the message when the dialog closes.
        /// </summary>
        protected override void OnClose()
        {
            // Clearing here means a reused dialog shows no earlier text before the next
            // SetContent.
            this.Title = string.Empty;
            if (this.m_descriptionLabel != null)
            {
                this.m_descriptionLabel.Text = string.Empty;
            }

            // Runs only after both texts have been cleared.
            base.OnClose();
        }

        #endregion
    }
}
