/*
 * Builds and runs an Android modal dialog where the user types stamp text, picks one of fourteen
 * colors and applies the result. The constructor sets up theme resources, builds the control tree
 * once and shows it through the outer border. Typing updates a preview label and resizes its
 * border. Tapping a swatch recolors the preview and moves a highlight ring onto that swatch. Apply
 * raises CustomStampCreated with the preview controls. Close resets the viewer's annotation mode
 * and hides the dialog, and every hide resets the preview; showing the dialog focuses the entry,
 * which opens the Android soft keyboard.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the custom stamp dialog UI component for creating custom stamps.
    /// </summary>
    internal class CustomStampDialog : SemiTransparentBackgroundView, IThemeElement
    {
        #region Fields

        /// <summary>
        /// Viewer passed to the constructor; only OnCloseClicked uses it, to reset AnnotationMode
        /// and to report that the dialog is closing.
        /// </summary>
        SfPdfViewer? pdfViewer;
        /// <summary>
        /// Ring ellipse created on the first swatch tap and then moved to the tapped swatch's cell;
        /// InitializeDialog takes it out of the grid but keeps the reference, so the next tap adds
        /// it back because its Parent is null again.
        /// </summary>
        Microsoft.Maui.Controls.Shapes.Ellipse? selectedColorButtonHighlight;
        /// <summary>
        /// Swatch tapped most recently; it stays at 32 while selected and goes back to 40 when
        /// another swatch is tapped or the dialog resets.
        /// </summary>
        Microsoft.Maui.Controls.Shapes.Ellipse? preButton;
        /// <summary>
        /// Shared style for the close and Apply buttons: transparent background, padding 4, no
        /// border width, and a trigger that changes the background while IsPressed is true.
        /// </summary>
        Microsoft.Maui.Controls.Style? buttonIconStyle;

        #endregion

        #region Internal Properties
        /// <summary>
        /// Gets or sets the value that indicates whether the dialog has been added to the view.
        /// </summary>
        /// <value>
        /// The value that indicates whether the dialog has been added to the view.
        /// </value>
        internal bool IsAddedInView { get; set; }
        #endregion

        #region Private Field

        /// <summary>
        /// Outer rounded border, 376 by 462 and centered, that the constructor sets as the dialog's
        /// Content.
        /// </summary>
        private Microsoft.Maui.Controls.Border? border;
        /// <summary>
        /// Root grid with five auto-height rows, filled in order: header, preview, text input,
        /// color swatches, Apply button.
        /// </summary>
        private Microsoft.Maui.Controls.Grid? grid;
        /// <summary>
        /// Header row with an auto column for the title label and a star column for the close
        /// button, which is aligned to the end.
        /// </summary>
        private Microsoft.Maui.Controls.Grid? createStampGrid;
        private Microsoft.Maui.Controls.Label? createStampLabel;
        private MaterialIconButton? closeButton;
        private Microsoft.Maui.Controls.Border? stackLayoutBorder;
        /// <summary>
        /// Holds the preview border; its WidthRequest tracks the preview width computed in
        /// OnEntryTextChanged.
        /// </summary>
        private Microsoft.Maui.Controls.StackLayout? stackLayout;
        /// <summary>
        /// Preview frame around the label; its stroke and background follow the chosen swatch, and
        /// its width follows the measured text width.
        /// </summary>
        private Microsoft.Maui.Controls.Border? labelBorder;
        /// <summary>
        /// Preview text: the typed text, or "Error" when the entry is empty or whitespace; Apply
        /// hands this label and its border to subscribers.
        /// </summary>
        private Microsoft.Maui.Controls.Label? label;
        /// <summary>
        /// Input container whose Normal and Focused visual states switch the Border stroke between
        /// the two input-layout theme colors.
        /// </summary>
        private SfTextInputLayout? inputLayout;
        /// <summary>
        /// Text entry limited to 24 characters; TextChanged drives the preview and Focused drives
        /// the soft keyboard.
        /// </summary>
        private CustomizedEntry? customEntry;
        /// <summary>
        /// Swatch grid with 2 auto rows and 7 star columns; swatch i goes to row i / 7, column i %
        /// 7, so the tenth color (index 9) lands in row 1, column 2.
        /// </summary>
        private Microsoft.Maui.Controls.Grid? stampColorGrid;
        private Microsoft.Maui.Controls.Grid? createButtonGrid;
        /// <summary>
        /// Apply button; its Clicked handler is OnApplyClicked.
        /// </summary>
        private MaterialIconButton? createButton;
        #endregion

        #region Events
        /// <summary>
        ///  An event fired when the custom stamp created.
        /// </summary>
        internal event EventHandler<CustomStampEventArgs>? CustomStampCreated;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomStampDialog"/> class.
        /// </summary>
        /// <param name="e">The SfPdfViewer instance.</param>
        internal CustomStampDialog(SfPdfViewer e)
        {
            // Runs before InitializeComponent because that method reads the theme-backed Color
            // properties when it builds the controls. Those colors are assigned as values, not
            // bound, so a later theme change updates the properties but not the controls already
            // built.
            this.ApplyDynamicStyles();
            // Stored before the controls are built; it is read only when Close is clicked.
            this.pdfViewer = e;
            // Builds the whole control tree and wires the entry, swatch, close and Apply handlers;
            // it must run before the next line because it creates the border.
            this.InitializeComponent();
            // The border exists only after InitializeComponent, so swapping these two lines would
            // leave Content null.
            this.Content = this.border;
            // From here on, visibility and parent changes go through StampDialogPropertyChanged,
            // which handles both focusing and resetting.
            this.PropertyChanged += StampDialogPropertyChanged;
        }

        #endregion

        #region InitializeComponent
        /// <summary>
        /// Initialize the UI controls.
        /// </summary>
        internal void InitializeComponent()
        {
            this.buttonIconStyle = new Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Button))
            {
                Setters =
                    {
                        new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.BackgroundColorProperty, Value = Microsoft.Maui.Graphics.Colors.Transparent },
                        new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.OpacityProperty, Value = 0.6 },
                        new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.PaddingProperty, Value = new Microsoft.Maui.Thickness(4) },
                        new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.BorderWidthProperty, Value = 0 },
                    },
                Triggers =
                    {
                        new Microsoft.Maui.Controls.Trigger (typeof(Microsoft.Maui.Controls.Button))
                        {
                            Property = Microsoft.Maui.Controls.Button.IsPressedProperty,
                            Value = true,
                            Setters =
                            {
                                new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Button.BackgroundColorProperty, Value = Microsoft.Maui.Graphics.Color.FromArgb("#14000000") },
                            }
                        }
                    },
            };

            this.border = new Microsoft.Maui.Controls.Border()
            {
                BackgroundColor = this.CustomStampDialogBackgroundColor,
                Stroke = Microsoft.Maui.Graphics.Color.FromArgb("#33000000"),
                StrokeThickness = 1,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 20 },
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
                VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
                HeightRequest = 462,
                WidthRequest = 376
            };

            this.grid = new Microsoft.Maui.Controls.Grid { BackgroundColor = this.CustomStampDialogBackgroundColor };
            this.grid.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition { Height = Microsoft.Maui.GridLength.Auto });
            this.grid.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition { Height = Microsoft.Maui.GridLength.Auto });
            this.grid.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition { Height = Microsoft.Maui.GridLength.Auto });
            this.grid.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition { Height = Microsoft.Maui.GridLength.Auto });
            this.grid.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition { Height = Microsoft.Maui.GridLength.Auto });

            this.createStampGrid = new Microsoft.Maui.Controls.Grid()
            {
                BackgroundColor = this.CustomStampDialogCreateStampGridBackgroundColor,
                Margin = new Microsoft.Maui.Thickness(20, 20, 20, 15)
            };

            this.createStampGrid.ColumnDefinitions.Add(new Microsoft.Maui.Controls.ColumnDefinition { Width = Microsoft.Maui.GridLength.Auto });
            this.createStampGrid.ColumnDefinitions.Add(new Microsoft.Maui.Controls.ColumnDefinition { Width = new Microsoft.Maui.GridLength(1, Microsoft.Maui.GridUnitType.Star) });

            this.createStampLabel = new Microsoft.Maui.Controls.Label()
            {
                Text = SfPdfViewerResources.GetLocalizedString("CreateStamps"),
                HeightRequest = 32,
                FontAutoScalingEnabled = false,
                TextColor = CustomStampDialogCreateStampLabelTextColor,
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start,
                FontSize = 24,
                WidthRequest = 294,
                LineBreakMode = Microsoft.Maui.LineBreakMode.TailTruncation,
            };

            this.closeButton = new MaterialIconButton()
            {
                Text = "\ue70b",
                NormalTextColor = this.CustomStampDialogCloseButtonTextColor,
                NormalBackgroundColor = this.CustomStampDialogCloseButtonNormalBackgroundColor,
                NormalBorderColor = this.CustomStampDialogCloseButtonNormalBorderColor,
                HoverTextColor = this.CustomStampDialogCloseButtonHoverTextColor,
                HoverBackgroundColor = this.CustomStampDialogCloseButtonHoverBackgroundColor,
                HoverBorderColor = this.CustomStampDialogCloseButtonHoverBorderColor,
                PressedBackgroundColor = this.CustomStampDialogCloseButtonPressedBackgroundColor,
                PressedBorderColor = this.CustomStampDialogCloseButtonPressedBorderColor,
                PressedTextColor = this.CustomStampDialogCloseButtonPressedTextColor,
                DisabledBackgroundColor = this.CustomStampDialogCloseButtonDisabledBackgroundColor,
                DisabledTextColor = this.CustomStampDialogCloseButtonDisabledTextColor,
                DisabledBorderColor = this.CustomStampDialogCloseButtonDisabledBorderColor,
                FontSize = 24,
                FontAutoScalingEnabled = false,
                FontFamily = "MauiMaterialAssets",
                Style = this.buttonIconStyle,
                Padding = new Microsoft.Maui.Thickness(4),
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.End
            };

            this.closeButton.Clicked += OnCloseClicked;

            Microsoft.Maui.Controls.Grid.SetColumn(createStampLabel, 0);
            Microsoft.Maui.Controls.Grid.SetColumn(closeButton, 1);

            this.createStampGrid.Children.Add(this.createStampLabel);
            this.createStampGrid.Children.Add(this.closeButton);

            this.stackLayoutBorder = new Microsoft.Maui.Controls.Border()
            {
                WidthRequest = 328,
                HeightRequest = 134,
                Stroke = this.CustomStampStackLayoutBorderColor,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 8 },
                StrokeThickness = 1
            };

            this.stackLayout = new Microsoft.Maui.Controls.StackLayout
            {
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
                VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center
            };

            this.labelBorder = new Microsoft.Maui.Controls.Border
            {
                Stroke = Microsoft.Maui.Graphics.Color.FromArgb("#A007A3"),
                BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#FADFFB"),
                HeightRequest = 50,
                WidthRequest = 80,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 4 },
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
                VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
                StrokeThickness = 1,
            };

            label = new Microsoft.Maui.Controls.Label
            {
                Text = "Error",
                CharacterSpacing = 0.1,
                FontSize = 28,
                FontAutoScalingEnabled = false,
                TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#A007A3"),
                HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
                VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
                VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
            };

            this.labelBorder.Content = label;
            this.stackLayout.Children.Add(this.labelBorder);
            this.stackLayoutBorder.Content = this.stackLayout;

            this.inputLayout = new SfTextInputLayout()
            {
                ContainerBackground = Microsoft.Maui.Graphics.Colors.Transparent,
                HeightRequest = 40,
                WidthRequest = 328,
                ShowHint = false,
                Margin = new Microsoft.Maui.Thickness(0, 16, 0, 0),
                InputViewPadding = new Microsoft.Maui.Thickness(0, 0, 0, 0),
                ReserveSpaceForAssistiveLabels = false,
            };

            Microsoft.Maui.Controls.VisualStateGroup commonStates = new Microsoft.Maui.Controls.VisualStateGroup { Name = "CommonStates" };
            Microsoft.Maui.Controls.VisualState normalState = new Microsoft.Maui.Controls.VisualState { Name = "Normal" };
            normalState.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Border.StrokeProperty, Value = this.CustomStampInputLayoutBorderNormalStateColor });
            Microsoft.Maui.Controls.VisualState focusedState = new Microsoft.Maui.Controls.VisualState { Name = "Focused" };
            focusedState.Setters.Add(new Microsoft.Maui.Controls.Setter { Property = Microsoft.Maui.Controls.Border.StrokeProperty, Value = this.CustomStampInputLayoutBorderFocusedStateColor });
            commonStates.States.Add(normalState);
            commonStates.States.Add(focusedState);
            Microsoft.Maui.Controls.VisualStateManager.SetVisualStateGroups(inputLayout, new Microsoft.Maui.Controls.VisualStateGroupList() { commonStates });

            this.customEntry = new CustomizedEntry
            {
                Background = Microsoft.Maui.Graphics.Colors.Transparent,
                TextColor = this.CustomStampDialogTextColor,
                Placeholder = SfPdfViewerResources.GetLocalizedString("Enter"),
                FontAutoScalingEnabled = false,
                PlaceholderColor = this.CustomStampDialogPlaceholderColor,
                VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                ClearButtonVisibility = Microsoft.Maui.ClearButtonVisibility.Never,
                MaxLength = 24
            };

            this.customEntry.TextChanged += OnEntryTextChanged;
            this.customEntry.Focused += CustomEntry_Focused;

            this.inputLayout.Content = this.customEntry;

            this.stampColorGrid = new Microsoft.Maui.Controls.Grid() { Margin = new Microsoft.Maui.Thickness(16, 12, 15, 0) };

            for (int i = 0; i < 2; i++)
            {
                this.stampColorGrid.RowDefinitions.Add(new Microsoft.Maui.Controls.RowDefinition { Height = Microsoft.Maui.GridLength.Auto });
            }

            for (int j = 0; j < 7; j++)
            {
                this.stampColorGrid.ColumnDefinitions.Add(new Microsoft.Maui.Controls.ColumnDefinition { Width = new Microsoft.Maui.GridLength(1, Microsoft.Maui.GridUnitType.Star) });
            }

            int row = 0, col = 0;
            string[] colorCodes = new string[]
            {
                "#C10000", "#089405", "#A29C06", "#A007A3", "#07549A", "#2E01B0", "#986504",
                "#15686A", "#3D3D3D", "#6C0B6E", "#800404", "#546B08", "#613E09", "#33076C"
            };

            foreach (var colorCode in colorCodes)
            {
                var colorButton = new Microsoft.Maui.Controls.Shapes.Ellipse
                {
                    Fill = Microsoft.Maui.Graphics.Color.FromArgb(colorCode),
                    Margin = new Microsoft.Maui.Thickness(4),
                    HeightRequest = 40,
                    WidthRequest = 40,
                };

                var tapGestureRecognizer = new Microsoft.Maui.Controls.TapGestureRecognizer();
                colorButton.GestureRecognizers.Add(tapGestureRecognizer);
                tapGestureRecognizer.Tapped += ColorHighlightButton_Clicked;

                Microsoft.Maui.Controls.Grid.SetRow(colorButton, row);
                Microsoft.Maui.Controls.Grid.SetColumn(colorButton, col);
                this.stampColorGrid.Children.Add(colorButton);

                col++;
                if (col == 7)
                {
                    col = 0;
                    row++;
                }
            }

            this.createButtonGrid = new Microsoft.Maui.Controls.Grid() { Margin = new Microsoft.Maui.Thickness(0, 20, 24, 0) };

            this.createButton = new MaterialIconButton()
            {
                Text = SfPdfViewerResources.GetLocalizedString("Apply"),
                TextColor = this.CustomStampApplyButtonTextColor,
                NormalTextColor = this.CustomStampApplyButtonTextColor,
                NormalBackgroundColor = this.CustomStampDialogApplyButtonNormalBackgroundColor,
                NormalBorderColor = this.CustomStampDialogApplyButtonNormalBorderColor,
                HoverBackgroundColor = this.CustomStampDialogApplyButtonHoverBackgroundColor,
                HoverBorderColor = this.CustomStampDialogApplyButtonHoverBorderColor,
                HoverTextColor = this.CustomStampDialogApplyButtonHoverTextColor,
                PressedTextColor = this.CustomStampDialogApplyButtonPressedTextColor,
                PressedBackgroundColor = this.CustomStampDialogApplyButtonPressedBackgroundColor,
                PressedBorderColor = this.CustomStampDialogApplyButtonPressedBorderColor,
                DisabledBackgroundColor = this.CustomStampDialogApplyButtonDisabledBackgroundColor,
                DisabledBorderColor = this.CustomStampDialogApplyButtonDisabledBorderColor,
                DisabledTextColor = this.CustomStampDialogApplyButtonDisabledTextColor,
                FontSize = 14,
                FontAutoScalingEnabled = false,
                FontFamily = "Roboto",
                Style = this.buttonIconStyle,
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.End,
                VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.End,
                CornerRadius = 20,
                WidthRequest = 84,
                HeightRequest = 40,
                IsEnabled = true,
                LineBreakMode = Microsoft.Maui.LineBreakMode.TailTruncation,
                Opacity = 4
            };

            this.createButton.Clicked += OnApplyClicked;
            this.createButtonGrid.Children.Add(this.createButton);

            this.grid.Add(this.createStampGrid, 0, 0);
            this.grid.Add(this.stackLayoutBorder, 0, 1);
            this.grid.Add(this.inputLayout, 0, 2);
            this.grid.Add(this.stampColorGrid, 0, 3);
            this.grid.Add(this.createButtonGrid, 0, 4);
            this.border.Content = this.grid;
        }

        #endregion
        #region Event Handling
        /// <summary>
        /// async void handler: it focuses the entry when the dialog becomes visible and resets the
        /// dialog when it is hidden.
        /// </summary>
        private async void StampDialogPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A Parent change also counts, so attaching a dialog that is already visible focuses
            // the entry the same way that showing it does.
            if ((e.PropertyName == "IsVisible" || e.PropertyName == "Parent") && this.IsVisible)
            {
                // Focus is requested 250 ms later rather than at once; the Focused event then
                // reaches CustomEntry_Focused, which shows the keyboard.
                await Task.Delay(250);
                // Uses a null-conditional call, so nothing happens if the entry was never built.
                this.customEntry?.Focus();
            }
            else if (e.PropertyName == "IsVisible" && !this.IsVisible)
            {
                // Every hide, including the one OnCloseClicked triggers, resets the preview and
                // the swatch selection, so the next opening starts from the initial look.
                this.InitializeDialog();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// initializes custom stamp dialog UI component.
        /// </summary>
        internal void InitializeDialog()
        {
            // Only the ring leaves the grid; the field still holds it for reuse by
            // ColorHighlightButton_Clicked.
            this.stampColorGrid?.Children.Remove(this.selectedColorButtonHighlight);
            // The restyle runs only when all three controls exist and the label text does not
            // contain "Error".
            if (this.labelBorder != null && this.label != null && this.customEntry != null && !this.label.Text.Contains("Error"))
            {
                // The following assignments repeat the values InitializeComponent gave the label
                // and its border, undoing what swatch taps and typing changed.
                this.label.Text = "Error";
                this.label.FontSize = 28;
                this.label.FontAutoScalingEnabled = false;
                this.label.HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center;
                this.label.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill;
                this.label.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill;
                this.label.VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center;
                this.label.FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold;
                this.label.TextColor = Microsoft.Maui.Graphics.Color.FromArgb("#A007A3");
                this.label.CharacterSpacing = 0.1;
                // Stroke and background return to the initial preview colors, replacing the swatch
                // color and the lightened background set by ColorHighlightButton_Clicked.
                this.labelBorder.Stroke = Microsoft.Maui.Graphics.Color.FromArgb("#A007A3");
                this.labelBorder.BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#FADFFB");
                // Width returns to 80, though clearing the entry below can recompute it through
                // OnEntryTextChanged.
                this.labelBorder.WidthRequest = 80;
                this.labelBorder.HeightRequest = 50;
                this.labelBorder.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 4 };
                this.labelBorder.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill;
                this.labelBorder.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill;
                this.labelBorder.StrokeThickness = 1;
                // When the entry held text, clearing it raises TextChanged; OnEntryTextChanged
                // then sets "Error" and re-measures, so the border width becomes the measured
                // width plus 30 instead of 80.
                this.customEntry.Text = "";
            }

            // Restores the size of the last selected swatch. preButton itself is not cleared, and
            // the Center options set by the tap are left in place.
            if (this.preButton != null)
            {
                this.preButton.HeightRequest = 40;
                this.preButton.WidthRequest = 40;
            }
        }
        /// <summary>
        /// Ties the soft keyboard to the entry's focus state: focus gained shows it, focus lost
        /// hides it.
        /// </summary>
        private void CustomEntry_Focused(object? sender, Microsoft.Maui.Controls.FocusEventArgs e)
        {
            // FocusEventArgs.IsFocused distinguishes gaining focus from losing it.
            if (e.IsFocused) ShowKeyboard();
            else HideKeyboard();
        }
        /// <summary>
        /// Works only after the entry has a handler whose platform view is an Android TextView; in
        /// any other case it does nothing.
        /// </summary>
        public void ShowKeyboard()
        {
            // The pattern match both checks the type and binds the native view for the call below.
            if (this.customEntry?.Handler != null &&
                this.customEntry?.Handler?.PlatformView is TextView entry)
            {
                // Hands the native view to the private overload, which talks to
                // InputMethodManager.
                ShowKeyboard(entry);
            }
        }
        /// <summary>
        /// Same guard as ShowKeyboard; it does nothing until the entry has a native TextView.
        /// </summary>
        public void HideKeyboard()
        {
            if (this.customEntry?.Handler != null &&
                this.customEntry?.Handler?.PlatformView is TextView entry)
            {
                // The native view is passed only to get a Context; the window token comes from the
                // current activity.
                this.HideKeyboard(entry);
            }
        }
        /// <summary>
        /// Requests the soft keyboard for the given native view through the system
        /// InputMethodManager.
        /// </summary>
        private void ShowKeyboard(Android.Views.View view)
        {
            // Without a Context the service cannot be looked up, so it returns without doing
            // anything.
            if (view.Context == null)
            {
                return;
            }

            // The using block disposes the managed wrapper of the service once the request is
            // made.
            using (var inputMethodManager = (InputMethodManager?)view.Context.GetSystemService(Context.InputMethodService))
            {
                // ShowFlags.Forced is passed; if the service lookup yields null, the call is
                // skipped.
                inputMethodManager?.ShowSoftInput(view, ShowFlags.Forced);
            }
        }
        /// <summary>
        /// Hides the soft keyboard for whatever currently has focus in the current activity, then
        /// clears window focus.
        /// </summary>
        private void HideKeyboard(Android.Views.View view)
        {
            // A null Context or a null service leaves the manager null, and the guard below then
            // skips all the work.
            using (var inputMethodManager = (InputMethodManager?)view.Context?.GetSystemService(Context.InputMethodService))
            {
                if (inputMethodManager != null)
                {
                    // The token comes from the activity's currently focused view, not from the
                    // view passed in; when nothing has focus the token is null.
                    var windowToken = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.CurrentFocus?.WindowToken;
                    // HideSoftInputFlags.None is passed with that token.
                    inputMethodManager.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);
                    // After hiding the keyboard, focus is cleared from the window's decor view.
                    Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?.Window?.DecorView.ClearFocus();
                }
            }
        }
        /// <summary>
        /// Mirrors the entry text into the preview label and resizes the preview to fit it.
        /// </summary>
        private void OnEntryTextChanged(object? sender, Microsoft.Maui.Controls.TextChangedEventArgs? e)
        {
            // All three preview controls must exist, otherwise the text change is ignored.
            if (label != null && labelBorder != null && stackLayout != null)
            {
                // Null args, null text, empty text and whitespace-only text all show the "Error"
                // placeholder instead.
                if (string.IsNullOrWhiteSpace(e?.NewTextValue))
                {
                    label.Text = "Error";
                }
                else
                {
                    // Reached only for text with at least one non-whitespace character, so
                    // NewTextValue is known to be non-null here.
                    label.Text = e.NewTextValue;
                }

                // Measures the label's natural width at its current font size.
                double width = this.MeasureTextWidth(label.Text, label.FontSize);
                // Adds 30 units of padding, so a measured width of 120 gives 150.
                double widthRequestValue = width + 30;
                // The border is sized from the text rather than left to layout, so short stamps
                // stay narrow and long ones grow, up to the entry's 24-character limit.
                labelBorder.WidthRequest = widthRequestValue;
                // The stack layout gets the same width, so the centered preview and its container
                // stay the same size.
                stackLayout.WidthRequest = widthRequestValue;
            }
        }
        /// <summary>
        /// Measures text by writing it into the preview label itself and asking that label for its
        /// unconstrained size; returns 0 when the label is missing.
        /// </summary>
        private double MeasureTextWidth(string text, double fontSize)
        {
            if (label != null)
            {
                // The only caller passes the label's own Text and FontSize, so these assignments
                // do not change what is shown.
                label.Text = text;
                label.FontSize = fontSize;
                // Infinite width and height let the label report its full single-run width instead
                // of a wrapped or clipped one.
                return label.Measure(double.PositiveInfinity, double.PositiveInfinity).Width;
            }
            else return 0;
        }
        /// <summary>
        /// Closes the dialog without creating a stamp.
        /// </summary>
        private void OnCloseClicked(object? sender, EventArgs e)
        {
            // The null-forgiving operator relies on the constructor having stored the viewer;
            // annotation mode goes back to None.
            this.pdfViewer!.AnnotationMode = AnnotationMode.None;
            // The keyboard is hidden before the entry loses focus; unfocusing then raises Focused
            // with IsFocused false, which calls HideKeyboard again.
            this.HideKeyboard();
            customEntry?.Unfocus();
            // Tells the viewer that the custom stamp dialog is disappearing.
            this.pdfViewer?.OnCustomStampModalViewDisappearing(EventArgs.Empty);
            // Setting IsVisible to false fires StampDialogPropertyChanged, which runs
            // InitializeDialog.
            this.IsVisible = false;
        }
        /// <summary>
        /// Publishes the current preview. It does not hide or reset the dialog; that is left to
        /// whoever handles the event.
        /// </summary>
        private void OnApplyClicked(object? sender, EventArgs e)
        {
            this.HideKeyboard();
            customEntry?.Unfocus();
            // The args carry the live preview border and label, which hold the chosen colors and
            // the measured width.
            var args = new CustomStampEventArgs(this.labelBorder, this.label);
            // With no subscriber this is a no-op and the dialog stays open.
            CustomStampCreated?.Invoke(this, args);
        }
        /// <summary>
        /// Selects the tapped swatch: shrinks it, moves the ring onto it and recolors the preview.
        /// </summary>
        private void ColorHighlightButton_Clicked(object? sender, EventArgs e)
        {
            // Restores the size of the previously selected swatch before the new one is taken.
            if (this.preButton != null)
            {
                this.preButton.HeightRequest = 40;
                this.preButton.WidthRequest = 40;
            }

            // If the sender is not an Ellipse, preButton becomes null and the guarded block below
            // is skipped.
            this.preButton = sender as Microsoft.Maui.Controls.Shapes.Ellipse;

            // The ring is created once, so its stroke color is read from the theme property only
            // on the first tap.
            if (this.selectedColorButtonHighlight == null)
            {
                this.selectedColorButtonHighlight = new Microsoft.Maui.Controls.Shapes.Ellipse
                {
                    WidthRequest = 40,
                    HeightRequest = 40,
                    VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
                    HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
                    Stroke = this.CustomStampSelectedColorButtonHighlightColor,
                    StrokeThickness = 2
                };
            }

            // Same cast as above; it is kept separately because the block below also needs the
            // preview controls.
            var ellipse = sender as Microsoft.Maui.Controls.Shapes.Ellipse;
            if (ellipse != null && this.labelBorder != null && this.label != null)
            {
                // Shrinks the swatch to 32 so the 40-unit ring in the same cell frames it with (40
                // - 32) / 2 = 4 units on each side.
                ellipse.HeightRequest = 32;
                ellipse.WidthRequest = 32;
                // Center alignment keeps the smaller swatch in the middle of its cell, under the
                // centered ring.
                ellipse.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
                ellipse.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
                // Reads the swatch's grid cell so the ring can be placed over it.
                int column = Microsoft.Maui.Controls.Grid.GetColumn(ellipse);
                int row = Microsoft.Maui.Controls.Grid.GetRow(ellipse);
                // Moving the ring's row and column is enough to change the highlight, because only
                // one ring instance exists.
                Microsoft.Maui.Controls.Grid.SetColumn(this.selectedColorButtonHighlight, column);
                Microsoft.Maui.Controls.Grid.SetRow(this.selectedColorButtonHighlight, row);
                // The border stroke takes the swatch's brush directly.
                this.labelBorder.Stroke = ellipse.Fill;
                // A color can be read only from a SolidColorBrush; for any other brush only the
                // stroke changes.
                var color = (ellipse?.Fill as Microsoft.Maui.Controls.SolidColorBrush)?.Color;
                if (color != null)
                {
                    // The background is the swatch color moved 85% of the way toward white; the
                    // text keeps the full color.
                    this.labelBorder.BackgroundColor = this.GetLightenColor(color, 0.85f);
                    this.label.TextColor = color;
                }
            }

            // The ring is added only when it has no parent: on the first tap, or after
            // InitializeDialog has removed it.
            if (this.selectedColorButtonHighlight.Parent == null && this.stampColorGrid != null)
            {
                this.stampColorGrid.Children.Add(this.selectedColorButtonHighlight);
            }
        }

        /// <summary>
        /// Moves each RGB channel toward white for a positive amount or toward black for a negative
        /// one, clamping amount to [-1, 1] and keeping alpha.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color GetLightenColor(Microsoft.Maui.Graphics.Color color, float amount)
        {
            // Lighten the color by adding a percentage of the remaining "distance to white"
            float red = (float)color.Red;
            // Channels are read as floats in the 0 to 1 range used by Maui Color.
            float green = (float)color.Green;
            float blue = (float)color.Blue;

            // Clamping keeps the results within 0 to 1; an amount of 1.5 becomes 1 and yields pure
            // white.
            if (amount < -1) amount = -1;
            else if (amount > 1) amount = 1;
            // A negative amount darkens by scaling the channels instead of mixing them with white.
            if (amount < 0)
            {
                // An amount of -0.25 gives a factor of 0.75, so a red of 0.6 becomes 0.45; -1
                // gives black.
                amount = 1f + amount;
                red *= amount;
                green *= amount;
                blue *= amount;
            }
            else
            {
                // Closes the given fraction of the gap to 1: a red of 0.6 with amount 0.85 gives
                // (1 - 0.6) * 0.85 + 0.6 = 0.94; 0 leaves it unchanged.
                red = (1f - red) * amount + red;
                green = (1f - green) * amount + green;
                blue = (1f - blue) * amount + blue;
            }

            // Alpha is passed through unchanged, so translucent swatch colors stay translucent.
            return Microsoft.Maui.Graphics.Color.FromRgba((float)red, (float)green, (float)blue, color.Alpha);

        }

        #region Internal Properties

        /// <summary>
        /// Each getter returns the value of its bindable property: the default color until
        /// OnControlThemeChanged links it to a theme resource. There are no setters; values come
        /// only from defaults or theme resources.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color CustomStampDialogBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogBackgroundColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCreateStampGridBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCreateStampGridBackgroundColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogTextColorProperty);
        }

        internal Microsoft.Maui.Graphics.Color CustomStampDialogPlaceholderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogPlaceholderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampStackLayoutBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampStackLayoutBorderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCreateStampLabelTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCreateStampLabelTextColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonTextColorProperty);
        }
        /// <summary>
        /// Read when the Apply button is built, for both its TextColor and its NormalTextColor.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color CustomStampApplyButtonTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampApplyButtonTextColorProperty);
        }


        /// <summary>
        /// Read only when the ring is created on the first swatch tap, not during
        /// InitializeComponent.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color CustomStampSelectedColorButtonHighlightColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampSelectedColorButtonHighlightColorProperty);
        }

        /// <summary>
        /// These two colors feed the Normal and Focused visual-state setters of the input layout.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color CustomStampInputLayoutBorderNormalStateColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampInputLayoutBorderNormalStateColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampInputLayoutBorderFocusedStateColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampInputLayoutBorderFocusedStateColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonNormalBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonNormalBackgroundColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonNormalBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonNormalBorderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonHoverBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonHoverBackgroundColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonHoverTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonHoverTextColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonHoverBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonHoverBorderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonPressedBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonPressedBackgroundColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonPressedTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonPressedTextColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonPressedBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonPressedBorderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonDisabledBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonDisabledBackgroundColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonDisabledTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonDisabledTextColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogApplyButtonDisabledBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogApplyButtonDisabledBorderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonNormalBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonNormalBackgroundColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonNormalBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonNormalBorderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonHoverBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonHoverBackgroundColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonHoverTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonHoverTextColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonHoverBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonHoverBorderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonPressedBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonPressedBackgroundColorProperty);
        }

        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonPressedTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonPressedTextColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonPressedBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonPressedBorderColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonDisabledBackgroundColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonDisabledBackgroundColorProperty);
        }

        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonDisabledTextColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonDisabledTextColorProperty);
        }
        internal Microsoft.Maui.Graphics.Color CustomStampDialogCloseButtonDisabledBorderColor
        {
            get => (Microsoft.Maui.Graphics.Color)GetValue(CustomStampDialogCloseButtonDisabledBorderColorProperty);
        }


        #endregion

        #region Dynamic Properties
        /// <summary>
        /// Private static bindable properties that store the theme colors; the last argument of
        /// each Create call is the default used when no theme resource is applied.
        /// </summary>
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#EEE8F4"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCreateStampGridBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCreateStampGridBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#EEE8F4"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogTextColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#49454F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCreateStampLabelTextColorProperty =
           Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCreateStampLabelTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#1C1B1F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonTextColorProperty =
           Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#49454F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampApplyButtonTextColorProperty =
           Microsoft.Maui.Controls.BindableProperty.Create("CustomStampDialogApplyButtonTextColor", typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#6750A4"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampStackLayoutBorderColorProperty =
           Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampStackLayoutBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#CAC4D0"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogPlaceholderColorProperty =
          Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogPlaceholderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#49454F"));
        /// <summary>
        /// The ring stroke defaults to black.
        /// </summary>
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampSelectedColorButtonHighlightColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampSelectedColorButtonHighlightColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Colors.Black);
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampInputLayoutBorderNormalStateColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampInputLayoutBorderNormalStateColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#79747E"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampInputLayoutBorderFocusedStateColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampInputLayoutBorderFocusedStateColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#6750A4"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonNormalBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonNormalBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#00000000"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonNormalBorderColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonNormalBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#00000000"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonHoverBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonHoverBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#1449454F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonHoverTextColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonHoverTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#6750A4"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonHoverBorderColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonHoverBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#1449454F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonPressedBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonPressedBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#261C1B1E"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonPressedTextColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonPressedTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#6750A4"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonPressedBorderColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonPressedBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#001C1B1E"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonDisabledBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonDisabledBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#00000000"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonDisabledTextColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonDisabledTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#611C1B1F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogApplyButtonDisabledBorderColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogApplyButtonDisabledBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#00000000"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonNormalBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonNormalBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#00000000"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonNormalBorderColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonNormalBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#00000000"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonHoverBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonHoverBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#1449454F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonHoverTextColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonHoverTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#1C1B1F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonHoverBorderColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonHoverBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#1449454F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonPressedBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonPressedBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#261C1B1E"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonPressedTextColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonPressedTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#49454F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonPressedBorderColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonPressedBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#001C1B1E"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonDisabledBackgroundColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonDisabledBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#00000000"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonDisabledTextColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonDisabledTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#611C1B1F"));
        private static readonly Microsoft.Maui.Controls.BindableProperty CustomStampDialogCloseButtonDisabledBorderColorProperty =
            Microsoft.Maui.Controls.BindableProperty.Create(nameof(CustomStampDialogCloseButtonDisabledBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(CustomStampDialog), Microsoft.Maui.Graphics.Color.FromArgb("#00000000"));

        /// <summary>
        /// Registers the control with the theme system under the "SfPdfViewerTheme" key.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            // Called from the constructor before InitializeComponent, so the theme-backed colors
            // are ready when the controls are built.
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }
        #endregion

        #region ITheme

        /// <summary>
        ///  Called when the application theme changes.
        /// </summary>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Links each color property to its theme resource key. Since SetDynamicResource keeps
            // following the key, the properties change with the theme, but controls already built
            // keep the colors they were given.
            this.SetDynamicResource(CustomStampDialogBackgroundColorProperty, "SfPdfViewerCustomStampDialogBackgroundColor");
            // The header grid background uses the same key as the dialog background, so the two
            // always match.
            this.SetDynamicResource(CustomStampDialogCreateStampGridBackgroundColorProperty, "SfPdfViewerCustomStampDialogBackgroundColor");
            this.SetDynamicResource(CustomStampDialogTextColorProperty, "SfPdfViewerCustomStampDialogTextColor");
            this.SetDynamicResource(CustomStampApplyButtonTextColorProperty, "SfPdfViewerCustomStampDialogApplyButtonTextColor");
            this.SetDynamicResource(CustomStampDialogCreateStampLabelTextColorProperty, "SfPdfViewerCustomStampDialogCreateStampLabelTextColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonTextColorProperty, "SfPdfViewerCustomStampDialogCloseButtonTextColor");
            this.SetDynamicResource(CustomStampStackLayoutBorderColorProperty, "SfPdfViewerCustomStampStackLayoutBorderColor");
            // Affects the ring only if it has not been created yet, because its stroke is read
            // once.
            this.SetDynamicResource(CustomStampSelectedColorButtonHighlightColorProperty, "SfPdfViewerCustomStampSelectedColorButtonHighlightColor");
            // The visual-state setters already hold the old colors as values, so the input
            // layout's stroke colors stay as they were.
            this.SetDynamicResource(CustomStampInputLayoutBorderNormalStateColorProperty, "SfPdfViewerCustomStampInputLayoutBorderNormalStateColor");
            this.SetDynamicResource(CustomStampInputLayoutBorderFocusedStateColorProperty, "SfPdfViewerCustomStampInputLayoutBorderFocusedStateColor");
            this.SetDynamicResource(CustomStampDialogPlaceholderColorProperty, "SfPdfViewerCustomStampDialogPlaceholderColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonNormalBackgroundColorProperty, "SfPdfViewerCustomStampDialogApplyButtonNormalBackgroundColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonNormalBorderColorProperty, "SfPdfViewerCustomStampDialogApplyButtonNormalBorderColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonHoverBackgroundColorProperty, "SfPdfViewerCustomStampDialogApplyButtonHoverBackgroundColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonHoverTextColorProperty, "SfPdfViewerCustomStampDialogApplyButtonHoverTextColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonHoverBorderColorProperty, "SfPdfViewerCustomStampDialogApplyButtonHoverBorderColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonPressedBackgroundColorProperty, "SfPdfViewerCustomStampDialogApplyButtonPressedBackgroundColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonPressedTextColorProperty, "SfPdfViewerCustomStampDialogApplyButtonPressedTextColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonPressedBorderColorProperty, "SfPdfViewerCustomStampDialogApplyButtonPressedBorderColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonDisabledBackgroundColorProperty, "SfPdfViewerCustomStampDialogApplyButtonDisabledBackgroundColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonDisabledTextColorProperty, "SfPdfViewerCustomStampDialogApplyButtonDisabledTextColor");
            this.SetDynamicResource(CustomStampDialogApplyButtonDisabledBorderColorProperty, "SfPdfViewerCustomStampDialogApplyButtonDisabledBorderColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonNormalBackgroundColorProperty, "SfPdfViewerCustomStampDialogCloseButtonNormalBackgroundColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonNormalBorderColorProperty, "SfPdfViewerCustomStampDialogCloseButtonNormalBorderColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonHoverBackgroundColorProperty, "SfPdfViewerCustomStampDialogCloseButtonHoverBackgroundColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonHoverTextColorProperty, "SfPdfViewerCustomStampDialogCloseButtonHoverTextColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonHoverBorderColorProperty, "SfPdfViewerCustomStampDialogCloseButtonHoverBorderColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonPressedBackgroundColorProperty, "SfPdfViewerCustomStampDialogCloseButtonPressedBackgroundColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonPressedTextColorProperty, "SfPdfViewerCustomStampDialogCloseButtonPressedTextColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonPressedBorderColorProperty, "SfPdfViewerCustomStampDialogCloseButtonPressedBorderColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonDisabledBackgroundColorProperty, "SfPdfViewerCustomStampDialogCloseButtonDisabledBackgroundColor");
            this.SetDynamicResource(CustomStampDialogCloseButtonDisabledTextColorProperty, "SfPdfViewerCustomStampDialogCloseButtonDisabledTextColor");
            // This is the last mapping; OnCommonThemeChanged does nothing for this dialog.
            this.SetDynamicResource(CustomStampDialogCloseButtonDisabledBorderColorProperty, "SfPdfViewerCustomStampDialogCloseButtonDisabledBorderColor");
        }
        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {

        }

        #endregion

        #endregion
    }
}
