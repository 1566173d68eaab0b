/*
 * Hosts an editable Android text entry over a PDF text form field and keeps the two in step.
 * TextBoxWidgetView creates its TextInputView on its first size allocation and gives it focus on
 * tap. It copies the entry's text back into the field when focus is lost, and pushes field changes
 * to Text, ReadOnly and IsHidden onto the entry through the view's dispatcher. TextInputView, an
 * Entry, takes font, alignment, password and length settings from the field and writes each edit
 * to the field's IntermediateText. Once its handler exists, it strips the native background, sets
 * padding and registers a global layout listener that its Dispose removes. The soft keyboard is
 * shown and hidden through the Android InputMethodManager.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Handlers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using AColor = Android.Graphics.Color;
using Size = Microsoft.Maui.Graphics.Size;
using TextAlignment = Microsoft.Maui.TextAlignment;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents class for text box field.
    /// </summary>
    internal class TextBoxWidgetView : FormWidgetView
    {
        #region Fields

        /// <summary>
        /// Entry created by Initialize on the first size allocation; it is null before that and
        /// after Dispose, so each use checks for null.
        /// </summary>
        private InputView? textInputView = null;
        private Core.SfTextInputLayout? layout = null;

        #endregion

        #region Constructor
        internal TextBoxWidgetView(Widget e)
        : base(e)
        {
            // Any property change on the widget copies its background color again; the handler
            // does not look at which property changed.
            Widget.PropertyChanged += Widget_PropertyChanged;
            // Touches are not handled by this view directly; the entry gets focus from OnTap
            // instead.
            InputTransparent = true;
        }
        #endregion

        #region Internal methods
        internal override void OnTap(Microsoft.Maui.Graphics.Point e)
        {
            base.OnTap(e);
            // Focus is requested only once Initialize has created the entry; a tap before the
            // first size allocation gets only the base handling.
            textInputView?.Focus();
        }

        #endregion

        #region Private methods

        private void Widget_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            BackgroundColor = Widget.BackgroundColor;
        }

        protected override void OnSizeAllocated(double e, double i)
        {
            base.OnSizeAllocated(e, i);
            // Padding follows the border width on every size allocation, scaled by
            // AnnotationConstants.PageSizeMultiplier just as the entry's font size is.
            Padding = Widget.BorderWidth * AnnotationConstants.PageSizeMultiplier;
            // Initialize runs once; later allocations find textInputView set and only update the
            // padding.
            if (textInputView == null)
                Initialize();
        }

        /// <summary>
        /// Mirrors three field properties onto the entry; any other name reaches only the base
        /// class. Each update runs on the view's dispatcher, or inline when already on its thread.
        /// </summary>
        internal override void OnFieldPropertyChanged(string e)
        {            
            base.OnFieldPropertyChanged(e);
            // Nothing is mirrored before Initialize, or when the field is not a TextFormField.
            if (textInputView != null && Widget.Field is TextFormField textField)
            {
                if (e == "Text")
                    DispatcherUtils.Dispatch(this, () => textInputView.Text = textField.Text);
                else if (e == "ReadOnly")
                    DispatcherUtils.Dispatch(this, () => textInputView.IsReadOnly = textField.ReadOnly);
                else if (e == "IsHidden")
                    DispatcherUtils.Dispatch(this, () => textInputView.IsVisible = !textField.IsHidden);
            }
        }
        /// <summary>
        /// Hides the soft keyboard, then drops MAUI focus; if the entry was focused, this raises
        /// Unfocused, which commits the text in TextInputView_Unfocused.
        /// </summary>
        internal void RemoveFocus()
        {
            if (textInputView is TextInputView textInput)
            {
                textInput.HideKeyboard();
            }
            textInputView?.Unfocus();
        }

        #region platform code

        private void Initialize()
        {
            // The entry takes its settings from the widget's field; if the field is not a
            // TextFormField, the constructor leaves it at Entry defaults.
            textInputView = new TextInputView(Widget);            
            if (textInputView != null)
            {
                // ReadOnly is copied here once; later changes arrive through
                // OnFieldPropertyChanged.
                textInputView.IsReadOnly = Widget.Field.ReadOnly;
                textInputView.Unfocused += TextInputView_Unfocused;
                textInputView.Focused += TextInputView_Focused;
                // The ParentChanged handler is where a scrollable multi-line field gets wrapped in
                // a ScrollView, after the entry is added below.
                textInputView.ParentChanged += TextInputView_ParentChanged;
                // Adding the entry makes this view its parent and raises ParentChanged.
                this.Children.Add(textInputView);
            }
        }

        /// <summary>
        /// Acts only when the entry's new parent is this view, so the later move into a ScrollView,
        /// which changes the parent again, does not cause a second wrap.
        /// </summary>
        private async void TextInputView_ParentChanged(object? sender, System.EventArgs e)
        {
            if ((sender is TextInputView textInputView) && textInputView.Parent == this)
            {
                // Waits 500 ms before checking the field, so the entry is first shown directly in
                // this view and only then moved.
                await Task.Delay(500);
                if ((Widget.Field is TextFormField textField) && textField.IsMultiLine && textField.IsScrollable)
                {
                    // The entry is removed from Children before it becomes the ScrollView's
                    // content, so it has a single parent.
                    Children.Remove(textInputView);
                    // The scroll bar is hidden, but the content still scrolls vertically when the
                    // text is taller than the box.
                    ScrollView scrollView = new() { VerticalScrollBarVisibility = ScrollBarVisibility.Never };
                    scrollView.Content = (View)textInputView;
                    Children.Add(scrollView);
                }
            }
        }

        /// <summary>
        /// Left maps to Start, Right to End and Center to Center; any other value falls back to
        /// Start.
        /// </summary>
        internal static TextAlignment GetTextAlignment(Syncfusion.Pdf.Graphics.PdfTextAlignment e)
        {
            switch (e)
            {
                case Syncfusion.Pdf.Graphics.PdfTextAlignment.Left:
                    return TextAlignment.Start;
                case Syncfusion.Pdf.Graphics.PdfTextAlignment.Right:
                    return TextAlignment.End;
                case Syncfusion.Pdf.Graphics.PdfTextAlignment.Center:
                    return TextAlignment.Center;
                default:
                    return TextAlignment.Start;
            }
        }

        private void TextInputView_Focused(object? sender, FocusEventArgs e)
        {
            // Tells the field that editing began; the matching call with false comes from
            // TextInputView_Unfocused.
            Widget.Field.OnFocusChanged(true);
        }

        private void TextInputView_Unfocused(object? sender, FocusEventArgs e)
        {
            // The entry's text is committed to the field only on focus loss; while the user types,
            // only IntermediateText changes.
            if (textInputView != null && Widget.Field is TextFormField textField)
                textField.Text = textInputView.Text;
            // Reported after the text is written, so focus handlers see the committed value.
            Widget.Field.OnFocusChanged(false);
        }

        #endregion
        
        /// <summary>
        /// Unhooks the entry's events first, so no focus or parent handler runs while the children
        /// are removed below.
        /// </summary>
        internal void Dispose()
        {            
            if (textInputView != null)
            {
                textInputView.Unfocused -= TextInputView_Unfocused;
                textInputView.Focused -= TextInputView_Focused;
                textInputView.ParentChanged -= TextInputView_ParentChanged;
            }
            if (layout != null)
            {
                layout = null;
            }
            base.Dispose();
            // Disposes each TextInputView child, which clears its field references and removes its
            // layout listener.
            for(var i = 0; i < Children.Count; i ++)
            {
                if (Children[i] is TextInputView child)
                {
                    Children.Remove(child);
                    child.Dispose();
                }
            }
            for(var i = 0; i < Children.Count; i ++)
            {
                if (Children[i] is UISingleLineTextInputView child)
                {
                    Children.Remove(child);
                    child.Dispose();
                }
            }
            textInputView = null;
            // Clearing Children also drops any ScrollView wrapper, which the type checks above do
            // not match.
            Children.Clear();
            Clear();
            // Disconnecting the handler detaches the native view that backs this layout.
            Handler?.DisconnectHandler();
        }
        #endregion
    }

    /// <summary>
    /// Entry set up from a TextFormField. Its text color stays bound to the widget's
    /// ForegroundColor, and native Android settings are applied in OnHandlerChanged once a platform
    /// view exists.
    /// </summary>
    internal class TextInputView : Entry
    {
        #region Fields
        private Widget? textFieldWidget = null;
        private TextFormField? textField = null;
        /// <summary>
        /// Global layout listener registered in OnHandlerChanged; this field keeps it so that
        /// ClearListeners can remove the same instance.
        /// </summary>
        private LayoutListener? _layoutListener = null;
        #endregion

        #region Constructor
        internal TextInputView(Widget e)
        {
            // All setup is skipped for other field types, leaving textField and textFieldWidget
            // null; later methods check for that.
            if (e.Field is TextFormField textField)
            {
                this.textField = textField;
                BindingContext = e;
                // The binding reads from the widget set as BindingContext, so later
                // ForegroundColor changes recolor the text with no further code.
                this.SetBinding(Entry.TextColorProperty, Core.Internals.BindingHelper.CreateBinding<Widget, Microsoft.Maui.Graphics.Color>("ForegroundColor", widget => widget.ForegroundColor));
                this.HorizontalTextAlignment = TextBoxWidgetView.GetTextAlignment(textField.TextAlignment);
                this.textFieldWidget = e;
                // Font size is scaled by the page multiplier; for example, a 12 pt field with a
                // multiplier of 2 gets a FontSize of 24.
                this.FontSize = textField.FontSize * AnnotationConstants.PageSizeMultiplier;
                TextChanged += TextInputView_TextChanged;
                this.IsPassword = textField.IsPassword;
                // A MaxLength of zero or below counts as no limit and leaves the Entry default in
                // place.
                if(textField.MaxLength > 0) this.MaxLength = textField.MaxLength;
                this.Margin = new Microsoft.Maui.Thickness(0);
                this.IsSpellCheckEnabled = false;
                this.IsTextPredictionEnabled = false;
                // Multi-line text starts at the top; single-line text is centered vertically.
                this.VerticalTextAlignment = textField.IsMultiLine ? TextAlignment.Start : TextAlignment.Center;
                var tapped = new TapGestureRecognizer();
                // Each tap on the entry asks for the soft keyboard through ShowKeyboard.
                tapped.Tapped += (s, e) =>
                {
                    ShowKeyboard();
                };
                this.GestureRecognizers.Add(tapped);
                // Losing focus always hides the keyboard.
                Unfocused += TextField_Unfocused;
            }
        }

        private void TextInputView_TextChanged(object? sender, TextChangedEventArgs e)
        {
            if (textField != null)
            {
                // Every edit is pushed to IntermediateText; Text is set only when
                // TextBoxWidgetView sees focus loss.
                textField.IntermediateText = e.NewTextValue;
            }
        }
        #endregion

        #region Internal methods

        private void TextField_Unfocused(object? sender, FocusEventArgs e)
        {
            HideKeyboard();
        }

        internal void ShowKeyboard()
        {
            if (Handler != null)
            {
                // The native Android view comes from the MAUI EntryHandler; before a handler is
                // attached, nothing happens.
                var platformView = ((EntryHandler)Handler)?.PlatformView as Android.Widget.TextView;
                if (platformView != null)
                {
                    ShowKeyboard(platformView);
                }
            }
        }

        /// <summary>
        /// Helps to hide the keyboard
        /// </summary>
        internal void HideKeyboard()
        {            
            if (Handler != null)
            {
                var platformView = ((EntryHandler)Handler)?.PlatformView as Android.Widget.TextView;
                if (platformView != null)
                {
                    HideKeyboard(platformView);
                }
            }
        }

        /// <summary>
        /// Helps to show the keyboard
        /// </summary>
        /// <param name="view">View of the textbox</param>
        private void ShowKeyboard(Android.Widget.TextView view)
        {
            if(view.Context == null)
            {                
                return;
            }
            using (var inputMethodManager = (InputMethodManager?)view.Context.GetSystemService(Context.InputMethodService))
            {
                // ShowFlags.Forced asks the system to keep the keyboard open until it is hidden
                // explicitly.
                inputMethodManager?.ShowSoftInput(view, Android.Views.InputMethods.ShowFlags.Forced);
            }
        }

        /// <summary>
        /// Helps to hide the keyboard
        /// </summary>
        /// <param name="view">View of the textbox</param>
        private void HideKeyboard(Android.Views.View view)
        {
            if(view.Context == null)
            {           
                return;
            }
            using (var inputMethodManager = (InputMethodManager?)view.Context.GetSystemService(Context.InputMethodService))
            {
                if (inputMethodManager != null)
                {
                    // The window token comes from whatever view currently has focus in the current
                    // activity; if there is none, a null token is passed.
                    Android.OS.IBinder? token = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.CurrentFocus?.WindowToken;                    
                    inputMethodManager.HideSoftInputFromWindow(token, Android.Views.InputMethods.HideSoftInputFlags.None);
                    // Clearing focus on the decor view clears the focused view under it, including
                    // the native text view.
                    Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.DecorView.ClearFocus();
                }
            }
        }
        #endregion

        #region Platform Code

        /// <summary>
        /// Runs when the native view is attached; all Android-side styling is done here because the
        /// platform view does not exist yet in the constructor.
        /// </summary>
        protected override void OnHandlerChanged()
        {
            base.OnHandlerChanged();
            if (Handler != null)
            {
                if (Handler is EntryHandler entryHandler)
                {
                    entryHandler.PlatformView.SetBackgroundResource(0);
                    //Remove the underline in the TextBox.                    
                    if(textField != null)
                    {
                        // Multi-line fields get top and bottom padding of 0.2 times the font size.
                        // Single-line fields get only a top padding that centers the text: a box
                        // 30 high with FontSize 12 and multiplier 1 gets (30 - 12) * 1 / 2 = 9.
                        if (textField.IsMultiLine)
                        {
                            // Lets the text wrap across lines.
                            entryHandler.PlatformView.SetSingleLine(false);
                            // The padding in the top and bottom has given as 0.2 times the font size because the mutine textfield will not consider the page size mutiplier.
                            entryHandler.PlatformView.SetPadding(0, (int)(FontSize * 0.2), 0, (int)(FontSize * 0.2));
                            // Installed only for multi-line fields.
                            entryHandler.PlatformView.SetOnEditorActionListener(new CusotmOnEditorActionListiner());
                        }
                        else if(textFieldWidget != null)
                            entryHandler.PlatformView.SetPadding(0, (int)((textFieldWidget.Bounds.Height - FontSize) * AnnotationConstants.PageSizeMultiplier / 2), 0, 0);
                    }
                    // Cast to EditText for the APIs used below; skipped when textFieldWidget is
                    // null, that is, for entries whose field is not a TextFormField.
                    var platformView = ((EntryHandler)Handler)?.PlatformView as Android.Widget.EditText;
                    if (platformView != null && textFieldWidget != null)
                    {
                        //Listens layout change to resolve performance issues.
                        if (entryHandler.PlatformView.Context is Android.App.Activity activity)
                        {
                            // Registered on the activity's decor view tree and kept in
                            // _layoutListener, so ClearListeners can remove the same instance.
                            LayoutListener layoutListener = new LayoutListener(platformView, textFieldWidget);
                            activity?.Window?.DecorView?.ViewTreeObserver?.AddOnGlobalLayoutListener(layoutListener);
                            _layoutListener = layoutListener;
                        }

                        // TextCursorDrawable can be set only from API 29 on, hence the version
                        // check.
                        if (OperatingSystem.IsAndroidVersionAtLeast(29))
                        {
                            // Remove the highlighting color while in edit mode
                            platformView.TextCursorDrawable = null;
                        }
                        
                        // To resolve the rendering issue in android side while apply custom font.
                        platformView?.SetTextSize(Android.Util.ComplexUnitType.Dip, (float)FontSize);
                    }
                }

                // The entry shows the field's committed Text each time a handler attaches.
                if (textField != null)
                    this.Text = textField.Text;                
            }
        }

        /// <summary>
        /// The activity is found through the platform view's context, so removal happens only while
        /// an EntryHandler is attached.
        /// </summary>
        private void ClearListeners()
        {
            if (_layoutListener != null && Handler is EntryHandler entryHandler)
            {
                if (entryHandler.PlatformView.Context is Android.App.Activity activity)
                    activity?.Window?.DecorView?.ViewTreeObserver?.RemoveOnGlobalLayoutListener(_layoutListener);
                _layoutListener = null;
            }
        }

        /// <summary>
        /// Detaches from the field and the widget, unhooks the text and focus events, and removes
        /// the layout listener; TextBoxWidgetView.Dispose calls it for each TextInputView child.
        /// </summary>
        internal void Dispose()
        {
            textFieldWidget = null; 
            textField = null;
            TextChanged -= TextInputView_TextChanged;
            Unfocused -= TextField_Unfocused;
            ClearListeners();
        }
        #endregion
    }

    /// <summary>
    /// This class is created to listing the onEditorAction.
    /// When we hide the keyboard, this editor listiner won't remove the  textbox from the focus. 
    /// So  defined the listiner to resolve this issue.
    /// </summary>
    internal class CusotmOnEditorActionListiner : Java.Lang.Object,  Android.Widget.TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Returning false reports the action as unhandled, so Android applies its default behavior
        /// for it.
        /// </summary>
        public bool OnEditorAction(Android.Widget.TextView? v, Android.Views.InputMethods.ImeAction action, Android.Views.KeyEvent? e)
        {
            return false;
        }
    }

    /// <summary>
    /// Represents the entry with single line.
    /// </summary>
    internal partial class UISingleLineTextInputView : Entry
    {
        #region Fields

        private TextFormField? textField = null;
        #endregion
    }
}
