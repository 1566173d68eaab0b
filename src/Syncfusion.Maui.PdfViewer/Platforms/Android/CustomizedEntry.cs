namespace Syncfusion.Maui.PdfViewer
{
    using Math = System.Math;

    /// <summary>
    /// Customized Entry control. This customized entry class is used to override the OnHandlerChanged of the Entry and customized the entry behaviors based on the platforms
    /// Like showing/hiding the keyboard etc.
    /// </summary>
    internal class CustomizedEntry : Entry
    {
        /// <summary>
        /// Gets or sets keyboard height.
        /// </summary>
        internal int KeyboardHeight { get; set; } = 0;

        internal CustomizedEntry()
        {
            // Set the spell check property as false to remove the unwanted suggestions in the soft keyboard.
            this.IsSpellCheckEnabled = false;

            // Set the text prediction property as false to remove the unwanted suggestions in the soft keyboard.
            this.IsTextPredictionEnabled = false;
        }

        /// <summary>
        /// Method to be called when the binding or unbinding native control. Here we customize entry to show the keyboard, Select all text etc.
        /// </summary>
        protected override void OnHandlerChanged()
        {
#if ANDROID
            if (Handler is Microsoft.Maui.Handlers.EntryHandler entryHandler)
            {
                this.Focused += this.CustomizedEntryFocused;
                this.Unfocused += this.CustomizedEntry_Unfocused;
                entryHandler.PlatformView.SetSelectAllOnFocus(true);
                entryHandler.PlatformView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                this.CalculateKeyBoardHeight();
            }
#endif
            base.OnHandlerChanged();
        }

        /// <summary>
        /// Event triggered when the entry gets focused.
        /// </summary>
        /// <param name="sender">Specifies the sender of the event args.</param>
        /// <param name="e">Specifies arguments of the event.</param>
        private void CustomizedEntryFocused(object? sender, FocusEventArgs e)
        {
            if (e.IsFocused)
                this.ShowKeyboard();
        }

        /// <summary>
        /// Event triggered when the entry is removed from the focus.
        /// </summary>
        /// <param name="sender">Specifies the sender of the event args.</param>
        /// <param name="e">Specifies arguments of the event.</param>
        private void CustomizedEntry_Unfocused(object? sender, FocusEventArgs e)
        {
            this.HideKeyboard();
        }

        /// <summary>
        /// This calculates the keyboard height and assign the instance.
        /// </summary>
        private void CalculateKeyBoardHeight()
        {
#if ANDROID
            var decorView = Platform.CurrentActivity?.Window?.DecorView;
            if (decorView == null)
                return;
            var rect = new Android.Graphics.Rect();
            Platform.CurrentActivity!.Window!.DecorView.GetWindowVisibleDisplayFrame(rect);
            if (Platform.CurrentActivity.Window.DecorView.RootView is Android.Views.View rootView)
            {
                var screenHeight = rootView.Height;
                var keypadHeight = screenHeight - rect.Bottom;
                this.KeyboardHeight = Math.Max(keypadHeight, 0);
            }
#endif
        }

        /// <summary>
        /// Method to show the keyboard in the device forcibly.
        /// </summary>
        internal new void ShowKeyboard()
        {
            if (this.Handler != null && this.Handler is IElementHandler elementHandler && elementHandler.PlatformView is Android.Widget.TextView me)
            {
#if ANDROID                
                this.ShowKeyboard(me);
#endif
            }
        }

        /// <summary>
        /// Method to hide the keyboard in the device forcibly.
        /// </summary>
        internal new void HideKeyboard()
        {
            if (this.Handler != null && this.Handler is IElementHandler elementHandler && elementHandler.PlatformView is Android.Widget.TextView me)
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
        /// <param name="e">Specifies the android view.</param>
        private void HideKeyboard(Android.Views.View e)
        {
#if ANDROID
            var activity = Platform.CurrentActivity;
            Android.Views.InputMethods.InputMethodManager? inputMethodManager = (Android.Views.InputMethods.InputMethodManager?)e.Context?.GetSystemService(Android.Content.Context.InputMethodService);
            if (inputMethodManager == null)
                return;
            var token = activity?.CurrentFocus?.WindowToken ?? activity?.Window?.DecorView?.WindowToken;
            if (token != null)
            {
                inputMethodManager.HideSoftInputFromWindow(token, 0);
            }
#endif
        }
    }
}
