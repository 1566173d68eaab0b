/*
 * Builds the sticky note editing dialog in code, as a two-row grid: a 64-unit header row holding a
 * close icon button and an insert text button, and a star-sized body row holding a scrollable,
 * auto-growing editor. A caller constructs it with AnnotationSettings, loads an annotation with
 * SetAnnotationAndStickyText, and then gives the dialog a parent, which opens it and focuses the
 * editor after a 250 ms delay. The insert command writes the text tracked in m_stickyNoteText into
 * the annotation and raises StickNoteTextSubmitted. Closing marks the annotation confirmed, clears
 * the editor and raises CloseRequested, leaving removal from the parent to the listener. Button
 * theming is read from bindable properties once, while the header is built in the constructor.
 */
using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;
using Microsoft.Maui.Controls.Shapes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Dialog used to represent the sticky note dialog
    /// </summary>
    internal class StickyNoteDialog : ContentView
    {
        #region private variables
        Microsoft.Maui.Controls.Label m_dateTimeDisplay;
        Microsoft.Maui.Controls.Label m_authorNameDisplay;
        Microsoft.Maui.Controls.Button m_stickyNoteEditButton;
        #endregion

        #region Internal properties 
        /// <summary>
        /// Annotation currently shown in the dialog; null until SetAnnotationAndStickyText runs, in
        /// which case the editor stays editable and submitting sets no text anywhere.
        /// </summary>
        internal StickyNoteAnnotation? StickyAnnotation;
        /// <summary>
        /// Latest note text, kept in step by the setter of StickNoteText and by every editor
        /// TextChanged event; ExecuteOkCommand submits this field, not the editor's Text.
        /// </summary>
        string m_stickyNoteText = "";
         
        string stickNoteDateTime = "";
        string stickNoteAuthorName = "";
         
        /// <summary>
        /// Wraps the input layout so text that outgrows the body row scrolls instead of pushing the
        /// dialog taller.
        /// </summary>
        ScrollView? StickyNoteBoxScrollView;
        /// <summary>
        /// Input layout hosting the editor; OnParentChanged focuses this rather than the editor
        /// directly.
        /// </summary>
        Syncfusion.Maui.Core.SfTextInputLayout? StickyNoteBox;

        /// <summary>
        /// Bound to the save button; its can-execute check is re-run from the editor's TextChanged
        /// handler.
        /// </summary>
        internal Microsoft.Maui.Controls.Command? OKCommand;
        /// <summary>
        /// Non-null from construction, but CreateStickyNoteBox replaces this instance, and the
        /// focus, text-changed and placeholder setup apply only to the replacement.
        /// </summary>
        internal CustomizedEditor StickyNoteEditor { get; set; } = new CustomizedEditor();
        /// <summary>
        /// Initial dialog background; CreateDialog reads it through NormalBackgroundColor before
        /// any annotation color is applied.
        /// </summary>
        Color m_normalBackgroundColor = Color.FromArgb("#FFEB33");
        CornerRadius cornerRadius = new CornerRadius(8);
        /// <summary>
        /// Root grid set as Content: row 0 is the header, row 1 the body added by AddBody.
        /// </summary>
        Microsoft.Maui.Controls.Grid? Dialog;
        /// <summary>
        /// Assigned at the end of the constructor and dereferenced with a null-forgiving operator
        /// in StickyNoteEditor_Focused, so it must stay set before the editor can gain focus.
        /// </summary>
        private AnnotationSettings? _annotationSettings;
        #endregion
        #region  Internal Properties

        /// <summary>
        /// Created in CreateHeader; its Clicked handler runs the close sequence.
        /// </summary>
        internal Microsoft.Maui.Controls.Button? CloseButton { get; set; }

        /// <summary>
        /// Created in CreateHeader with OKCommand as its command, so clicking it runs
        /// ExecuteOkCommand when the command can execute.
        /// </summary>
        internal Microsoft.Maui.Controls.Button? SaveButton { get; set; }
        internal Microsoft.Maui.Controls.Button? EditButton { get { return m_stickyNoteEditButton; } }

        /// <summary>
        /// Raised after the annotation text has been set; the dialog stays open and keeps its text,
        /// so a listener decides whether to close it.
        /// </summary>
        internal event EventHandler<EventArgs>? StickNoteTextSubmitted;


        #region Theming properties
        /// <summary>
        /// Setter-only theming values; SetAnnotationAndStickyText stores the lightened annotation
        /// color here through the bindable property.
        /// </summary>
        internal Color DialogAnnotationTextEditTopPanelBackgroundColor
        {
            set
            {
                SetValue(DialogAnnotationTextEditTopPanelBackgroundColorProperty, value);
            }
        }
        internal Color DialogAnnotationTextEditBackgroundColor
        {
            set
            {
                SetValue(DialogAnnotationTextEditBackgroundColorProperty, value);
            }
        }
        /// <summary>
        /// Read once in CreateStickyNoteBox to color the editor text and placeholder, so later
        /// changes to the bindable values do not reach the editor.
        /// </summary>
        internal Color DialogAnnotationTextEditTextColor
        {
            get
            {
                return (Color)GetValue(DialogAnnotationTextEditTextColorProperty);
            }
        }
        internal Color DialogAnnotationTextEditPlaceHolderColor
        {
            get
            {
                return (Color)GetValue(DialogAnnotationTextEditPlaceHolderColorProperty);
            }
        }
        /// <summary>
        /// The save button's theming values below are copied into the MaterialTextButton once in
        /// CreateHeader; each returns its bindable property's default unless SetValue has been
        /// called before construction reads it.
        /// </summary>
        internal Color SaveButtonTextColor
        {
            get
            {
                return (Color)GetValue(SaveButtonTextColorProperty);
            }
        }
        internal Color SaveButtonHoverTextColor
        {
            get
            {
                return (Color)GetValue(SaveButtonHoverTextColorProperty);
            }
        }
        internal Color SaveButtonPressedTextColor
        {
            get
            {
                return (Color)GetValue(SaveButtonPressedTextColorProperty);
            }
        }
        internal Color SaveButtonBorderColor
        {
            get
            {
                return (Color)GetValue(SaveButtonBorderColorProperty);
            }
        }

        internal Color SaveButtonHoverBorderColor
        {
            get
            {
                return (Color)GetValue(SaveButtonHoverBorderColorProperty);
            }
        }
        internal Color SaveButtonPressedBorderColor
        {
            get
            {
                return (Color)GetValue(SaveButtonPressedBorderColorProperty);
            }
        }
        internal double SaveButtonBorderThickness
        {
            get
            {
                return (double)GetValue(SaveButtonBorderThicknessProperty);
            }
        }


        internal double SaveButtonHoverBorderThickness
        {
            get
            {
                return (double)GetValue(SaveButtonHoverBorderThicknessProperty);
            }
        }

        internal double SaveButtonPressedBorderThickness
        {
            get
            {
                return (double)GetValue(SaveButtonPressedBorderThicknessProperty);
            }
        }

        internal Color SaveButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue(SaveButtonBackgroundColorProperty);
            }
        }
        internal Color SaveButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue(SaveButtonHoverBackgroundColorProperty);
            }
        }
        internal Color SaveButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue(SaveButtonPressedBackgroundColorProperty);
            }
        }

        internal double SaveButtonFontSize
        {
            get
            {
                return (double)GetValue(SaveButtonFontSizeProperty);
            }
        }

        /// <summary>
        /// The close button's theming values below are copied into the MaterialIconButton once in
        /// CreateHeader, in the same way as the save button's.
        /// </summary>
        internal Color CloseButtonIconBorderColor
        {
            get
            {
                return (Color)GetValue(CloseButtonIconBorderColorProperty);
            }
        }

        internal Color CloseButtonHoverIconBorderColor
        {
            get
            {
                return (Color)GetValue(CloseButtonHoverIconBorderColorProperty);
            }
        }
        internal Color CloseButtonPressedIconBorderColor
        {
            get
            {
                return (Color)GetValue(CloseButtonPressedIconBorderColorProperty);
            }
        }
        internal double CloseButtonIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonIconBorderThicknessProperty);
            }
        }
        internal double CloseButtonHoverIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonHoverIconBorderThicknessProperty);
            }
        }

        internal double CloseButtonPressedIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonPressedIconBorderThicknessProperty);
            }
        }
        internal Color CloseButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonBackgroundColorProperty);
            }
        }

        internal Color CloseButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonHoverBackgroundColorProperty);
            }
        }
        internal Color CloseButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonPressedBackgroundColorProperty);
            }
        }
        internal double CloseButtonFontSize
        {
            get
            {
                return (double)GetValue(CloseButtonFontSizeProperty);
            }
        }
        internal Color CloseButtonIconForegroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonIconForegroundColorProperty);
            }
        }
        internal Color CloseButtonHoverIconForegroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonHoverIconForegroundColorProperty);
            }
        }
        internal Color CloseButtonPressedIconForegroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonPressedIconForegroundColorProperty);
            }
        }
     
        /// <summary>
        /// Open means attached to a parent; closing only raises CloseRequested, so this stays true
        /// until a listener detaches the dialog.
        /// </summary>
        internal bool IsOpen
        {
            get
            {
                return Parent != null;
            }
        }

        /// <summary>
        /// Raised by OnClose after Reset has cleared the editor, so listeners see an empty editor.
        /// </summary>
        internal event EventHandler<EventArgs>? CloseRequested;

        /// <summary>
        /// Setting the editor's Text also fires TextChanged, which writes the same value back into
        /// m_stickyNoteText and refreshes the command's can-execute state.
        /// </summary>
        internal string StickNoteText
        {
            set
            {
                m_stickyNoteText = value;
                if (StickyNoteEditor != null)
                    StickyNoteEditor.Text = value;
            }
        }
        /// <summary>
        /// The setter recolors the live dialog grid immediately; before CreateDialog runs, only the
        /// field changes.
        /// </summary>
        internal Color NormalBackgroundColor
        {
            get
            {
                return m_normalBackgroundColor;
            }
            set
            {
                m_normalBackgroundColor = value;
                if (Dialog != null)
                    Dialog.BackgroundColor = value;
            }
        }
        #endregion
        #endregion

        #region Public methods
        /// <summary>
        /// Constructor method for sticky note dialog class
        /// </summary>
        internal StickyNoteDialog(AnnotationSettings e)
        {
            // CreateDialog must run first: it creates the grid and row 0, and the next line adds
            // row 1 to that grid.
            CreateDialog();
            // Star-sized body row 1, which takes whatever height remains below the 64-unit header.
            Dialog?.AddRowDefinition(new RowDefinition() { Height = GridLength.Star });
            Content = Dialog;
            // The body is built after Content is set, and AddBody places it into row 1 of the same
            // grid.
            ScrollView stickyNoteBox = CreateStickyNoteBox();
            AddBody(stickyNoteBox);
            // Stored last; no handler that reads it can run during construction because the dialog
            // has no parent yet and cannot be focused.
            _annotationSettings = e;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Places a view into body row 1, first removing whichever child already sits in that row,
        /// so calling it again swaps the body instead of stacking views; null views and a missing
        /// grid are ignored.
        /// </summary>
        private void AddBody(View body)
        {
            if (body != null)
            {
                if (Dialog != null)
                {
                    // Must run before the new body is added, otherwise RemoveChildAtRow would find
                    // and remove the new body itself.
                    RemoveChildAtRow(1);
                    Grid.SetRow(body, 1);
                    Dialog.Children.Add(body);
                }
            }
        }

        /// <summary>
        /// Creates the root grid with the 64-unit header row and places the header in row 0; the
        /// body row is added afterwards by the constructor.
        /// </summary>
        private void CreateDialog()
        {
            Dialog = new Grid() { BackgroundColor = NormalBackgroundColor};
            Dialog?.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(64) });
            Grid dialogHeader = CreateHeader();
            Grid.SetRow(dialogHeader, 0);
            Dialog?.Children.Add(dialogHeader);
        }

        /// <summary>
        /// Builds the single-cell header grid in which both buttons share one cell and are
        /// separated only by their horizontal options: close at Start, save at End.
        /// </summary>
        internal Grid CreateHeader()
        {
            Grid dialogHeader = new Grid();
            dialogHeader.HeightRequest = 64;
            dialogHeader.VerticalOptions = LayoutOptions.Start;

            // CreateCloseButton sets HorizontalOptions to End, which the following lines override
            // to Start so the close button sits at the left edge.
            CloseButton = CreateCloseButton();
            CloseButton.Margin = new Thickness(6, 0, 0, 0);
            CloseButton.HorizontalOptions = LayoutOptions.Start;
            CloseButton.VerticalOptions = LayoutOptions.Center;
            CloseButton.Clicked += CloseButton_Clicked;
            // Disabling font auto-scaling keeps the button text at its set size regardless of the
            // system text-size setting.
            CloseButton.FontAutoScalingEnabled = false;
            // The theming values are applied only when the created button is a MaterialIconButton,
            // which CreateCloseButton always returns.
            if (CloseButton is MaterialIconButton closeButton)
            {
                closeButton.NormalBackgroundColor = CloseButtonBackgroundColor;
                closeButton.HoverBackgroundColor = CloseButtonHoverBackgroundColor;
                closeButton.PressedBackgroundColor = CloseButtonPressedBackgroundColor;
                closeButton.NormalBorderColor = CloseButtonIconBorderColor;
                closeButton.HoverBorderColor = CloseButtonHoverIconBorderColor;
                closeButton.PressedBorderColor = CloseButtonPressedIconBorderColor;
                closeButton.NormalBorderThickness = CloseButtonIconBorderThickness;
                closeButton.HoverBorderThickness = CloseButtonHoverIconBorderThickness;
                closeButton.PressedBorderThickness = CloseButtonPressedIconBorderThickness;
                closeButton.NormalTextColor = CloseButtonIconForegroundColor;
                closeButton.HoverTextColor = CloseButtonHoverIconForegroundColor;
                closeButton.PressedTextColor = CloseButtonPressedIconForegroundColor;
                closeButton.NormalFontSize = CloseButtonFontSize;
            }

            // CreateSaveButton also assigns OKCommand, so the command exists from this point of
            // construction onward.
            SaveButton = CreateSaveButton();
            SaveButton.FontAutoScalingEnabled = false;
            // Copies the save button's normal, hover and pressed theming values into the
            // MaterialTextButton in one pass.
            if (SaveButton is MaterialTextButton saveButton)
            {
                saveButton.NormalBackgroundColor = SaveButtonBackgroundColor;
                saveButton.HoverBackgroundColor = SaveButtonHoverBackgroundColor;
                saveButton.PressedBackgroundColor = SaveButtonPressedBackgroundColor;
                saveButton.NormalBorderColor = SaveButtonBorderColor;
                saveButton.HoverBorderColor = SaveButtonHoverBorderColor;
                saveButton.PressedBorderColor = SaveButtonPressedBorderColor;
                saveButton.NormalBorderThickness = SaveButtonBorderThickness;
                saveButton.HoverBorderThickness = SaveButtonHoverBorderThickness;
                saveButton.PressedBorderThickness = SaveButtonPressedBorderThickness;
                saveButton.NormalTextColor = SaveButtonTextColor;
                saveButton.HoverTextColor = SaveButtonHoverTextColor;
                saveButton.PressedTextColor = SaveButtonPressedTextColor;
                saveButton.NormalFontSize = SaveButtonFontSize;
            }
            
            // A 6-unit right margin mirrors the close button's 6-unit left margin.
            SaveButton.Margin = new Thickness(0, 0, 6, 0);
            SaveButton.VerticalOptions = LayoutOptions.Center;

            // Children added later draw on top, so the close button is layered above the save
            // button within the shared cell.
            dialogHeader.Children.Add(SaveButton);
            dialogHeader.Children.Add(CloseButton);
            return dialogHeader;
        }

        /// <summary>
        /// Creates the icon-only close button with a fixed size and text color, which CreateHeader
        /// then overrides with theming values and repositions.
        /// </summary>
        Microsoft.Maui.Controls.Button CreateCloseButton()
        {
            var closeButton = new MaterialIconButton()
            {
              Text = "\xE70B",
                HorizontalOptions = LayoutOptions.End,
                FontSize = 20,
                TextColor = Color.FromArgb("#49454F")
            };
            closeButton.SetAccessibility("Close", "", SemanticHeadingLevel.None);
            return closeButton;
        }
        /// <summary>
        /// Creates the right-aligned save button with the localized text for the key "Insert" and
        /// wires it to a new OKCommand.
        /// </summary>
        Microsoft.Maui.Controls.Button CreateSaveButton()
        {
            var createButton = new MaterialTextButton()
            {
                Text = SfPdfViewerResources.GetLocalizedString("Insert"),
                HorizontalOptions = LayoutOptions.End,
            };

            // Only a null editor or null Text blocks execution; an empty string passes, so an
            // empty note can still be submitted.
            OKCommand = new Microsoft.Maui.Controls.Command(ExecuteOkCommand, () => StickyNoteEditor != null && StickyNoteEditor.Text != null);
            createButton.Command = OKCommand;
            
            return createButton;
        }

        /// <summary>
        /// Focuses the input layout each time the dialog gains a parent; detaching sets Parent to
        /// null and skips the focus.
        /// </summary>
        protected override async void OnParentChanged()
        {
            base.OnParentChanged();

            if (Parent != null)
            {
                // The focus call runs 250 ms after attachment rather than in the same pass, and it
                // is made even if the dialog has been detached again during the wait.
                await Task.Delay(250);
                StickyNoteBox?.Focus();
            }
        }

        /// <summary>
        /// Replaces StickyNoteEditor with a configured editor, wraps it in a borderless,
        /// transparent input layout, and returns that layout inside a scroll view for AddBody.
        /// </summary>
        private ScrollView CreateStickyNoteBox()
        {
            StickyNoteEditor = new CustomizedEditor();
            StickyNoteEditor.VerticalTextAlignment = TextAlignment.Start;
            StickyNoteEditor.Placeholder = SfPdfViewerResources.GetLocalizedString("StickyNoteEditorPlaceholder");
            // Theming colors are read once here, during construction, so they take the bindable
            // defaults unless a value was set earlier.
            StickyNoteEditor.PlaceholderColor = DialogAnnotationTextEditPlaceHolderColor;
            StickyNoteEditor.TextColor = DialogAnnotationTextEditTextColor;
            StickyNoteEditor.FontAutoScalingEnabled = false;
            StickyNoteEditor.IsTextPredictionEnabled = false;

            // Read-only state is decided on every focus, so it follows whichever annotation is
            // loaded at that moment.
            StickyNoteEditor.Focused += StickyNoteEditor_Focused;
            // The editor grows with its text; the surrounding scroll view lets it scroll once it
            // is taller than the body row.
            StickyNoteEditor.AutoSize = EditorAutoSizeOption.TextChanges;
            StickyNoteEditor.TextChanged += StickyNoteEntry_TextChanged;
            // Container type None, transparent stroke and background, and no hint leave only the
            // editor visible inside the dialog's own background.
            StickyNoteBox = new Syncfusion.Maui.Core.SfTextInputLayout()
            {
                Padding = new Thickness(8, 0, 8, 0),
                ContainerType = Syncfusion.Maui.Core.ContainerType.None,
                Content = StickyNoteEditor,
                Stroke = Colors.Transparent,
                ContainerBackground = Colors.Transparent,
                ShowHint = false,
            };
            // Zero stroke thickness in both focus states keeps an outline from appearing when the
            // editor is focused.
            StickyNoteBox.FocusedStrokeThickness = 0;
            StickyNoteBox.UnfocusedStrokeThickness = 0;
            // Held in a field as well as returned, so the body's scroll view remains reachable
            // after AddBody places it.
            StickyNoteBoxScrollView = new Microsoft.Maui.Controls.ScrollView();
            StickyNoteBoxScrollView.Content = StickyNoteBox;
            return StickyNoteBoxScrollView;
        }

        /// <summary>
        /// Toggles the editor's read-only state from the annotation settings each time the editor
        /// gains focus.
        /// </summary>
        private void StickyNoteEditor_Focused(object? sender, FocusEventArgs e)
        {
            if (StickyNoteEditor != null)
            {
                // With no annotation loaded the editor is always editable; otherwise CanEdit
                // decides, so an annotation that cannot be edited opens read-only.
                if (StickyAnnotation != null && !_annotationSettings!.CanEdit(StickyAnnotation))
                {
                    StickyNoteEditor.IsReadOnly = true;
                }
                else StickyNoteEditor.IsReadOnly = false;
            }
            return;
        }

        /// <summary>
        /// Mirrors each text change into m_stickyNoteText, including changes made through
        /// StickNoteText and Reset, so the submitted text matches the editor.
        /// </summary>
        private void StickyNoteEntry_TextChanged(object? sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
        {
            m_stickyNoteText = e.NewTextValue;
            // Re-evaluates the save button's can-execute check, which the command only does when
            // asked.
            OKCommand?.ChangeCanExecute();
        }

        /// <summary>
        /// Runs when the save button is pressed: hides the keyboard, writes the tracked text into
        /// the annotation, then notifies listeners.
        /// </summary>
        private void ExecuteOkCommand()
        {
           StickyNoteEditor?.HideKeyboard();
           // Skipped when no annotation is loaded, though the event below is still raised.
           StickyAnnotation?.SetText(m_stickyNoteText);
           // Raised after SetText, so listeners see the annotation already holding the new text.
           StickNoteTextSubmitted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Close sequence: confirm the annotation, clear the button's hover or pressed styling,
        /// then reset the editor and raise CloseRequested.
        /// </summary>
        void CloseButton_Clicked(object? sender, EventArgs e)
        {
            if (StickyAnnotation != null)
            {
                // Marks the annotation confirmed on close whether or not its text was submitted.
                StickyAnnotation!.IsConfirmed = true;
            }
            // The sender is always the close button because this handler is attached only to that
            // button's Clicked event.
            ResetButtonStyleOnClose(sender!);
            OnClose();
        }
        /// <summary>
        /// Clears a MaterialButton's transient visual state; other sender types are ignored.
        /// </summary>
        void ResetButtonStyleOnClose(object e)
        {
            if (e is MaterialButton materialButton1)
            {
                materialButton1.ResetStyleOnDisappearing();
            }
        }
        /// <summary>
        /// Hides the keyboard and empties the editor; StickyAnnotation is kept until
        /// SetAnnotationAndStickyText replaces it.
        /// </summary>
        internal void Reset()
        {
            if (StickyNoteEditor != null)
            {
                StickyNoteEditor.HideKeyboard();
                // Clearing Text fires TextChanged, which also sets m_stickyNoteText to empty and
                // refreshes the command state.
                StickyNoteEditor.Text = "";
            }
        }

        /// <summary>
        /// Loads an annotation into the dialog: stores it for editing checks and submission, shows
        /// its text, and tints the dialog from its color.
        /// </summary>
        internal void SetAnnotationAndStickyText(StickyNoteAnnotation e)
        {
            StickyAnnotation = e;           
            StickNoteText = e.Text;
            // Lightens each channel 85 percent toward white; for a channel of 0.2 the result is (1
            // - 0.2) * 0.85 + 0.2 = 0.88, so the tint keeps only a trace of the annotation color.
            NormalBackgroundColor = GetLightenColor(e.Color, 0.85f);
            // Stored on the bindable properties through their setters.
            DialogAnnotationTextEditTopPanelBackgroundColor = GetLightenColor(e.Color, 0.85f);
            DialogAnnotationTextEditBackgroundColor = GetLightenColor(e.Color, 0.85f);
        }
        /// <summary>
        /// Works on MAUI color channels in the range 0 to 1, clamps the rate, then scales channels
        /// toward black or interpolates them toward white, keeping the input's alpha unchanged.
        /// </summary>
        internal Color GetLightenColor(Color color, float rate)
        {
            //The rate describes the brightness of the return color, ranger:[-1,1].
            //If between -1 and 0,it will return a color with rate% blackening of color;
            //If between 0 and 1,it will return a color with rate% whitening of color;
            //E.g. LightenColor(Color.Black, 0.6), it will return Color(153, 153, 153).
            float r = (float)color.Red;
            float g = (float)color.Green;
            float b = (float)color.Blue;

            // Clamping keeps every channel inside 0 to 1: a rate of 2 is treated as 1 and returns
            // pure white.
            if (rate < -1) rate = -1; else if (rate > 1) rate = 1;
            // Negative rates scale each channel by 1 + rate; for rate -0.25 a channel of 0.8
            // becomes 0.8 * 0.75 = 0.6.
            if (rate < 0)
            {
                rate = 1 + rate;
                r *= rate;
                g *= rate;
                b *= rate;
            }
            else
            {
                // Linear interpolation from the channel toward 1: rate 0 leaves it unchanged and
                // rate 1 makes it 1.
                r = (1 - r) * rate + r;
                g = (1 - g) * rate + g;
                b = (1 - b) * rate + b;

            }
            // The input's alpha is passed through, so a translucent color stays equally
            // translucent.
            return Color.FromRgba((float)r, (float)g, (float)b, color.Alpha);
        }
        /// <summary>
        /// Removes the first child of the root grid whose row index equals rowValue; a child with
        /// no row set counts as row 0, which here is the header's row.
        /// </summary>
        private void RemoveChildAtRow(int rowValue)
        {
            if (Dialog != null)
            {
                foreach (Microsoft.Maui.Controls.View child in Dialog.Children)
                {
                    var row = Microsoft.Maui.Controls.Grid.GetRow(child);

                    // Only one child is removed; the loop stops right after the removal, so it
                    // never continues over the collection it has just changed.
                    if (row == rowValue)
                    {
                        Dialog.Remove(child);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the editor before raising CloseRequested, so the next opening starts empty unless
        /// new text is loaded.
        /// </summary>
        void OnClose()
        {
            Reset();
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Theming bindable properties
        /// <summary>
        /// Defaults in this block are what the theming getters return unless SetValue is called;
        /// the first argument is only the registered property name.
        /// </summary>
        private static readonly BindableProperty DialogAnnotationTextEditTopPanelBackgroundColorProperty =
           BindableProperty.Create("DialogTopPanelBackgroundColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#F3EDF7"));

        private static readonly BindableProperty DialogAnnotationTextEditBackgroundColorProperty =
           BindableProperty.Create(nameof(DialogAnnotationTextEditBackgroundColor), typeof(Color), typeof(StickyNoteDialog));

        private static readonly BindableProperty DialogAnnotationTextEditTextColorProperty =
            BindableProperty.Create(nameof(DialogAnnotationTextEditTextColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#000000"));
        private static readonly BindableProperty DialogAnnotationTextEditPlaceHolderColorProperty =
            BindableProperty.Create(nameof(DialogAnnotationTextEditPlaceHolderColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#49454F"));
        /// <summary>
        /// Text colors for normal, hover and pressed states all default to the same RGB value, so
        /// the save button's text color does not change between states by default.
        /// </summary>
        private static readonly BindableProperty SaveButtonTextColorProperty =
            BindableProperty.Create(nameof(SaveButtonTextColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgb(103, 80, 164));
        private static readonly BindableProperty SaveButtonHoverTextColorProperty =
            BindableProperty.Create(nameof(SaveButtonHoverTextColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgb(103, 80, 164));
        private static readonly BindableProperty SaveButtonPressedTextColorProperty =
            BindableProperty.Create(nameof(SaveButtonPressedTextColor), typeof(Color), typeof(StickyNoteDialog), defaultValue : Color.FromRgb(103, 80, 164));
        private static readonly BindableProperty SaveButtonDisabledTextColorProperty =
           BindableProperty.Create("SaveButtonDisabledTextColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgb(103, 80, 164));
        private static readonly BindableProperty SaveButtonBorderColorProperty =
           BindableProperty.Create(nameof(SaveButtonBorderColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty SaveButtonHoverBorderColorProperty =
           BindableProperty.Create("SaveButtonHoverBorder", typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty SaveButtonPressedBorderColorProperty =
           BindableProperty.Create(nameof(SaveButtonPressedBorderColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty SaveButtonDisabledBorderColorProperty =
           BindableProperty.Create("SaveButtonDisabledBorderColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty SaveButtonBorderThicknessProperty =
          BindableProperty.Create(nameof(SaveButtonBorderThickness), typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty SaveButtonHoverBorderThicknessProperty =
          BindableProperty.Create(nameof(SaveButtonHoverBorderThickness), typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty SaveButtonPressedBorderThicknessProperty =
          BindableProperty.Create(nameof(SaveButtonPressedBorderThickness), typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty SaveButtonDisabledBorderThicknessProperty =
          BindableProperty.Create("SaveButtonDisabledBorderThickness", typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty SaveButtonBackgroundColorProperty =
           BindableProperty.Create(nameof(SaveButtonBackgroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        /// <summary>
        /// This overload takes integer channels, so the fourth argument is an alpha on the 0 to 255
        /// scale, giving a faint overlay behind the button on hover, and a stronger one of 31 when
        /// pressed.
        /// </summary>
        private static readonly BindableProperty SaveButtonHoverBackgroundColorProperty =
           BindableProperty.Create(nameof(SaveButtonHoverBackgroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgba(73, 69, 79, 20));
        private static readonly BindableProperty SaveButtonPressedBackgroundColorProperty =
           BindableProperty.Create(nameof(SaveButtonPressedBackgroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgba(73, 69, 79, 31));
        private static readonly BindableProperty SaveButtonDisabledBackgroundColorProperty =
           BindableProperty.Create("SaveButtonDisabledBackgroundColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty SaveButtonFontSizeProperty =
          BindableProperty.Create(nameof(SaveButtonFontSize), typeof(double), typeof(StickyNoteDialog), defaultValue: 14d);
        private static readonly BindableProperty SaveButtonCornerRadiusProperty =
         BindableProperty.Create("SaveButtonCornerRadius", typeof(double), typeof(StickyNoteDialog), defaultValue: 20d);
        private static readonly BindableProperty CloseButtonIconBorderColorProperty =
         BindableProperty.Create(nameof(CloseButtonIconBorderColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty CloseButtonHoverIconBorderColorProperty =
         BindableProperty.Create("CloseButtonHoverIconBorder", typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty CloseButtonPressedIconBorderColorProperty =
           BindableProperty.Create(nameof(CloseButtonPressedIconBorderColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty CloseButtonIconBorderThicknessProperty =
         BindableProperty.Create(nameof(CloseButtonIconBorderThickness), typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty CloseButtonHoverIconBorderThicknessProperty =
         BindableProperty.Create(nameof(CloseButtonHoverIconBorderThickness), typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty CloseButtonPressedIconBorderThicknessProperty =
          BindableProperty.Create(nameof(CloseButtonPressedIconBorderThickness), typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty CloseButtonBackgroundColorProperty =
           BindableProperty.Create(nameof(CloseButtonBackgroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty CloseButtonHoverBackgroundColorProperty =
           BindableProperty.Create(nameof(CloseButtonHoverBackgroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgba(73, 69, 79, 20));
        private static readonly BindableProperty CloseButtonPressedBackgroundColorProperty =
           BindableProperty.Create(nameof(CloseButtonPressedBackgroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgba(73, 69, 79, 31));
        /// <summary>
        /// The close button font size defaults to 24, while CreateCloseButton first sets it to 20
        /// before CreateHeader passes this value to NormalFontSize.
        /// </summary>
        private static readonly BindableProperty CloseButtonFontSizeProperty =
          BindableProperty.Create(nameof(CloseButtonFontSize), typeof(double), typeof(StickyNoteDialog), defaultValue: 24d);

        private static readonly BindableProperty CloseButtonIconForegroundColorProperty =
          BindableProperty.Create(nameof(CloseButtonIconForegroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#49454F"));
        private static readonly BindableProperty CloseButtonHoverIconForegroundColorProperty =
          BindableProperty.Create(nameof(CloseButtonHoverIconForegroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#49454F"));
        private static readonly BindableProperty CloseButtonPressedIconForegroundColorProperty =
           BindableProperty.Create(nameof(CloseButtonPressedIconForegroundColor), typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#49454F"));
        private static readonly BindableProperty EditButtonIconBorderColorProperty =
         BindableProperty.Create("EditButtonIconBorderColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty EditButtonHoverIconBorderColorProperty =
         BindableProperty.Create("EditButtonHoverIconBorder", typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty EditButtonPressedIconBorderColorProperty =
           BindableProperty.Create("EditButtonPressedIconBorderColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty EditButtonIconBorderThicknessProperty =
         BindableProperty.Create("EditButtonIconBorderThickness", typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty EditButtonHoverIconBorderThicknessProperty =
         BindableProperty.Create("EditButtonHoverIconBorderThickness", typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty EditButtonPressedIconBorderThicknessProperty =
          BindableProperty.Create("EditButtonPressedIconBorderThickness", typeof(double), typeof(StickyNoteDialog), defaultValue: 0d);
        private static readonly BindableProperty EditButtonBackgroundColorProperty =
           BindableProperty.Create("EditButtonBackgroundColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Colors.Transparent);
        private static readonly BindableProperty EditButtonHoverBackgroundColorProperty =
           BindableProperty.Create("EditButtonHoverBackgroundColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgba(73, 69, 79, 20));
        private static readonly BindableProperty EditButtonPressedBackgroundColorProperty =
           BindableProperty.Create("EditButtonPressedBackgroundColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromRgba(73, 69, 79, 31));
        private static readonly BindableProperty EditButtonFontSizeProperty =
          BindableProperty.Create("EditButtonFontSize", typeof(double), typeof(StickyNoteDialog), defaultValue: 24d);
        private static readonly BindableProperty EditButtonIconForegroundColorProperty =
           BindableProperty.Create("EditButtonIconForegroundColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#49454F"));
        private static readonly BindableProperty EditButtonHoverIconForegroundColorProperty =
           BindableProperty.Create("EditButtonHoverIconForegroundColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#49454F"));
        private static readonly BindableProperty EditButtonPressedIconForegroundColorProperty =
           BindableProperty.Create("EditButtonPressedIconForegroundColor", typeof(Color), typeof(StickyNoteDialog), defaultValue: Color.FromArgb("#49454F"));
        #endregion
    }
}
