/*
 * Builds the editing surface for a free text annotation: a grid whose first row is a 60-unit
 * header holding close and OK buttons, and whose second, star-sized row holds an editor wrapped in
 * a borderless input layout. The constructor first hooks the element into the theme resources,
 * then stores the annotation and builds the UI. The build matters because CreateHeader,
 * CreateDialog and CreateFreeTextBox copy the current bindable property values into controls once
 * instead of binding to them. OK hides the keyboard and raises OkClicked with the editor's text.
 * Close hides the keyboard, raises CancelClicked, then puts the annotation's stored text back into
 * the editor. When the dialog gains a parent, the editor is focused after a short delay.
 */
using Microsoft.Maui.Controls.Shapes;
using Path = Microsoft.Maui.Controls.Shapes.Path;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.Themes;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Derives its shell from DialogBase and takes part in theming through OnControlThemeChanged
    /// and OnCommonThemeChanged. All styling lives in private bindable properties whose defaults
    /// hold until theme resources are linked to them.
    /// </summary>
    internal class FreeTextDialog : DialogBase, Syncfusion.Maui.Themes.IThemeElement
    {
        #region BindableProperty
        /// <summary>
        /// Each private bindable property below holds one styling value and keeps its default until
        /// OnControlThemeChanged links it to a dynamic resource. Nothing in this class sets them
        /// directly; the getter-only properties further down read them.
        /// </summary>
        private static readonly BindableProperty DialogAnnotationTextEditTopPanelBackgroundColorProperty = BindableProperty.Create(
       "DialogTopPanelBackgroundColor",
       typeof(Color),
       typeof(StickyNoteDialog),
       Color.FromArgb("#F3EDF7"),
       BindingMode.OneWay);
        /// <summary>
        /// Background of the whole dialog grid. CreateDialog reads it once.
        /// </summary>
        private static readonly BindableProperty DialogAnnotationTextEditBackgroundColorProperty = BindableProperty.Create(
       "DialogAnnotationTextEditBackgroundColor",
       typeof(Color),
       typeof(StickyNoteDialog),
       Color.FromArgb("#FFFBFE"),
       BindingMode.OneWay);
        /// <summary>
        /// Editor text color. CreateFreeTextBox copies it to the editor once.
        /// </summary>
        private static readonly BindableProperty DialogAnnotationTextEditTextColorProperty = BindableProperty.Create(
      "DialogAnnotationTextEditTextColor",
      typeof(Color),
      typeof(StickyNoteDialog),
      Color.FromArgb("#000000"),
      BindingMode.OneWay);
        /// <summary>
        /// Color of the placeholder shown while the editor is empty. CreateFreeTextBox also copies
        /// it once.
        /// </summary>
        private static readonly BindableProperty DialogAnnotationTextEditPlaceHolderColorProperty = BindableProperty.Create(
      "DialogAnnotationTextEditPlaceHolderColor",
      typeof(Color),
      typeof(StickyNoteDialog),
      Color.FromArgb("#49454F"),
      BindingMode.OneWay);
        /// <summary>
        /// Normal, hover and pressed text colors for the OK button all default to the same RGB
        /// value. The text color therefore stays the same across states unless theme resources
        /// supply different ones.
        /// </summary>
        private static readonly BindableProperty SaveButtonTextColorProperty = BindableProperty.Create(
        nameof(SaveButtonTextColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromRgb(103, 80, 164),
        BindingMode.OneWay
        );
        private static readonly BindableProperty SaveButtonHoverTextColorProperty = BindableProperty.Create(
       nameof(SaveButtonHoverTextColor),
       typeof(Color),
       typeof(FreeTextDialog),
       Color.FromRgb(103, 80, 164),
       BindingMode.OneWay
       );
        private static readonly BindableProperty SaveButtonPressedTextColorProperty = BindableProperty.Create(
        nameof(SaveButtonPressedTextColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromRgb(103, 80, 164),
        BindingMode.OneWay
        );

        private static readonly BindableProperty SaveButtonDisabledTextColorProperty = BindableProperty.Create(
        "SaveButtonDisabledTextColor",
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromRgb(103, 80, 164),
        BindingMode.OneWay
        );

        /// <summary>
        /// Border colors default to transparent and the thickness group below defaults to zero, so
        /// by default the OK button draws no visible border in any state.
        /// </summary>
        private static readonly BindableProperty SaveButtonBorderColorProperty = BindableProperty.Create(
        nameof(SaveButtonBorderColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        private static readonly BindableProperty SaveButtonHoverBorderColorProperty = BindableProperty.Create(
        "SaveButtonHoverBorder",
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        private static readonly BindableProperty SaveButtonPressedBorderColorProperty = BindableProperty.Create(
        nameof(SaveButtonPressedBorderColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        private static readonly BindableProperty SaveButtonDisabledBorderColorProperty = BindableProperty.Create(
        "SaveButtonDisabledBorderColor",
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        /// <summary>
        /// The default must be a double to match typeof(double). BindableProperty.Create rejects a
        /// default value of another type, such as an int.
        /// </summary>
        private static readonly BindableProperty SaveButtonBorderThicknessProperty = BindableProperty.Create(
       nameof(SaveButtonBorderThickness),
       typeof(double),
       typeof(FreeTextDialog),
       (double)0.0,
       BindingMode.OneWay
       );
        private static readonly BindableProperty SaveButtonHoverBorderThicknessProperty = BindableProperty.Create(
        nameof(SaveButtonHoverBorderThickness),
        typeof(double),
        typeof(FreeTextDialog),
        (double)0.0,
        BindingMode.OneWay
        );
        private static readonly BindableProperty SaveButtonPressedBorderThicknessProperty = BindableProperty.Create(
        nameof(SaveButtonPressedBorderThickness),
        typeof(double),
        typeof(FreeTextDialog),
        (double)0.0,
        BindingMode.OneWay
        );
        private static readonly BindableProperty SaveButtonDisabledBorderThicknessProperty = BindableProperty.Create(
        "SaveButtonDisabledBorderThickness",
        typeof(double),
        typeof(FreeTextDialog),
        (double)0.0,
        BindingMode.OneWay
        );
        /// <summary>
        /// Normal background is transparent, so the OK button shows the header panel color until it
        /// is hovered or pressed.
        /// </summary>
        private static readonly BindableProperty SaveButtonBackgroundColorProperty = BindableProperty.Create(
        nameof(SaveButtonBackgroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        /// <summary>
        /// Hover alpha is (int)(0.08 * 255) = (int)20.4 = 20 over the RGB base 73, 69, 79. This
        /// gives a faint tint.
        /// </summary>
        private static readonly BindableProperty SaveButtonHoverBackgroundColorProperty = BindableProperty.Create(
        nameof(SaveButtonHoverBackgroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromRgba(73, 69, 79, (int)(0.08 * 255)),
        BindingMode.OneWay
        );
        /// <summary>
        /// Pressed alpha is 31, higher than hover's 20. Pressing therefore deepens the same tint.
        /// </summary>
        private static readonly BindableProperty SaveButtonPressedBackgroundColorProperty = BindableProperty.Create(
        nameof(SaveButtonPressedBackgroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromRgba(73, 69, 79, 31),
        BindingMode.OneWay
        );
        private static readonly BindableProperty SaveButtonDisabledBackgroundColorProperty = BindableProperty.Create(
        "SaveButtonDisabledBackgroundColor",
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        /// <summary>
        /// CreateHeader copies this value to NormalFontSize. It also turns off font auto scaling,
        /// so the OS text-size setting does not enlarge it.
        /// </summary>
        private static readonly BindableProperty SaveButtonFontSizeProperty = BindableProperty.Create(
       nameof(SaveButtonFontSize),
       typeof(double),
       typeof(FreeTextDialog),
       (double)14.0,
       BindingMode.OneWay
       );
        private static readonly BindableProperty SaveButtonCornerRadiusProperty = BindableProperty.Create(
        "SaveButtonCornerRadius",
        typeof(double),
        typeof(FreeTextDialog),
        (double)20.0,
        BindingMode.OneWay
        );
        /// <summary>
        /// Close button styling mirrors the OK button's set, but it has no text color entries. Its
        /// glyph color comes from the foreground properties at the end of this group.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconBorderColorProperty = BindableProperty.Create(
        nameof(CloseButtonIconBorderColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        private static readonly BindableProperty CloseButtonHoverIconBorderColorProperty = BindableProperty.Create(
        "CloseButtonHoverIconBorder",
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        private static readonly BindableProperty CloseButtonPressedIconBorderColorProperty = BindableProperty.Create(
        nameof(CloseButtonPressedIconBorderColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        private static readonly BindableProperty CloseButtonIconBorderThicknessProperty = BindableProperty.Create(
       nameof(CloseButtonIconBorderThickness),
       typeof(double),
       typeof(FreeTextDialog),
       (double)0.0,
       BindingMode.OneWay
       );
        private static readonly BindableProperty CloseButtonHoverIconBorderThicknessProperty = BindableProperty.Create(
        nameof(CloseButtonHoverIconBorderThickness),
        typeof(double),
        typeof(FreeTextDialog),
        (double)0.0,
        BindingMode.OneWay
        );
        private static readonly BindableProperty CloseButtonPressedIconBorderThicknessProperty = BindableProperty.Create(
        nameof(CloseButtonPressedIconBorderThickness),
        typeof(double),
        typeof(FreeTextDialog),
        (double)0.0,
        BindingMode.OneWay
        );
        private static readonly BindableProperty CloseButtonBackgroundColorProperty = BindableProperty.Create(
        nameof(CloseButtonBackgroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Microsoft.Maui.Graphics.Colors.Transparent,
        BindingMode.OneWay
        );
        /// <summary>
        /// Uses the same hover and pressed tints as the OK button: alpha 20 from (int)(0.08 * 255),
        /// and alpha 31.
        /// </summary>
        private static readonly BindableProperty CloseButtonHoverBackgroundColorProperty = BindableProperty.Create(
        nameof(CloseButtonHoverBackgroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromRgba(73, 69, 79, (int)(0.08 * 255)),
        BindingMode.OneWay
        );
        private static readonly BindableProperty CloseButtonPressedBackgroundColorProperty = BindableProperty.Create(
        nameof(CloseButtonPressedBackgroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromRgba(73, 69, 79, 31),
        BindingMode.OneWay
        );
        /// <summary>
        /// The default 24 is passed to NormalFontSize in CreateHeader, while CreateCloseButton
        /// separately sets FontSize to 20. Both values reach the same button.
        /// </summary>
        private static readonly BindableProperty CloseButtonFontSizeProperty = BindableProperty.Create(
       nameof(CloseButtonFontSize),
       typeof(double),
       typeof(FreeTextDialog),
       (double)24.0,
       BindingMode.OneWay
       );
        /// <summary>
        /// The foreground default equals the TextColor hard-coded in CreateCloseButton, so the
        /// glyph starts in the same color on both paths.
        /// </summary>
        private static readonly BindableProperty CloseButtonIconForegroundColorProperty = BindableProperty.Create(
        nameof(CloseButtonIconForegroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromArgb("#49454F"),
        BindingMode.OneWay
        );
        private static readonly BindableProperty CloseButtonHoverIconForegroundColorProperty = BindableProperty.Create(
        nameof(CloseButtonHoverIconForegroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromArgb("#49454F"),
        BindingMode.OneWay
        );
        private static readonly BindableProperty CloseButtonPressedIconForegroundColorProperty = BindableProperty.Create(
        nameof(CloseButtonPressedIconForegroundColor),
        typeof(Color),
        typeof(FreeTextDialog),
        Color.FromArgb("#49454F"),
        BindingMode.OneWay
        );
        #endregion

        #region Fields
        /// <summary>
        /// Represents the free text annotation object.
        /// </summary>
        private FreeTextAnnotation freeTextAnnotation;

        /// <summary>
        /// Sets the text present in the free text annotation.
        /// </summary>
        private string Text
        {
            // Write-only. OnOkClicked assigns the accepted editor text here. The value is only
            // stored into nv; the annotation object is not touched.
            set
            {
                nv = value;
            }
        }

        /// <summary>
        /// Gets or sets the text box used in the dialog box to enter text.
        /// </summary>
        private Core.SfTextInputLayout freeTextBox;
        /// <summary>
        /// Represents the text data, used to hold the text inside the input editor.
        /// </summary>
        private string nv;


        /// <summary>
        /// Created in CreateFreeTextBox during construction, so it is non-null afterwards unless
        /// reassigned. The button handlers and OnParentChanged still null-check it. It is internal,
        /// so the rest of the assembly can reach it.
        /// </summary>
        internal CustomizedEditor FreeTextEditor { get; set; }

        /// <summary>
        /// Represents the dialog box.
        /// </summary>
        private Grid dialog;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the top panel color of the free text annotation dialog.
        /// </summary>
        internal Color DialogAnnotationTextEditTopPanelBackgroundColor
        {
            // Each getter below casts the stored object back to its declared type. The casts hold
            // because every property was created with that same return type and a default of that
            // type.
            get { return (Color)GetValue(DialogAnnotationTextEditTopPanelBackgroundColorProperty); }
        }
        /// <summary>
        /// Gets the background color of the free text annotation dialog.
        /// </summary>
        internal Color DialogAnnotationTextEditBackgroundColor
        {
            get { return (Color)GetValue(DialogAnnotationTextEditBackgroundColorProperty); }
        }
        /// <summary>
        /// Gets the text color of the free text annotation dialog.
        /// </summary>
        internal Color DialogAnnotationTextEditTextColor
        {
            get { return (Color)GetValue(DialogAnnotationTextEditTextColorProperty); }
        }
        /// <summary>
        /// Gets the placeholder color of the free text annotation dialog.
        /// </summary>
        internal Color DialogAnnotationTextEditPlaceHolderColor
        {
            get { return (Color)GetValue(DialogAnnotationTextEditPlaceHolderColorProperty); }
        }
        /// <summary>
        /// Gets the text color for the save button.
        /// </summary>
        internal Color SaveButtonTextColor
        {
            // Read once in CreateHeader. A later theme change updates this value but not the
            // button already built, because CreateHeader assigns the value rather than binding to
            // it.
            get { return (Color)GetValue(SaveButtonTextColorProperty); }
        }
        /// <summary>
        /// Gets the hover text color for the save button.
        /// </summary>
        internal Color SaveButtonHoverTextColor
        {
            get { return (Color)GetValue(SaveButtonHoverTextColorProperty); }
        }
        /// <summary>
        /// Gets the pressed text color for the save button.
        /// </summary>
        internal Color SaveButtonPressedTextColor
        {
            get { return (Color)GetValue(SaveButtonPressedTextColorProperty); }
        }
        /// <summary>
        /// Gets the border color for the Save button.
        /// </summary>
        internal Color SaveButtonBorderColor
        {
            get
            {
                return (Color)GetValue(SaveButtonBorderColorProperty);
            }
        }

        /// <summary>
        /// Gets the border color for the Save button when it is hovered.
        /// </summary>
        internal Color SaveButtonHoverBorderColor
        {
            get
            {
                return (Color)GetValue(SaveButtonHoverBorderColorProperty);
            }
        }

        /// <summary>
        /// Gets the border color for the Save button when it is pressed.
        /// </summary>
        internal Color SaveButtonPressedBorderColor
        {
            get
            {
                return (Color)GetValue(SaveButtonPressedBorderColorProperty);
            }
        }

        /// <summary>
        /// Gets the border thickness for the Save button.
        /// </summary>
        internal double SaveButtonBorderThickness
        {
            get
            {
                return (double)GetValue(SaveButtonBorderThicknessProperty);
            }
        }

        /// <summary>
        /// Gets the border thickness for the Save button when it is hovered.
        /// </summary>
        internal double SaveButtonHoverBorderThickness
        {
            get
            {
                return (double)GetValue(SaveButtonHoverBorderThicknessProperty);
            }
        }

        /// <summary>
        /// Gets the border thickness for the Save button when it is pressed.
        /// </summary>
        internal double SaveButtonPressedBorderThickness
        {
            get
            {
                return (double)GetValue(SaveButtonPressedBorderThicknessProperty);
            }
        }

        /// <summary>
        /// Gets the background color for the Save button.
        /// </summary>
        internal Color SaveButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue(SaveButtonBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Gets the background color for the Save button when it is hovered.
        /// </summary>
        internal Color SaveButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue(SaveButtonHoverBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Gets the background color for the Save button when it is pressed.
        /// </summary>
        internal Color SaveButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue(SaveButtonPressedBackgroundColorProperty);
            }
        }
        /// <summary>
        /// Gets the font size for the save button.
        /// </summary>
        internal double SaveButtonFontSize
        {
            get
            {
                return (double)GetValue(SaveButtonFontSizeProperty);
            }
        }

        /// <summary>
        /// Gets the border color for the close button icon.
        /// </summary>
        internal Color CloseButtonIconBorderColor
        {
            // Like the OK button values, the close button values are copied into the button at
            // build time. Changing a resource afterwards does not restyle an existing header.
            get
            {
                return (Color)GetValue(CloseButtonIconBorderColorProperty);
            }
        }

        /// <summary>
        /// Gets the hover border color for the close button icon.
        /// </summary>
        internal Color CloseButtonHoverIconBorderColor
        {
            get
            {
                return (Color)GetValue(CloseButtonHoverIconBorderColorProperty);
            }
        }

        /// <summary>
        /// Gets the pressed border color for the close button icon.
        /// </summary>
        internal Color CloseButtonPressedIconBorderColor
        {
            get
            {
                return (Color)GetValue(CloseButtonPressedIconBorderColorProperty);
            }
        }

        /// <summary>
        /// Gets the border thickness for the close button icon.
        /// </summary>
        internal double CloseButtonIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonIconBorderThicknessProperty);
            }
        }

        /// <summary>
        /// Gets the hover border thickness for the close button icon.
        /// </summary>
        internal double CloseButtonHoverIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonHoverIconBorderThicknessProperty);
            }
        }

        /// <summary>
        /// Gets the pressed border thickness for the close button icon.
        /// </summary>
        internal double CloseButtonPressedIconBorderThickness
        {
            get
            {
                return (double)GetValue(CloseButtonPressedIconBorderThicknessProperty);
            }
        }

        /// <summary>
        /// Gets the background color for the close button.
        /// </summary>
        internal Color CloseButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Gets the hover background color for the close button.
        /// </summary>
        internal Color CloseButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonHoverBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Gets the pressed background color for the close button.
        /// </summary>
        internal Color CloseButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue(CloseButtonPressedBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Gets the font size of the close button.
        /// </summary>
        internal double CloseButtonFontSize
        {
            get
            {
                return (double)GetValue(CloseButtonFontSizeProperty);
            }
        }

        /// <summary>
        /// Gets the foreground color for the close button icon.
        /// </summary>
        internal Color CloseButtonIconForegroundColor
        {
            get { return (Color)GetValue(CloseButtonIconForegroundColorProperty); }
        }

        /// <summary>
        /// Gets the hover foreground color for the close button icon.
        /// </summary>
        internal Color CloseButtonHoverIconForegroundColor
        {
            get { return (Color)GetValue(CloseButtonHoverIconForegroundColorProperty); }
        }

        /// <summary>
        /// Gets the pressed foreground color for the close button icon.
        /// </summary>
        internal Color CloseButtonPressedIconForegroundColor
        {
            get { return (Color)GetValue(CloseButtonPressedIconForegroundColorProperty); }
        }
        #endregion

        #region Event

        /// <summary>
        /// Occurs when ok is clicked.
        /// </summary>
        internal event EventHandler<string>? OkClicked;

        /// <summary>
        /// Occurs when cancel is clicked.
        /// </summary>
        internal event EventHandler? CancelClicked;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeTextDialog"/> class.
        /// </summary>
        internal FreeTextDialog(FreeTextAnnotation e)
        {
            // Theme resources are set up first, so any values that setup applies are in place
            // before InitializeComponents copies the properties into controls. Reversing the order
            // would build the controls from whatever values the properties hold at that earlier
            // point.
            ApplyDynamicStyles();
            // Stored before the UI is built. The cancel handler later reads its Text to restore
            // the editor, and it does nothing at all while this is null.
            freeTextAnnotation = e;
            InitializeComponents();
        }
        #endregion
        #region UI Creation

        /// <summary>
        /// Initializes components and elements to display dialog.
        /// </summary>
        private void InitializeComponents()
        {
            // Creates the grid with its fixed 60-unit first row and puts the header in it.
            CreateDialog();
            // Adds the second row, index 1, sized as star so the editor fills whatever height is
            // left under the header. AddBody places the editor at that index.
            dialog?.AddRowDefinition(new RowDefinition() { Height = GridLength.Star });
            // The grid becomes the dialog content before the body exists. Children added later
            // still appear because the same grid instance is shown.
            base.Content = dialog;

            Core.SfTextInputLayout inputEditor = CreateFreeTextBox();
            // Puts the wrapped editor into row 1 of the grid.
            AddBody(inputEditor);
        }

        /// <summary>
        /// Creates text box which is used to hold the text present in the free text annotation.
        /// </summary>
        /// <returns>The created text box.</returns>
        private Core.SfTextInputLayout CreateFreeTextBox()
        {
            // Each call creates a new editor. The handlers and the focus logic use whichever
            // instance was created last.
            FreeTextEditor = new CustomizedEditor();
            FreeTextEditor.VerticalTextAlignment = TextAlignment.Start;
            // Placeholder text is looked up from localized resources under the key shown.
            FreeTextEditor.Placeholder = SfPdfViewerResources.GetLocalizedString("FreeTextEditorPlaceHolder");
            // Colors are copied at this moment, so a later theme switch leaves the editor's colors
            // as they were.
            FreeTextEditor.PlaceholderColor = DialogAnnotationTextEditPlaceHolderColor;
            FreeTextEditor.TextColor = DialogAnnotationTextEditTextColor;
            FreeTextEditor.IsTextPredictionEnabled = false;

            // Wraps the editor in an input layout with no container type, a transparent background
            // and stroke, zero stroke thickness and no hint. Only the editor shows, with 8 units
            // of padding on the left and right.
            freeTextBox = new Syncfusion.Maui.Core.SfTextInputLayout()
            {
                Content = FreeTextEditor,
                Padding = new Thickness(8, 0, 8, 0),
                ContainerType = Core.ContainerType.None,
                ContainerBackground = Colors.Transparent,
                Stroke = Colors.Transparent,
                FocusedStrokeThickness = 0,
                UnfocusedStrokeThickness = 0,
                ShowHint = false
            };

            return freeTextBox;
        }

        /// <summary>
        /// Adds a body from third party control to the dialog.
        /// </summary>
        /// <param name="editor">The text editor that is to be added in the center.</param>
        private void AddBody(View? editor)
        {
            // A null editor or a grid that has not been built leaves the dialog unchanged.
            if (editor != null)
            {
                if (dialog != null)
                {
                    // Clears any earlier body first, so a repeated call replaces the editor in row
                    // 1 instead of stacking another one on top. On the first call row 1 is empty
                    // and nothing is removed.
                    RemoveChildAtRow(1);
                    // Fill stretches the editor over the whole star-sized row.
                    editor.VerticalOptions = LayoutOptions.Fill;
                    Grid.SetRow(editor, 1);
                    dialog.Children.Add(editor);
                }
            }
        }

        /// <summary>
        /// Removes child at a specified row.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        private void RemoveChildAtRow(int rowIndex)
        {
            if (dialog != null)
            {
                // Finds the first child whose attached row equals rowIndex. Children with no row
                // set report row 0, so a rowIndex of 0 would also match them.
                foreach (View child in dialog.Children)
                {
                    if (Grid.GetRow(child) == rowIndex)
                    {
                        dialog.Remove(child);
                        // The loop must stop right after the removal because it walks
                        // dialog.Children, and changing a collection while a foreach enumerates it
                        // is not supported. As a result, at most one child is removed per call.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the dialog box.
        /// </summary>
        private void CreateDialog()
        {
            // The background comes from the theme-backed property, read once here.
            dialog = new Grid { BackgroundColor = DialogAnnotationTextEditBackgroundColor };
            // The row height of 60 matches the header's HeightRequest in CreateHeader, so the
            // header exactly fills its row.
            dialog?.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(60) });

            Grid header = CreateHeader();
            // The header is placed by the DialogRows.HeaderRow value cast to int. The body goes
            // into row 1.
            Grid.SetRow(header, (int)DialogRows.HeaderRow);
            dialog?.Children.Add(header);
        }
        /// <summary>
        /// Method to set editor focus after popup dialog is shown to the user.
        /// </summary>
        protected async override void OnParentChanged()
        {
            // Base handling runs first, then the editor is focused.
            base.OnParentChanged();
            // Only attaching to a parent leads to focus. When the dialog is removed, Parent is
            // null and nothing happens.
            if (this.Parent != null)
            {
                // Waits 50 ms before focusing. Because the method is async void, the caller
                // returns immediately and the Focus call runs later, after the await resumes.
                await Task.Delay(50);
                // The null-conditional call skips focusing if no editor is present when the delay
                // ends.
                FreeTextEditor?.Focus();
            }
        }
        /// <summary>
        /// creates header text, save and close buttons.
        /// </summary>
        /// <returns>The created header.</returns>
        internal Grid CreateHeader()
        {
            // The header grid has no columns, so both buttons share one cell. They are kept apart
            // only by horizontal alignment and margins.
            Grid freeTextHeader = new Grid();
            freeTextHeader.BackgroundColor = DialogAnnotationTextEditTopPanelBackgroundColor;
            freeTextHeader.HeightRequest = 60;

            // Create CloseButton
            Button closeButton = CreateCloseButton();
            // The 10-unit left margin insets the close button from the dialog's left edge.
            closeButton.Margin = new Thickness(10, 0, 0, 0);
            closeButton.VerticalOptions = LayoutOptions.Center;
            // Start overrides the End alignment set in CreateCloseButton. This puts close on the
            // left while OK stays at the right end of the shared cell.
            closeButton.HorizontalOptions = LayoutOptions.Start;
            // A click on close goes to OnCancelClicked.
            closeButton.Clicked += OnCancelClicked;
            // Turning off font auto scaling keeps the icon at the size the properties specify,
            // regardless of the OS text-size setting.
            closeButton.FontAutoScalingEnabled = false;
            //Set Custom Properties to the MaterialIconButton
            if (closeButton is MaterialIconButton closeIconButton)
            {
                // The pattern check succeeds whenever CreateCloseButton returns a
                // MaterialIconButton, which is the type it constructs. The normal, hover and
                // pressed values are copied as plain assignments.
                closeIconButton.NormalBackgroundColor = CloseButtonBackgroundColor;
                closeIconButton.HoverBackgroundColor = CloseButtonHoverBackgroundColor;
                closeIconButton.PressedBackgroundColor = CloseButtonPressedBackgroundColor;
                closeIconButton.NormalBorderColor = CloseButtonIconBorderColor;
                closeIconButton.HoverBorderColor = CloseButtonHoverIconBorderColor;
                closeIconButton.PressedBorderColor = CloseButtonPressedIconBorderColor;
                closeIconButton.NormalBorderThickness = CloseButtonIconBorderThickness;
                closeIconButton.HoverBorderThickness = CloseButtonHoverIconBorderThickness;
                closeIconButton.PressedBorderThickness = CloseButtonPressedIconBorderThickness;
                closeIconButton.NormalTextColor = CloseButtonIconForegroundColor;
                closeIconButton.HoverTextColor = CloseButtonHoverIconForegroundColor;
                closeIconButton.PressedTextColor = CloseButtonPressedIconForegroundColor;
                // Only the normal font size is passed on; the button has no hover or pressed font
                // size set here.
                closeIconButton.NormalFontSize = CloseButtonFontSize;
            }
            freeTextHeader.Children.Add(closeButton);

            // Create SaveButton
            Button saveButton = CreateSaveButton();
            // A click on OK goes to OnOkClicked.
            saveButton.Clicked += OnOkClicked;
            // The 10-unit right margin mirrors the close button's left inset.
            saveButton.Margin = new Thickness(0, 0, 10, 0);
            saveButton.VerticalOptions = LayoutOptions.Center;
            // Font auto scaling is turned off here for the same reason as on the close button.
            saveButton.FontAutoScalingEnabled = false;
            //Set Custom Properties to the SaveButton
            if (saveButton is MaterialTextButton saveTextButton)
            {
                // Uses the same copy pattern as the close button, this time taking the OK button's
                // normal, hover and pressed values.
                saveTextButton.NormalBackgroundColor = SaveButtonBackgroundColor;
                saveTextButton.HoverBackgroundColor = SaveButtonHoverBackgroundColor;
                saveTextButton.PressedBackgroundColor = SaveButtonPressedBackgroundColor;
                saveTextButton.NormalBorderColor = SaveButtonBorderColor;
                saveTextButton.HoverBorderColor = SaveButtonHoverBorderColor;
                saveTextButton.PressedBorderColor = SaveButtonPressedBorderColor;
                saveTextButton.NormalBorderThickness = SaveButtonBorderThickness;
                saveTextButton.HoverBorderThickness = SaveButtonHoverBorderThickness;
                saveTextButton.PressedBorderThickness = SaveButtonPressedBorderThickness;
                saveTextButton.NormalTextColor = SaveButtonTextColor;
                saveTextButton.HoverTextColor = SaveButtonHoverTextColor;
                saveTextButton.PressedTextColor = SaveButtonPressedTextColor;
                saveTextButton.NormalFontSize = SaveButtonFontSize;
            }
            freeTextHeader.Children.Add(saveButton);

            // The returned header is placed in the grid's first row by CreateDialog.
            return freeTextHeader;
        }

        /// <summary>
        /// Creates and returns a button to close the dialog.
        /// </summary>
        /// <returns>Created button.</returns>
        private Button CreateCloseButton()
        {
            // The icon text, size 20 and text color here are only starting values. CreateHeader
            // then changes the alignment to Start and assigns the themed state colors and
            // NormalFontSize.
            Button closeBtn = new MaterialIconButton
            {
                Text = "\uE70B",
                HorizontalOptions = LayoutOptions.End,
                FontSize = 20,
                TextColor = Color.FromArgb("#49454F")
            };
            return closeBtn;
        }

        /// <summary>
        /// Creates and returns a button to save the required changes in the dialog.
        /// </summary>
        /// <returns>Created button.</returns>
        private Button CreateSaveButton()
        {
            // The button text is the localized OK string. End alignment keeps the button at the
            // right side of the shared header cell.
            Button saveBtn = new MaterialTextButton
            {
                Text = SfPdfViewerResources.GetLocalizedString("Ok"),
                HorizontalOptions = LayoutOptions.End
            };
            return saveBtn;
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the cancel button is clicked.
        /// </summary>
        /// <param name="sender">Event parameter.</param>
        /// <param name="e">Event data.</param>
        private void OnCancelClicked(object? sender, EventArgs e)
        {
            // Requires both the editor and the annotation. If either is null, the click does
            // nothing and CancelClicked is not raised.
            if (FreeTextEditor != null && freeTextAnnotation != null)
            {
                FreeTextEditor.HideKeyboard();
                // Raised before the text is reset, so handlers still find the edited text in
                // FreeTextEditor.
                CancelClicked?.Invoke(this, EventArgs.Empty);
                // Puts the annotation's stored text back into the editor, dropping the edits. For
                // example, with stored text "Note" and typed text "Note 2", the editor holds
                // "Note" again after cancel.
                FreeTextEditor.Text = freeTextAnnotation.Text;
            }
        }

        /// <summary>
        /// Occurs when the ok button is clicked.
        /// </summary>
        /// <param name="sender">Event parameter.</param>
        /// <param name="e">Event data.</param>
        private void OnOkClicked(object? sender, EventArgs e)
        {
            // Only the editor is required. The annotation is neither read nor changed here;
            // applying the text is left to OkClicked handlers.
            if (FreeTextEditor != null)
            {
                FreeTextEditor.HideKeyboard();
                // The text is stored through the setter into nv before the event fires.
                Text = FreeTextEditor.Text;
                // Passes the editor's current text as the event argument. Handlers receive the
                // string, not the annotation.
                OkClicked?.Invoke(this, FreeTextEditor.Text);
            }
        }
        #endregion
        #region  UpdateDynamicThemeResource

        /// <summary>
        /// Updates the color of the element based on the current theme.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            // Registers this element with the theme library under the pdf viewer theme key. It
            // runs from the constructor before any controls exist.
            Themes.ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }
        /// <summary>
        /// Links every bindable property declared above to a named theme resource through
        /// SetDynamicResource, so each value then follows that resource. oldTheme and newTheme are
        /// not used, and repeated calls relink the same keys.
        /// </summary>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            this.SetDynamicResource(SaveButtonTextColorProperty, "SfPdfViewerNormalDialogSaveButtonTextColor");
            this.SetDynamicResource(SaveButtonHoverTextColorProperty, "SfPdfViewerHoverDialogSaveButtonTextColor");
            this.SetDynamicResource(SaveButtonPressedTextColorProperty, "SfPdfViewerPressedDialogSaveButtonTextColor");
            this.SetDynamicResource(SaveButtonDisabledTextColorProperty, "SfPdfViewerDisabledDialogSaveButtonTextColor");
            this.SetDynamicResource(SaveButtonBackgroundColorProperty, "SfPdfViewerNormalDialogSaveButtonBackgroundColor");
            this.SetDynamicResource(SaveButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogSaveButtonBackgroundColor");
            this.SetDynamicResource(SaveButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogSaveButtonBackgroundColor");
            this.SetDynamicResource(SaveButtonDisabledBackgroundColorProperty, "SfPdfViewerDisabledDialogSaveButtonBackgroundColor");
            this.SetDynamicResource(SaveButtonBorderColorProperty, "SfPdfViewerNormalDialogSaveButtonBorderColor");
            this.SetDynamicResource(SaveButtonHoverBorderColorProperty, "SfPdfViewerHoverDialogSaveButtonBorderColor");
            this.SetDynamicResource(SaveButtonPressedBorderColorProperty, "SfPdfViewerPressedDialogSaveButtonBorderColor");
            this.SetDynamicResource(SaveButtonDisabledBorderColorProperty, "SfPdfViewerDisabledDialogSaveButtonBorderColor");
            this.SetDynamicResource(SaveButtonBorderThicknessProperty, "SfPdfViewerNormalDialogSaveButtonBorderThickness");
            this.SetDynamicResource(SaveButtonHoverBorderThicknessProperty, "SfPdfViewerHoverDialogSaveButtonBorderThickness");
            this.SetDynamicResource(SaveButtonPressedBorderThicknessProperty, "SfPdfViewerPressedDialogSaveButtonBorderThickness");
            this.SetDynamicResource(SaveButtonDisabledBorderThicknessProperty, "SfPdfViewerDisabledDialogSaveButtonBorderThickness");
            this.SetDynamicResource(SaveButtonFontSizeProperty, "SfPdfViewerNormalDialogSaveButtonFontSize");
            this.SetDynamicResource(SaveButtonCornerRadiusProperty, "SfPdfViewerNormalDialogSaveButtonCornerRadius");
            this.SetDynamicResource(CloseButtonBackgroundColorProperty, "SfPdfViewerNormalDialogCloseButtonBackgroundColor");
            this.SetDynamicResource(CloseButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogCloseButtonBackgroundColor");
            this.SetDynamicResource(CloseButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogCloseButtonBackgroundColor");
            this.SetDynamicResource(CloseButtonIconBorderColorProperty, "SfPdfViewerNormalDialogCloseButtonIconBorderColor");
            this.SetDynamicResource(CloseButtonHoverIconBorderColorProperty, "SfPdfViewerHoverDialogCloseButtonIconBorderColor");
            this.SetDynamicResource(CloseButtonPressedIconBorderColorProperty, "SfPdfViewerPressedDialogCloseButtonIconBorderColor");
            this.SetDynamicResource(CloseButtonIconBorderThicknessProperty, "SfPdfViewerNormalDialogCloseButtonIconBorderThickness");
            this.SetDynamicResource(CloseButtonHoverIconBorderThicknessProperty, "SfPdfViewerHoverDialogCloseButtonIconBorderThickness");
            this.SetDynamicResource(CloseButtonPressedIconBorderThicknessProperty, "SfPdfViewerPressedDialogCloseButtonIconBorderThickness");
            this.SetDynamicResource(CloseButtonFontSizeProperty, "SfPdfViewerNormalDialogCloseButtonFontSize");
            this.SetDynamicResource(CloseButtonIconForegroundColorProperty, "SfPdfViewerNormalDialogCloseButtonIconForegroundColor");
            this.SetDynamicResource(CloseButtonHoverIconForegroundColorProperty, "SfPdfViewerHoverDialogCloseButtonIconForegroundColor");
            this.SetDynamicResource(CloseButtonPressedIconForegroundColorProperty, "SfPdfViewerPressedDialogCloseButtonIconForegroundColor");
            // These dialog surface colors reach controls only through the one-time copies in
            // CreateDialog, CreateHeader and CreateFreeTextBox.
            this.SetDynamicResource(DialogAnnotationTextEditTopPanelBackgroundColorProperty, "SfPdfViewerNormalDialogAnnotationTextEditTopPanelBackgroundColor");
            this.SetDynamicResource(DialogAnnotationTextEditBackgroundColorProperty, "SfPdfViewerNormalDialogAnnotationTextEditBackgroundColor");
            this.SetDynamicResource(DialogAnnotationTextEditTextColorProperty, "SfPdfViewerNormalDialogAnnotationTextEditTextColor");
            this.SetDynamicResource(DialogAnnotationTextEditPlaceHolderColorProperty, "SfPdfViewerNormalDialogAnnotationTextEditPlaceHolderColor");
        }
        /// <summary>
        /// Common theme changes are ignored. Only OnControlThemeChanged relinks this dialog's
        /// resources.
        /// </summary>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }
        #endregion
    }
}
