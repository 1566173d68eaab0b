/*
 * Watches global layout passes to infer whether the soft keyboard is showing while a given
 * EditText has focus. It notifies its Widget through OnKeyboardAppeared and OnKeyboardDisappeared,
 * passing the keyboard height in an AndroidKeyboardEventArgs. isKeyboardVisible makes each
 * notification fire once per transition.
 */
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.Maui.Graphics.Platform;
using Color = Microsoft.Maui.Graphics.Color;

namespace Syncfusion.Maui.PdfViewer
{
    internal class LayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private EditText? editText;

        private Widget? fieldItem;

        private int previousKeyboardHeight = 0;

        private bool isKeyboardVisible = false;

        public LayoutListener(EditText editText, Widget fieldItem)
        {
            this.editText = editText;
            this.fieldItem = fieldItem;
        }

        public void OnGlobalLayout()
        {
            if (this.editText!.IsFocused)
            {
                Android.Graphics.Rect rect = new Android.Graphics.Rect();
                if (this.editText.Context is Android.App.Activity activity && activity.Window != null && activity.Window.DecorView != null && activity.Window.DecorView.RootView != null)
                {
                    activity.Window.DecorView.GetWindowVisibleDisplayFrame(rect);
                    int windowRootHeight = activity.Window.DecorView.RootView.Height;
                    // The keyboard height is the part of the root view below the visible display
                    // frame, divided by display density for the value reported; with a 2000 px
                    // root, a frame bottom of 1200 and density 2.5 it is 800 px, reported as 320.
                    int keyBoardHeight = windowRootHeight - rect.Bottom;
                    int keyboardHeightInPixels = 0;
                    if (activity.Resources != null && activity.Resources.DisplayMetrics != null)
                        keyboardHeightInPixels = (int)(keyBoardHeight / activity.Resources.DisplayMetrics.Density);
                    // Anything under 20% of the root height counts as hidden, so a visible
                    // keyboard shrinking below that triggers one disappearance event.
                    if(keyBoardHeight < windowRootHeight * 0.2&& this.isKeyboardVisible)
                    {
                        this.previousKeyboardHeight = 0;
                        var keyboardAppearedEventArgs = new AndroidKeyboardEventArgs(keyboardHeightInPixels);
                        this.fieldItem!.OnKeyboardDisappeared(keyboardAppearedEventArgs);
                        this.isKeyboardVisible = false;
                    }
                    // Above 20% the keyboard counts as shown. The appearance event fires only on
                    // the hidden-to-shown transition, while the stored height is updated on every
                    // pass.
                    if (keyBoardHeight > windowRootHeight * 0.2)
                    {
                        if (keyboardHeightInPixels != previousKeyboardHeight && !this.isKeyboardVisible)
                        {
                            this.isKeyboardVisible = true;
                            var keyboardAppearedEventArgs = new AndroidKeyboardEventArgs(keyboardHeightInPixels);
                            this.fieldItem!.OnKeyboardAppeared(keyboardAppearedEventArgs);
                        }
                        this.previousKeyboardHeight = keyboardHeightInPixels;
                    }
                }
            }
            else if(this.previousKeyboardHeight != 0 && this.isKeyboardVisible)
            {
                this.previousKeyboardHeight = 0;
                var keyboardAppearedEventArgs = new AndroidKeyboardEventArgs(0);
                this.fieldItem!.OnKeyboardDisappeared(keyboardAppearedEventArgs);
                this.isKeyboardVisible = false;
            }
        }
    }

    internal class AndroidKeyboardEventArgs : EventArgs
    {
        internal int KeyboardHeight { get; }

        public AndroidKeyboardEventArgs(int keyboardHeight)
        {
            this.KeyboardHeight = keyboardHeight;
        }
    }
}
