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
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Buttons;
using Microsoft.Maui.Controls.Shapes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the password dialog for the PdfViewer control.
    /// </summary>
    internal class PasswordDialog : DialogBase
    {
        /// <summary>
        /// Gets the text content of the password typed by the end-user.
        /// </summary>
        internal string Password { get => m_password; }

        /// <summary>
        /// Occurs when the password is submitted by the user.
        /// </summary>
        internal event EventHandler<EventArgs>? PasswordSubmitted;
 
        internal PasswordDialogThemeSettings?  PasswordDialogSettings { get; set; }

        /// <summary>
        /// Notify the user that the password was incorrect and that they should retry.
        /// </summary>
        internal async void NotifyInvalidPassword()
        {
            if (SystemServicesHelper.IsScreenReaderOn())
            {
                SemanticScreenReader.Default?.Announce(PasswordErrorText);
                // Need delay to notify after screenreader annouced the text,
                // otherwise screenreader not announce the error text.
                await Task.Delay(1000);
            }
            this.Dispatch(() =>
            {
                if (this.PasswordBox is not null)
                {
                    // To show the error state of the password entry. 
                    this.PasswordBox.HasError = true;
                }

                // To focus the password entry. 
                this.PasswordEntry?.Focus();
            });
        }

        /// <summary>
        /// Runs the action on the dialog's UI thread.
        /// </summary>
        private void Dispatch(Action action)
        {
            DispatcherUtils.Dispatch(this, action);
        }

        private Label? description;

        private Button? okButton;
        private Button? cancelButton;

        private string m_password = "";

        private const string PasswordErrorText = "Check your password";

        private CustomizedEntry? PasswordEntry;

        private SfTextInputLayout? PasswordBox;

        internal Command? OKCommand;
        /// <summary>
        /// Initialize the new instance of the PasswordDialog.
        /// </summary>
        internal PasswordDialog()
        {
            this.Title = SfPdfViewerResources.GetLocalizedString("EnterPassword");
            this.AddBody(this.CreateBody());
            double buttonMargin = 0;

            this.AddFooterOptions(this.CreateOptions(), new Thickness(0, buttonMargin, 0, 0));
          
        }
        /// <summary>
        ///  apply the custom button style. 
        /// </summary>
        internal void ApplyStyleForButtons()
        {
            if (this.PasswordDialogSettings != null)
            {
                if (this.okButton is MaterialTextButton materialOkButton)
                {
                materialOkButton.NormalTextColor = this.PasswordDialogSettings.OkButtonTextColor;
                materialOkButton.HoverTextColor = this.PasswordDialogSettings.OkButtonHoverTextColor; 
                materialOkButton.PressedTextColor = this.PasswordDialogSettings.OkButtonPressedTextColor;
                materialOkButton.DisabledTextColor = this.PasswordDialogSettings.OkButtonDisabledTextColor;
                materialOkButton.NormalBackgroundColor = this.PasswordDialogSettings.OkButtonBackgroundColor;
                materialOkButton.HoverBackgroundColor= this.PasswordDialogSettings.OkButtonHoverBackgroundColor; 
                materialOkButton.PressedBackgroundColor= this.PasswordDialogSettings.OkButtonPressedBackgroundColor;
                materialOkButton.DisabledBackgroundColor = this.PasswordDialogSettings.OkButtonDisabledBackgroundColor;
                materialOkButton.NormalBorderColor = this.PasswordDialogSettings.OkButtonBorderColor;
                materialOkButton.HoverBorderColor = this.PasswordDialogSettings.OkButtonHoverBorderColor;
                materialOkButton.PressedBorderColor = this.PasswordDialogSettings.OkButtonPressedBorderColor;
                materialOkButton.DisabledBorderColor = this.PasswordDialogSettings.OkButtonDisabledBorderColor;
                materialOkButton.NormalBorderThickness = this.PasswordDialogSettings.OkButtonBorderThickness;
                materialOkButton.HoverBorderThickness = this.PasswordDialogSettings.OkButtonHoverBorderThickness;
                materialOkButton.PressedBorderThickness = this.PasswordDialogSettings.OkButtonPressedBorderThickness;
                materialOkButton.DisabledBorderThickness = this.PasswordDialogSettings.OkButtonDisabledBorderThickness;
                materialOkButton.NormalFontSize = this.PasswordDialogSettings.OkButtonFontSize;
                    materialOkButton.NormalCornerRadius = this.PasswordDialogSettings.OkButtonCornerRadius;
                }
                if (this.cancelButton is MaterialTextButton materialCancelButton)
                {
                    materialCancelButton.NormalTextColor = this.PasswordDialogSettings.CancelButtonTextColor;
                    materialCancelButton.HoverTextColor = this.PasswordDialogSettings.CancelButtonHoverTextColor;
                    materialCancelButton.PressedTextColor = this.PasswordDialogSettings.CancelButtonPressedTextColor;
                    materialCancelButton.DisabledTextColor = this.PasswordDialogSettings.CancelButtonDisabledTextColor;
                    materialCancelButton.NormalBackgroundColor = this.PasswordDialogSettings.CancelButtonBackgroundColor;
                    materialCancelButton.HoverBackgroundColor = this.PasswordDialogSettings.CancelButtonHoverBackgroundColor;
                    materialCancelButton.PressedBackgroundColor = this.PasswordDialogSettings.CancelButtonPressedBackgroundColor;
                    materialCancelButton.DisabledBackgroundColor = this.PasswordDialogSettings.CancelButtonDisabledBackgroundColor;
                    materialCancelButton.NormalBorderColor = this.PasswordDialogSettings.CancelButtonBorderColor;
                    materialCancelButton.HoverBorderColor = this.PasswordDialogSettings.CancelButtonHoverBorderColor;
                    materialCancelButton.PressedBorderColor = this.PasswordDialogSettings.CancelButtonPressedBorderColor;
                    materialCancelButton.DisabledBorderColor = this.PasswordDialogSettings.CancelButtonDisabledBorderColor;
                    materialCancelButton.NormalBorderThickness = this.PasswordDialogSettings.CancelButtonBorderThickness;
                    materialCancelButton.HoverBorderThickness = this.PasswordDialogSettings.CancelButtonHoverBorderThickness;
                    materialCancelButton.PressedBorderThickness = this.PasswordDialogSettings.CancelButtonPressedBorderThickness;
                    materialCancelButton.DisabledBorderThickness = this.PasswordDialogSettings.CancelButtonDisabledBorderThickness;
                    materialCancelButton.NormalFontSize = this.PasswordDialogSettings.CancelButtonFontSize;
                    materialCancelButton.NormalCornerRadius = this.PasswordDialogSettings.CancelButtonCornerRadius;
                }
                if (this.CloseButton is MaterialIconButton materialCloseButton)
                {
                  materialCloseButton.NormalBackgroundColor = this.PasswordDialogSettings.CloseButtonBackgroundColor;
                  materialCloseButton.HoverBackgroundColor = this.PasswordDialogSettings.CloseButtonHoverBackgroundColor;
                  materialCloseButton.PressedBackgroundColor = this.PasswordDialogSettings.CloseButtonPressedBackgroundColor; 
                  materialCloseButton.NormalBorderColor = this.PasswordDialogSettings.CloseButtonIconBorderColor;
                  materialCloseButton.HoverBorderColor = this.PasswordDialogSettings.CloseButtonHoverIconBorderColor; 
                  materialCloseButton.PressedBorderColor = this.PasswordDialogSettings.CloseButtonPressedIconBorderColor;
                  materialCloseButton.NormalBorderThickness = this.PasswordDialogSettings.CloseButtonIconBorderThickness;
                  materialCloseButton.HoverBorderThickness = this.PasswordDialogSettings.CloseButtonHoverIconBorderThickness;
                  materialCloseButton.PressedBorderThickness = this.PasswordDialogSettings.CloseButtonPressedIconBorderThickness;
                  materialCloseButton.NormalTextColor = this.PasswordDialogSettings.CloseButtonIconForegroundColor;
                  materialCloseButton.HoverTextColor = this.PasswordDialogSettings.CloseButtonHoverIconForegroundColor;
                  materialCloseButton.PressedTextColor = this.PasswordDialogSettings.CloseButtonPressedIconForegroundColor;
                    materialCloseButton.NormalFontSize = this.PasswordDialogSettings.CloseButtonFontSize;
                }
                if(this.PasswordBox != null)
                {
                    this.PasswordBox.OutlineCornerRadius = this.PasswordDialogSettings.PasswordEntryOutlineCornerRadius;
                    this.PasswordBox.ContainerBackground = this.PasswordDialogSettings.PasswordEntryContainerBackground;
                    this.PasswordBox.Stroke = this.PasswordDialogSettings.PasswordEntryStroke;
                    this.PasswordBox.UnfocusedStrokeThickness =  this.PasswordDialogSettings.PasswordEntryUnFocusedStrokeThickness;
                    this.PasswordBox.FocusedStrokeThickness = this.PasswordDialogSettings.PasswordEntryFocusedStrokeThickness;
                    this.PasswordBox.ErrorLabelStyle = new LabelStyle
                    {
                        TextColor = this.PasswordDialogSettings.PasswordEntryErrorTextColor,
                        FontSize = this.PasswordDialogSettings.PasswordEntryErrorTextFontSize
                    };
                }
                if (this.PasswordEntry != null)
                {
                    this.PasswordEntry.TextColor = this.PasswordDialogSettings.PasswordEntryTextColor;
                }
                if (this.TitleLabel != null)
                {
                    this.TitleLabel.FontSize = this.PasswordDialogSettings.DialogTitleFontSize;
                    this.TitleLabel.TextColor = this.PasswordDialogSettings.DialogTitleTextColor;
                    this.TitleLabel.WidthRequest = 312 - 40;
                }

                if (this.description != null)
                {
                    this.description.FontSize = this.PasswordDialogSettings.DialogDescriptionFontSize;
                    this.description.TextColor = this.PasswordDialogSettings.DialogDescriptionTextColor;
                }
                if (this.Dialog != null)
                {
                    this.Dialog.BackgroundColor = this.PasswordDialogSettings.DialogBackgroundColor;
                }
                if (this.BackgroundContent.StrokeShape is RoundRectangle roundRectangle)
                {
                    roundRectangle.CornerRadius = this.PasswordDialogSettings.DialogCornerRadius;
                }
                this.BackgroundContent.BackgroundColor = this.PasswordDialogSettings.DialogBorderColor;
                this.BackgroundContent.StrokeThickness = this.PasswordDialogSettings.DialogBorderThickness;  
            } 
        }

        /// <summary>
        /// Create the body of the password dialog.
        /// </summary>
        /// <returns>Returns the content of the password dialog</returns>
        private VerticalStackLayout CreateBody()
        {
            VerticalStackLayout stack = new VerticalStackLayout()
            {
                Padding = 0,
                Spacing = 5,
            };
            stack.Children.Add(this.CreateDescription());
            stack.Children.Add(this.CreatePasswordBox());
            return stack;
        }

        /// <summary>
        /// Occurs when the parent is Changed.
        /// </summary>
        protected override void OnParentChanged()
        {
            base.OnParentChanged();
            if (this.Parent != null)
            {
                this.PasswordBox?.Focus();
            }
        }
        
        /// <summary>
        /// Create the description.
        /// </summary>
        /// <returns>Returns the description content of the password dialog</returns>
        private Label CreateDescription()
        {
            this.description = new Label()
            {
                Text = SfPdfViewerResources.GetLocalizedString("RequestPassword"),
                MaximumWidthRequest = 312,
                LineHeight = 1.25,
                FontSize = 14,
                FontAutoScalingEnabled = false,
                TextColor = Color.FromRgba("#49454F"),
                LineBreakMode = LineBreakMode.WordWrap,
            };
            this.description.SetAccessibility();
            return this.description;
        }

         /// <summary>
        /// Create the password entry text.
        /// </summary>
        /// <returns>Returns the password entry</returns>
        private SfTextInputLayout CreatePasswordBox()
        {
            this.PasswordEntry = new CustomizedEntry
            {
                TextColor = Color.FromArgb("#49454F"),
                FontAutoScalingEnabled = false,
                IsTextPredictionEnabled = false,
            };
            this.PasswordEntry.TextChanged += PasswordEntry_TextChanged;
            this.PasswordEntry.Completed += PasswordEntryCompleted;
            string? localizedHintText = SfPdfViewerResources.GetLocalizedString("PasswordErrorHint");
            string inputLayoutHint = PasswordErrorText;
            if (!string.IsNullOrEmpty(localizedHintText))
            {
                inputLayoutHint = localizedHintText!;
            }
            this.PasswordBox = new SfTextInputLayout()
            {
                ErrorText = PasswordErrorText,
                ContainerType = ContainerType.Filled,
                FocusedStrokeThickness = 1,
                Content = PasswordEntry,
                WidthRequest = 312,
                ShowHint = false,
                EnablePasswordVisibilityToggle = true,
            };
            var visualStateGroups = new VisualStateGroupList();
            var commonStateGroup = new VisualStateGroup();
            commonStateGroup.Name = "CommonStates";
            var normalState = new VisualState { Name = "Normal" };
            normalState.Setters.Add(new Setter { Property = SfTextInputLayout.StrokeProperty, Value = Color.FromArgb("#79747E") });
            var focusedState = new VisualState { Name = "Focused" };
            focusedState.Setters.Add(new Setter { Property = SfTextInputLayout.StrokeProperty, Value = Color.FromArgb("#6750A4") });
            var VisualState = new VisualState { Name = "Error" };
            VisualState.Setters.Add(new Setter { Property = SfTextInputLayout.StrokeProperty, Value = Color.FromArgb("#B3261E") });
            commonStateGroup.States.Add(normalState);
            commonStateGroup.States.Add(focusedState);
            commonStateGroup.States.Add(VisualState);
            visualStateGroups.Add(commonStateGroup);
            var setter = new Setter
            {
                Property = VisualStateManager.VisualStateGroupsProperty,
                Value = visualStateGroups
            };
              
            var style = new Style(typeof(SfTextInputLayout));
            style.Setters.Add(setter);
            Resources = new ResourceDictionary { style };
            this.PasswordBox.Style = style;
            double paddingValue = 16;
            Thickness position = this.PasswordBox.InputViewPadding;
            this.PasswordBox.InputViewPadding = new Thickness(position.Left, paddingValue, position.Right, paddingValue);
            this.PasswordEntry.SetAccessibility("", "Enter password here");
            return this.PasswordBox;
        }

        /// <summary>
        /// Validates the password on completion.
        /// </summary>
        /// <param name="sender">The event raiser.</param>
        /// <param name="e">Event arguments.</param>
        private void PasswordEntryCompleted(object? sender, EventArgs e)
        {
            ExecuteOkCommand();
        }

        /// <summary>
        /// Validates the password on text changed.
        /// </summary>
        /// <param name="sender">The event raiser.</param>
        /// <param name="e">Event arguments.</param>
        private void PasswordEntry_TextChanged(object? sender, TextChangedEventArgs e)
        {
            this.m_password = e.NewTextValue;
            if (this.PasswordBox is not null && this.PasswordBox.HasError)
            {
                this.PasswordBox.HasError = false;
            }

            this.OKCommand?.ChangeCanExecute();
        }

        /// <summary>
        /// Create the options of the password dialog.
        /// </summary>
        /// <returns>Returns the list of buttons</returns>
        private List<Button> CreateOptions()
        {
            this.cancelButton = CreateTextButton(SfPdfViewerResources.GetLocalizedString("Cancel")!);
            this.cancelButton.WidthRequest = 114;
#if WINDOWS
            this.cancelButton.LineBreakMode = LineBreakMode.WordWrap;
#else
            this.cancelButton.LineBreakMode = LineBreakMode.TailTruncation;
#endif
            this.cancelButton.FontAutoScalingEnabled = false;
            this.cancelButton.Clicked += this.CancelButton_Clicked;
            this.okButton = CreateTextButton(SfPdfViewerResources.GetLocalizedString("Ok")!);
            this.okButton.FontAutoScalingEnabled = false;
            this.okButton.WidthRequest = 106;
#if WINDOWS
            this.okButton.LineBreakMode = LineBreakMode.WordWrap;
#else
            this.okButton.LineBreakMode = LineBreakMode.TailTruncation;
#endif
            this.OKCommand = new Command(ExecuteOkCommand, () =>
            {
                return this.PasswordEntry is not null && this.PasswordEntry.Text is not null && this.PasswordEntry.Text.Length > 0;
            });
            this.okButton.Command = this.OKCommand;
            List<Button> options = new List<Button>
            {
                this.cancelButton,
                this.okButton
            };

            return options;
        }

        /// <summary>
        /// Execute the ok command.
        /// </summary>
        private void ExecuteOkCommand()
        {
            this.PasswordEntry?.HideKeyboard();
            this.PasswordSubmitted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Close the password dialog
        /// </summary>
        /// <param name="sender">The event raiser.</param>
        /// <param name="e">Event arguments.</param>
        private void CancelButton_Clicked(object? sender, EventArgs e)
        {
            this.ResetButtonStyleOnClose(sender);
            this.Close();
        }

        /// <summary>
        /// Reset the password dialog.
        /// </summary>
        internal void Reset()
        {
            this.m_password = "";
            if (this.PasswordEntry != null)
            {
                this.PasswordEntry.Text = "";
                this.PasswordEntry.HideKeyboard();
            }
        }

        /// <summary>
        /// Reset the password dialog.
        /// </summary>
        protected override void OnClose()
        {
            this.Reset();
            base.OnClose();
        }
    }
}
