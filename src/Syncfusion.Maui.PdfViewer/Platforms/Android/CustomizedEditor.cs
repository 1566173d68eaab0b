using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;

#if ANDROID
using Microsoft.Maui.ApplicationModel;
using Android.Widget;
using Microsoft.Maui.Platform;
#endif

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Customized Editor control.
    /// </summary>
    internal class CustomizedEditor : Editor
    {
        /// <summary>
        /// Customized Editor control. This customized editor class is used to achieve the "SelectAllOnFocus" feature.
        /// By default, "SelectAllOnFocus" is set to true.
        /// </summary>
        internal CustomizedEditor()
        {
            // Set the spell check property as false to remove the unwanted suggestions in the soft keyboard.
            this.IsSpellCheckEnabled = false;

            // Set the text prediction property as false to remove the unwanted suggestions in the soft keyboard.
            this.IsTextPredictionEnabled = false;
        }

        /// <summary>
        /// Gets the bool value whether the text selection activates when editor gets focus.
        /// </summary>
        internal bool SelectAllOnFocus => this.selectAllOnFocus;

        private bool selectAllOnFocus = true;

        protected override void OnHandlerChanged()
        {
            this.Focused += this.CustomizedEditorFocused;
            if (!this.SelectAllOnFocus)
            {
                return;
            }

#if ANDROID
            if (this.Handler is EditorHandler editorHandler)
            {
                editorHandler.PlatformView.SetSelectAllOnFocus(true);
            }
#endif
            base.OnHandlerChanged();
        }

        /// <summary>
        /// Event triggered when the editor gets focused.
        /// </summary>
        /// <param name="sender">Specifies the sender of the event args.</param>
        /// <param name="e">Specifies arguments of the event.</param>
        private void CustomizedEditorFocused(object? sender, FocusEventArgs e)
        {
            if (e.IsFocused)
                this.ShowKeyboard();
        }

        /// <summary>
        /// Method to show the keyboard in the device forcibly.
        /// </summary>
        internal void ShowKeyboard()
        {
            if (this.Handler != null && this.Handler is IElementHandler elementHandler && elementHandler.PlatformView is TextView me)
            {
#if ANDROID                


                this.ShowKeyboard(me);
#endif
            }
        }

        /// <summary>
        /// Method to hide the keyboard in the device forcibly.
        /// </summary>
        internal void HideKeyboard()
        {
            if (this.Handler != null && this.Handler is IElementHandler elementHandler && elementHandler.PlatformView is TextView me)
            {
#if ANDROID                


                this.HideKeyboard(me);
#endif
            }
        }

        /// <summary>
        /// Method to show the keyboard.
        /// </summary>
        /// <param name="e">Specifies the android view.</param>
        private void ShowKeyboard(Android.Views.View e)
        {
            if (e.Context == null)
            {
                return;
            }
#if ANDROID
            using Android.Views.InputMethods.InputMethodManager? inputMethodManager = (Android.Views.InputMethods.InputMethodManager?)e.Context.GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager?.ShowSoftInput(e, Android.Views.InputMethods.ShowFlags.Forced);
#endif
        }

        /// <summary>
        /// Method to hide the keyboard.
        /// </summary>
        /// <param name="e">Specifies the Android view.</param>
        private void HideKeyboard(Android.Views.View e)
        {
#if ANDROID
            using Android.Views.InputMethods.InputMethodManager? inputMethodManager = (Android.Views.InputMethods.InputMethodManager?)e.Context?.GetSystemService(Android.Content.Context.InputMethodService);
            if (inputMethodManager is not null)
            {
                var token = Platform.CurrentActivity?.CurrentFocus?.WindowToken;
                inputMethodManager.HideSoftInputFromWindow(token, 0);
                Platform.CurrentActivity?.Window?.DecorView.ClearFocus();
            }
#endif
        }
    }
}
