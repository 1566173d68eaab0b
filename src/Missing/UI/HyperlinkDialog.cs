/*
 * Asks the user before a web link from the document is opened. SetContent fills the title and
 * message, and ApplyStyleForButtons copies a HyperlinkThemeSettings onto the close, open and
 * cancel buttons, the labels and the frame. The open button launches the Uri property.
 * ApplyStyleForButtons changes nothing until HyperlinkSettings is assigned. OnClose clears the
 * title, message and Uri, so SetContent and Uri must be set again before each showing.
 */
using System.Diagnostics;
using Microsoft.Maui.Controls.Shapes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the dialog that asks the user before a web link of the document is opened.
    /// </summary>
    internal class HyperlinkDialog : DialogBase
    {
        #region Fields

        private Label? m_descriptionLabel;

        private Button? m_cancelButton;

        private Button? m_openButton;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HyperlinkDialog"/> class.
        /// </summary>
        internal HyperlinkDialog()
        {
            this.Title = string.Empty;
            // Dialog can be null, so the width is set only when it exists. The 312 matches the
            // description label's MaximumWidthRequest, so the text fills the dialog's width.
            if (this.Dialog != null)
            {
                this.Dialog.WidthRequest = 312;
            }

            // CharacterWrap lets a long link with no spaces break at any character instead of
            // running past the 312 width.
            this.m_descriptionLabel = new Label
            {
                MaximumWidthRequest = 312,
                LineHeight = 1.25,
                FontAutoScalingEnabled = false,
                LineBreakMode = LineBreakMode.CharacterWrap,
            };
            this.AddBody(this.m_descriptionLabel);

            // When the localized lookup returns null, the English literal is used as the button
            // text.
            this.m_cancelButton = this.CreateTextButton(SfPdfViewerResources.GetLocalizedString("Cancel") ?? "Cancel");
            this.m_cancelButton.FontAutoScalingEnabled = false;
            this.m_cancelButton.Clicked += this.CancelButton_Clicked;
            this.m_openButton = this.CreateTextButton(SfPdfViewerResources.GetLocalizedString("Open") ?? "Open");
            this.m_openButton.FontAutoScalingEnabled = false;
            this.m_openButton.Clicked += this.OpenButton_Clicked;
            // The buttons go to the footer in list order: cancel first, then open.
            this.AddFooterOptions(new List<Button> { this.m_cancelButton, this.m_openButton }, new Thickness());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the web link that the open button opens.
        /// </summary>
        internal string? Uri { get; set; }

        /// <summary>
        /// Gets or sets the theme settings the dialog takes its colors and sizes from.
        /// </summary>
        internal HyperlinkThemeSettings? HyperlinkSettings { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the title and the message of the dialog.
        /// </summary>
        /// <param name="title">The title of the dialog.</param>
        /// <param name="message">The message of the dialog, naming the link.</param>
        internal void SetContent(string title, string message)
        {
            this.Title = title;
            if (this.m_descriptionLabel != null)
            {
                this.m_descriptionLabel.Text = message;
                this.m_descriptionLabel.SetAccessibility();
            }
        }

        /// <summary>
        /// Applies the <see cref="HyperlinkSettings"/> to the buttons, labels and background of the dialog.
        /// </summary>
        internal void ApplyStyleForButtons()
        {
            HyperlinkThemeSettings? settings = this.HyperlinkSettings;
            // With no settings, every current color and size is left as it is.
            if (settings == null)
                return;

            // The pattern match skips styling when CloseButton is not a MaterialIconButton. Each
            // MaterialButton setter re-runs UpdateStateStyle, so new values show at once in
            // whatever state the button is in.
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
                // MaterialButton keeps a single font size for all states, so only the normal one
                // is set.
                closeButton.NormalFontSize = settings.CloseButtonFontSize;
            }

            if (this.m_openButton is MaterialTextButton openButton)
            {
                openButton.NormalTextColor = settings.OpenButtonTextColor;
                openButton.HoverTextColor = settings.OpenButtonHoverTextColor;
                openButton.PressedTextColor = settings.OpenButtonPressedTextColor;
                openButton.DisabledTextColor = settings.OpenButtonDisabledTextColor;
                openButton.NormalBackgroundColor = settings.OpenButtonBackgroundColor;
                openButton.HoverBackgroundColor = settings.OpenButtonHoverBackgroundColor;
                openButton.PressedBackgroundColor = settings.OpenButtonPressedBackgroundColor;
                openButton.DisabledBackgroundColor = settings.OpenButtonDisabledBackgroundColor;
                openButton.NormalBorderColor = settings.OpenButtonBorderColor;
                openButton.HoverBorderColor = settings.OpenButtonHoverBorderColor;
                openButton.PressedBorderColor = settings.OpenButtonPressedBorderColor;
                openButton.DisabledBorderColor = settings.OpenButtonDisabledBorderColor;
                openButton.NormalBorderThickness = settings.OpenButtonBorderThickness;
                openButton.HoverBorderThickness = settings.OpenButtonHoverBorderThickness;
                openButton.PressedBorderThickness = settings.OpenButtonPressedBorderThickness;
                openButton.DisabledBorderThickness = settings.OpenButtonDisabledBorderThickness;
                openButton.NormalFontSize = settings.OpenButtonFontSize;
                // NormalCornerRadius rounds to a whole number, so 4.6 becomes 5 and 4.4 becomes 4.
                openButton.NormalCornerRadius = settings.OpenButtonCornerRadius;
            }

            if (this.m_cancelButton is MaterialTextButton cancelButton)
            {
                cancelButton.NormalTextColor = settings.CancelButtonTextColor;
                cancelButton.HoverTextColor = settings.CancelButtonHoverTextColor;
                cancelButton.PressedTextColor = settings.CancelButtonPressedTextColor;
                cancelButton.DisabledTextColor = settings.CancelButtonDisabledTextColor;
                cancelButton.NormalBackgroundColor = settings.CancelButtonBackgroundColor;
                cancelButton.HoverBackgroundColor = settings.CancelButtonHoverBackgroundColor;
                cancelButton.PressedBackgroundColor = settings.CancelButtonPressedBackgroundColor;
                cancelButton.DisabledBackgroundColor = settings.CancelButtonDisabledBackgroundColor;
                cancelButton.NormalBorderColor = settings.CancelButtonBorderColor;
                cancelButton.HoverBorderColor = settings.CancelButtonHoverBorderColor;
                cancelButton.PressedBorderColor = settings.CancelButtonPressedBorderColor;
                cancelButton.DisabledBorderColor = settings.CancelButtonDisabledBorderColor;
                cancelButton.NormalBorderThickness = settings.CancelButtonBorderThickness;
                cancelButton.HoverBorderThickness = settings.CancelButtonHoverBorderThickness;
                cancelButton.PressedBorderThickness = settings.CancelButtonPressedBorderThickness;
                cancelButton.DisabledBorderThickness = settings.CancelButtonDisabledBorderThickness;
                cancelButton.NormalFontSize = settings.CancelButtonFontSize;
                cancelButton.NormalCornerRadius = settings.CancelButtonCornerRadius;
            }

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

            if (this.Dialog != null)
            {
                this.Dialog.BackgroundColor = settings.DialogBackgroundColor;
            }

            // The corner radius applies only when the frame's stroke shape is a RoundRectangle;
            // any other shape keeps its corners.
            if (this.BackgroundContent.StrokeShape is RoundRectangle roundRectangle)
            {
                roundRectangle.CornerRadius = settings.DialogCornerRadius;
            }

            // The border color is painted as the BackgroundContent's background, and the border
            // thickness becomes its stroke thickness.
            this.BackgroundContent.BackgroundColor = settings.DialogBorderColor;
            this.BackgroundContent.StrokeThickness = settings.DialogBorderThickness;
        }

        private void CancelButton_Clicked(object? sender, EventArgs e)
        {
            // sender is the cancel button that raised Clicked, which is why it is treated as
            // non-null here.
            this.ResetButtonStyleOnClose(sender!);
            this.Close();
        }

        /// <summary>
        /// Closes the dialog and opens the web link with the app the system chooses for it.
        /// </summary>
        private async void OpenButton_Clicked(object? sender, EventArgs e)
        {
            // The link is read and trimmed before Close because OnClose sets Uri to null, so
            // reading it after closing would always give null.
            this.ResetButtonStyleOnClose(sender!);
            string? link = this.Uri?.Trim();
            this.Close();
            // A null, empty or whitespace-only link closes the dialog without opening anything.
            if (string.IsNullOrEmpty(link))
                return;

            if (!link.Contains("://", StringComparison.Ordinal) && !link.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
                link = "http://" + link;

            // If the text still does not parse as an absolute URI, nothing is launched and no
            // error is shown.
            if (System.Uri.TryCreate(link, UriKind.Absolute, out System.Uri? target))
            {
                try
                {
                    // Any launch failure is caught and written to the debug output, so it does not
                    // escape this async void handler.
                    await Launcher.Default.OpenAsync(target);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Clears the title, the message and the link when the dialog closes.
        /// </summary>
        protected override void OnClose()
        {
            // Clearing the title, message and link here means the next showing starts blank until
            // SetContent and Uri are set again. The base close runs after this cleanup.
            this.Title = string.Empty;
            if (this.m_descriptionLabel != null)
            {
                this.m_descriptionLabel.Text = string.Empty;
            }

            this.Uri = null;
            base.OnClose();
        }

        #endregion
    }
}
