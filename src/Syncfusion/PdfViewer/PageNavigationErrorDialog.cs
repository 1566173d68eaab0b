using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Core;
using System;
using System.Collections.Generic;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Security;
using Syncfusion.Pdf;
#if ANDROID
using Microsoft.Maui.Devices;
#endif
#if IOS
using UIKit;
#endif
#if WINDOWS
using Microsoft.Maui.Platform;
#endif
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Toolbar;
using Syncfusion.Maui.ListView;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    ///  Represents the page navigation error dialog.
    /// </summary>
    internal class PageNavigationErrorDialog : DialogBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageNavigationErrorDialog" /> class.
        /// </summary>
        internal PageNavigationErrorDialog()
        {
            this.Title = "";
            if (this.Dialog != null)
            {
                this.Dialog.WidthRequest = 312;
            }
            this.CreateDescription();
            this.AddBody(this.DescriptionLabel);
            this.AddFooterOptions(this.CreateOptions(), new Thickness());
        }

        private Label? DescriptionLabel;

        internal MessageDialogThemeSettings? MessageDialogSettings { get; set; }

        private Button? okButton;

         /// <summary>
        ///  Set the Content.
        /// </summary>
        /// <param name="title" type="string">the title of the dailog</param>
        /// <param name="content" type="string">the content of the dailog dialog</param>

        internal void SetContent(string title,string content)
        {
            this.Title = title; 
            if (this.DescriptionLabel != null)
            {
                this.DescriptionLabel.Text = @content;
                this.DescriptionLabel.SetAccessibility();
            }
        }

         /// <summary>
        ///  apply the custom button style. 
        /// </summary>
        internal void ApplyStyleForButtons()
        {
            if (this.MessageDialogSettings != null)
            {
#if !MACCATALYST
                if (this.CloseButton is MaterialIconButton closeButton)
                {
                    closeButton.NormalBackgroundColor = this.MessageDialogSettings.CloseButtonBackgroundColor;
                    closeButton.HoverBackgroundColor = this.MessageDialogSettings.CloseButtonHoverBackgroundColor;
                    closeButton.PressedBackgroundColor = this.MessageDialogSettings.CloseButtonPressedBackgroundColor;
                    closeButton.NormalBorderColor = this.MessageDialogSettings.CloseButtonIconBorderColor;
                    closeButton.HoverBorderColor = this.MessageDialogSettings.CloseButtonHoverIconBorderColor;
                    closeButton.PressedBorderColor = this.MessageDialogSettings.CloseButtonPressedIconBorderColor;
                    closeButton.NormalBorderThickness = this.MessageDialogSettings.CloseButtonIconBorderThickness;
                    closeButton.HoverBorderThickness = this.MessageDialogSettings.CloseButtonHoverIconBorderThickness;
                    closeButton.PressedBorderThickness = this.MessageDialogSettings.CloseButtonPressedIconBorderThickness;
                    closeButton.NormalTextColor = this.MessageDialogSettings.CloseButtonIconForegroundColor;
                    closeButton.HoverTextColor = this.MessageDialogSettings.CloseButtonHoverIconForegroundColor;
                    closeButton.PressedTextColor = this.MessageDialogSettings.CloseButtonPressedIconForegroundColor;
                    closeButton.NormalFontSize = this.MessageDialogSettings.CloseButtonFontSize;
                }
#endif
                if (this.okButton is MaterialTextButton materialOkButton)
                {
                    materialOkButton.NormalTextColor = this.MessageDialogSettings.OkButtonTextColor;
                    materialOkButton.HoverTextColor = this.MessageDialogSettings.OkButtonHoverTextColor;
                    materialOkButton.PressedTextColor = this.MessageDialogSettings.OkButtonPressedTextColor;
                    materialOkButton.DisabledTextColor = this.MessageDialogSettings.OkButtonDisabledTextColor;
                    materialOkButton.NormalBackgroundColor = this.MessageDialogSettings.OkButtonBackgroundColor;
                    materialOkButton.HoverBackgroundColor = this.MessageDialogSettings.OkButtonHoverBackgroundColor;
                    materialOkButton.PressedBackgroundColor = this.MessageDialogSettings.OkButtonPressedBackgroundColor;
                    materialOkButton.DisabledBackgroundColor = this.MessageDialogSettings.OkButtonDisabledBackgroundColor;
                    materialOkButton.NormalBorderColor = this.MessageDialogSettings.OkButtonBorderColor;
                    materialOkButton.HoverBorderColor = this.MessageDialogSettings.OkButtonHoverBorderColor;
                    materialOkButton.PressedBorderColor = this.MessageDialogSettings.OkButtonPressedBorderColor;
                    materialOkButton.DisabledBorderColor = this.MessageDialogSettings.OkButtonDisabledBorderColor;
                    materialOkButton.NormalBorderThickness = this.MessageDialogSettings.OkButtonBorderThickness;
                    materialOkButton.HoverBorderThickness = this.MessageDialogSettings.OkButtonHoverBorderThickness;
                    materialOkButton.PressedBorderThickness = this.MessageDialogSettings.OkButtonPressedBorderThickness;
                    materialOkButton.DisabledBorderThickness = this.MessageDialogSettings.OkButtonDisabledBorderThickness;
                    materialOkButton.NormalFontSize = this.MessageDialogSettings.OkButtonFontSize;
                    materialOkButton.NormalCornerRadius = this.MessageDialogSettings.OkButtonCornerRadius;
                }
                if (this.TitleLabel != null)
                {
                    this.TitleLabel.FontSize = this.MessageDialogSettings.DialogTitleFontSize;
                    this.TitleLabel.TextColor = this.MessageDialogSettings.DialogTitleTextColor;
                }

                if (this.DescriptionLabel != null)
                {
                    this.DescriptionLabel.FontSize = this.MessageDialogSettings.DialogDescriptionFontSize;
                    this.DescriptionLabel.TextColor = this.MessageDialogSettings.DialogDescriptionTextColor;
                }
                if (this.Dialog != null)
                {
                    this.Dialog.BackgroundColor = this.MessageDialogSettings.DialogBackgroundColor;
                }
                if(this.BackgroundContent.StrokeShape is RoundRectangle roundRectangle)
                {
                    roundRectangle.CornerRadius = this.MessageDialogSettings.DialogCornerRadius;
                }
                this.BackgroundContent.BackgroundColor = this.MessageDialogSettings.DialogBorderColor;
                this.BackgroundContent.StrokeThickness = this.MessageDialogSettings.DialogBorderThickness; 
            }
        }

        /// <summary>
        /// Create the description.
        /// </summary>
        private void CreateDescription()
        {
            this.DescriptionLabel = new Label()
            {
                MaximumWidthRequest = 312,
                LineHeight = 1.25,
                FontAutoScalingEnabled = false,
                LineBreakMode = LineBreakMode.WordWrap,
            };
        }

        /// <summary>
        ///Create the Close button Click event.
        /// </summary>
        /// <param name="sender">The event raiser.</param>
        /// <param name="e">Event arguments.</param>
        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            this.ResetButtonStyleOnClose(sender);
            this.Close();
        }

        /// <summary>
        /// Create the Ok button.
        /// </summary>
        /// <returns>Returns the list of button</returns>
        private List<Button> CreateOptions()
        {
            this.okButton = this.CreateTextButton(SfPdfViewerResources.GetLocalizedString("Ok")!);
            this.okButton.FontAutoScalingEnabled = false;
            this.okButton.Clicked += this.CloseButton_Clicked;
            List<Button> options = new List<Button>
            {
                this.okButton
            };

            return options;
        }

        /// <summary>
        /// Reset the error dialog description.
        /// </summary>
        protected override void OnClose()
        {
            this.Title = "";
            if (this.DescriptionLabel != null)
            {
                this.DescriptionLabel.Text = "";
            }
            base.OnClose();
        }
    }
}
