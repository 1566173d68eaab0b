/*
 * Builds the Android custom stamp editor: a preview stamp made of a bordered label, a text entry,
 * and a two-row grid of fourteen color swatches. Typing in the entry copies the text into the
 * preview label, then sizes the preview border and its holding layout to the measured text width
 * plus 30. Tapping a swatch shrinks it, moves one shared highlight ring onto its grid cell, and
 * recolors the preview's stroke, text and lightened background. BuildStampLayout must run first
 * because it creates the fields that InitializeDialog, the tap handler and the text handler
 * restyle. Focus on the entry shows the Android soft keyboard through InputMethodManager.
 */
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.PdfViewer
{
    internal class CustomStampDialogLayout
    {
        /// <summary>
        /// Swatch grid created by BuildColorGrid; the highlight ring is added to and removed from
        /// its children.
        /// </summary>
        private Grid? stampColor;
        /// <summary>
        /// StackLayout that holds the preview border; its WidthRequest is kept equal to the
        /// border's in CustomEntry_TextChanged.
        /// </summary>
        private StackLayout? layout;
        /// <summary>
        /// Swatch tapped most recently; it is shrunk while selected and set back to 40x40 on the
        /// next tap or on InitializeDialog.
        /// </summary>
        private Ellipse? PreButton;

        /// <summary>
        /// A single ring ellipse, created on the first tap and then reused; it follows the selected
        /// swatch by taking that swatch's grid row and column.
        /// </summary>
        internal Ellipse? selectedColorButtonHighlight;
        internal Label? CustomStampLabel { get; set; }
        internal Border? CustomStampBorder { get; set; }
        internal CustomizedEntry? CustomEntry { get; set; }

        /// <summary>
        /// Owner dialog that supplies the highlight ring's stroke color and the entry's text color.
        /// </summary>
        internal CustomStampDialogMobile? CustomStampMobile;

        public CustomStampDialogLayout(CustomStampDialogMobile e)
        {
            this.CustomStampMobile = e;
        }

        /// <summary>
        /// Restores the preview, entry and swatches to their starting look; removing the ring
        /// leaves its Parent null, so the next tap adds it back to the grid.
        /// </summary>
        internal void InitializeDialog()
        {
            this.stampColor?.Children.Remove(this.selectedColorButtonHighlight);
            if (this.CustomStampBorder != null && this.CustomStampLabel != null && this.CustomEntry != null)
            {
                this.CustomStampLabel.Text = "Error";
                this.CustomStampBorder.Stroke = Color.FromArgb("#A007A3");
                this.CustomStampBorder.BackgroundColor = Color.FromArgb("#FADFFB");
                this.CustomStampLabel.TextColor = Color.FromArgb("#A007A3");
                this.CustomStampBorder.WidthRequest = 80;
                // If the entry held text, clearing it raises TextChanged, which sets the label
                // back to "Error" and re-measures the preview width.
                this.CustomEntry.Text = "";
            }
            if (this.PreButton != null)
            {
                this.PreButton.HeightRequest = 40;
                this.PreButton.WidthRequest = 40;
            }
        }

        /// <summary>
        /// Returns a grid of three auto-height rows: the preview stamp in row 0, the text input in
        /// row 1 and the swatch grid in row 2.
        /// </summary>
        internal Grid BuildStampLayout()
        {
            var stampLayout = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition{ Height = GridLength.Auto },
                    new RowDefinition{ Height = GridLength.Auto },
                    new RowDefinition{ Height = GridLength.Auto }
                },
                Padding = new Thickness(0, 16, 0, 0),
                BackgroundColor = Color.FromArgb("#FFFFFF")
            };

            this.layout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // One RoundRectangle serves as the stroke shape of both the preview border and the
            // tablet or desktop outline.
            var value = new RoundRectangle
            {
                CornerRadius = 4
            };
            // The starting stroke and text color equal the fourth swatch's fill (#A007A3), so the
            // preview opens looking as if that color were picked.
            var border = new Border
            {
                Stroke = Color.FromArgb("#A007A3"),
                BackgroundColor = Color.FromArgb("#FADFFB"),
                HeightRequest = 50,
                WidthRequest = 80,
                Margin = new Thickness(0, 40, 0, 40),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                StrokeThickness = 1,
                StrokeShape = value
            };
            // Stored so InitializeDialog, the swatch tap handler and the text handler can restyle
            // the preview later.
            this.CustomStampBorder = border;

            // "Error" is the starting text and is also shown whenever the entry is blank; auto
            // scaling is off, so the size stays at 28 whatever the system font scale is.
            this.CustomStampLabel = new Label
            {
                Text = "Error",
                CharacterSpacing = 0.1,
                FontSize = 28,
                FontAutoScalingEnabled = false,
                FontFamily = "Roboto",
                TextColor = Color.FromArgb("#A007A3"),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            };
            this.CustomStampBorder.Content = this.CustomStampLabel;
            this.layout.Children.Add(this.CustomStampBorder);

            // On tablet and desktop the preview sits inside an extra outlined border; on other
            // idioms the stack goes straight into row 0.
            if (DeviceInfo.Current.Idiom == DeviceIdiom.Tablet || DeviceInfo.Current.Idiom == DeviceIdiom.Desktop)
            {
                var borderLayout = new Border()
                {
                    Stroke = Color.FromArgb("#CAC4D0"),
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    StrokeThickness = 1,
                    StrokeShape = value,
                };
                borderLayout.Content = this.layout;
                Grid.SetRow(borderLayout, 0);
                stampLayout.Children.Add(borderLayout);
            }
            else
            {
                Grid.SetRow(this.layout, 0);
                stampLayout.Children.Add(this.layout);
            }

            var inputLayout = this.BuildTextInputLayout();
            Grid.SetRow(inputLayout, 1);
            stampLayout.Children.Add(inputLayout);

            var colorGrid = this.BuildColorGrid();
            Grid.SetRow(colorGrid, 2);
            stampLayout.Children.Add(colorGrid);

            return stampLayout;
        }

        /// <summary>
        /// Tap handler shared by every swatch: it restores the previous swatch, shrinks the tapped
        /// one, moves the ring over it and recolors the preview.
        /// </summary>
        private void ColorHighlightButton_Clicked(object? sender, EventArgs e)
        {
            if (this.PreButton != null)
            {
                this.PreButton.HeightRequest = 40;
                this.PreButton.WidthRequest = 40;
            }
            // If the sender is not an Ellipse, PreButton becomes null and the restyling block
            // below is skipped.
            this.PreButton = sender as Ellipse;
            if (this.selectedColorButtonHighlight == null)
            {
                // The ring is 40x40 with a stroke of 2, so it wraps a swatch that has been shrunk
                // to 32x32 in the same cell.
                this.selectedColorButtonHighlight = new Ellipse()
                {
                    WidthRequest = 40,
                    HeightRequest = 40,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Stroke = this.CustomStampMobile.CustomStampDialogLayoutSelectedColorButtonHighlightColor,
                    StrokeThickness = 2
                };
            }

            if (sender is Ellipse colorEllipse)
            {
                colorEllipse.HeightRequest = 32;
                colorEllipse.WidthRequest = 32;
                // Takes focus away from the text entry when a color is picked.
                this.CustomEntry?.Unfocus();
                colorEllipse.HorizontalOptions = LayoutOptions.Center;
                colorEllipse.VerticalOptions = LayoutOptions.Center;
                // The ring copies the swatch's row and column so both sit in the same centered
                // cell.
                int column = Grid.GetColumn(colorEllipse);
                int row = Grid.GetRow(colorEllipse);
                Grid.SetColumn(this.selectedColorButtonHighlight, column);
                Grid.SetRow(this.selectedColorButtonHighlight, row);

                if (this.CustomStampBorder != null && this.CustomStampLabel != null)
                {
                    // The stroke takes the swatch's Brush directly, while the background and text
                    // need a plain Color, which is read from the SolidColorBrush the swatch Fill
                    // was built from.
                    this.CustomStampBorder.Stroke = colorEllipse.Fill;
                    var fillColor = (colorEllipse?.Fill as SolidColorBrush)?.Color;
                    if (fillColor != null)
                    {
                        // Worked example for #C10000: red 193/255 ≈ 0.757 becomes (1 − 0.757) ×
                        // 0.85 + 0.757 ≈ 0.963, and green and blue 0 become 0.85, giving about
                        // #F6D9D9.
                        this.CustomStampBorder.BackgroundColor = this.GetLightenColor(fillColor, 0.85f);
                        this.CustomStampLabel.TextColor = fillColor;
                    }
                }
            }

            // Adds the ring only when it has no parent, that is on the first tap or after
            // InitializeDialog removed it, so it is never added twice.
            if (selectedColorButtonHighlight?.Parent == null)
            {
                this.stampColor?.Children.Add(this.selectedColorButtonHighlight);
            }
        }
        // To lighten a color by a given percentage
        internal Color GetLightenColor(Color color, float percentage)
        {
            float r = color.Red;
            float g = color.Green;
            float b = color.Blue;

            // The percentage is clamped to the range −1 to 1 first, so any value outside it acts
            // like full black or full white.
            if (percentage < -1)
                percentage = -1;
            else if (percentage > 1)
                percentage = 1;

            // A negative percentage darkens by scaling each channel by 1 + percentage, so 0.5 with
            // −0.25 becomes 0.375; a positive one moves each channel toward 1, so 0.5 with 0.85
            // becomes 0.925. Alpha is kept as it was.
            if (percentage < 0)
            {
                percentage = 1 + percentage;
                r *= percentage;
                g *= percentage;
                b *= percentage;
            }
            else
            {
                r = (1 - r) * percentage + r;
                g = (1 - g) * percentage + g;
                b = (1 - b) * percentage + b;
            }

            return Color.FromRgba(r, g, b, color.Alpha);
        }

        /// <summary>
        /// Wraps the stamp-text entry in an SfTextInputLayout with no hint and no reserved space
        /// for assistive labels; only the tablet idiom gets the 16-unit top margin.
        /// </summary>
        private SfTextInputLayout BuildTextInputLayout()
        {
            var inputLayout = new SfTextInputLayout()
            {
                Margin = DeviceInfo.Current.Idiom == DeviceIdiom.Tablet ? new Thickness(0, 16, 0, 0) : new Thickness(0),
                HeightRequest = 38,
                WidthRequest = 328,
                ShowHint = false,
                ContainerBackground = Colors.Transparent,
                InputViewPadding = 0,
                ReserveSpaceForAssistiveLabels = false,
            };

            // The CommonStates group sets the Border stroke to gray in the Normal state and to
            // purple in the Focused state.
            var visualStates = new VisualStateGroup { Name = "CommonStates" };
            var normalState = new VisualState { Name = "Normal" };
            normalState.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = Color.FromArgb("#79747E") });
            var focusedState = new VisualState { Name = "Focused" };
            focusedState.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = Color.FromArgb("#6750A4") });

            visualStates.States.Add(normalState);
            visualStates.States.Add(focusedState);
            VisualStateManager.SetVisualStateGroups(inputLayout, [visualStates]);

            // MaxLength caps the stamp text at 24 characters, and the placeholder text comes from
            // the localized resources.
            this.CustomEntry = new CustomizedEntry()
            {
                BackgroundColor = Colors.Transparent,
                Placeholder = SfPdfViewerResources.GetLocalizedString("Enter"),
                VerticalTextAlignment = TextAlignment.Center,
                ClearButtonVisibility = ClearButtonVisibility.Never,
                MaxLength = 24,
                FontSize = 16,
                TextColor = this.CustomStampMobile?.CustomStampDialogLayoutCustomEntryTextColor
            };

            this.CustomEntry.TextChanged += CustomEntry_TextChanged;
            this.CustomEntry.Focused += CustomEntry_Focused;
            inputLayout.Content = this.CustomEntry;
            return inputLayout;
        }

        /// <summary>
        /// Shows the soft keyboard when the event reports focus and hides it otherwise.
        /// </summary>
        private void CustomEntry_Focused(object? sender, FocusEventArgs e)
        {
            if (e.IsFocused)
                this.ShowKeyboard();
            else
                this.HideKeyboard();
        }

        /// <summary>
        /// Acts only after the entry's handler exists and its platform view is an Android TextView;
        /// before that the call does nothing.
        /// </summary>
        public void ShowKeyboard()
        {
            if (this.CustomEntry?.Handler != null && this.CustomEntry.Handler.PlatformView is TextView parentView)
            {
                this.ShowKeyboard(parentView);
            }
        }

        public void HideKeyboard()
        {
            if (this.CustomEntry?.Handler != null && this.CustomEntry.Handler.PlatformView is TextView parentView)
            {
                this.HideKeyboard(parentView);
            }
        }

        /// <summary>
        /// Gives up when the view has no Context, because the input method service is looked up
        /// through it.
        /// </summary>
        private void ShowKeyboard(Android.Views.View view)
        {
            if (view.Context == null)
                return;

            // The using statement disposes the managed wrapper of the service once the call
            // returns.
            using var imm = (InputMethodManager?)view.Context.GetSystemService(Android.Content.Context.InputMethodService);
            imm?.ShowSoftInput(view, ShowFlags.Forced);
        }

        /// <summary>
        /// Hides the keyboard with the window token of the current activity's focused view rather
        /// than the entry's, then clears focus from the activity's decor view.
        /// </summary>
        private void HideKeyboard(Android.Views.View view)
        {
            using var imm = (InputMethodManager?)view.Context?.GetSystemService(Android.Content.Context.InputMethodService);
            if (imm != null)
            {
                IBinder? windowToken = Platform.CurrentActivity?.CurrentFocus?.WindowToken;
                imm.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);
                Platform.CurrentActivity?.Window?.DecorView.ClearFocus();
            }
        }

        /// <summary>
        /// Blank or whitespace-only input shows "Error"; in every case the preview width becomes
        /// the measured label width plus 30, so a measured 120 gives 150 for both the border and
        /// its stack.
        /// </summary>
        private void CustomEntry_TextChanged(object? sender, TextChangedEventArgs e)
        {
            if (this.CustomStampLabel != null && this.layout != null && this.CustomStampBorder != null)
            {
                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    this.CustomStampLabel.Text = "Error";
                }
                else
                {
                    this.CustomStampLabel.Text = e.NewTextValue;
                }
                var textWidth = this.MeasureTextWidth(this.CustomStampLabel.Text, this.CustomStampLabel.FontSize);
                var totalWidth = textWidth + 30;
                this.CustomStampBorder.WidthRequest = totalWidth;
                this.layout.WidthRequest = totalWidth;
            }
        }

        /// <summary>
        /// Assigns the text to the preview label and measures it with unbounded width and height,
        /// so the result is the single-line width; it returns 0 when the label has not been built.
        /// </summary>
        private double MeasureTextWidth(string text, double fontSize)
        {
            Size size = new();

            if (this.CustomStampLabel != null)
            {
                this.CustomStampLabel.Text = text;
                size = this.CustomStampLabel.Measure(double.PositiveInfinity, double.PositiveInfinity);
            }
            return size.Width;
        }

        /// <summary>
        /// Builds a centered grid of 2 auto rows and 7 equal star columns, with 29-unit side
        /// margins and a 20-unit top margin.
        /// </summary>
        private Grid BuildColorGrid()
        {
            this.stampColor = new Grid
            {
                Margin = new Thickness(29, 20, 29, 0),
                HorizontalOptions = LayoutOptions.Center,
                RowDefinitions =
                {
                    new RowDefinition{ Height= GridLength.Auto },
                    new RowDefinition{ Height= GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(),
                    new ColumnDefinition(),
                    new ColumnDefinition(),
                    new ColumnDefinition(),
                    new ColumnDefinition(),
                    new ColumnDefinition(),
                    new ColumnDefinition()
                }
            };
            //Add 14 Ellipses
            for (int i = 0; i < 2; i++)
            {
                // i * 7 + j numbers the swatches row by row: row 0 gives 0–6 and row 1 gives 7–13,
                // so row 1, column 2 is swatch 9; the default case is never reached.
                for (int j = 0; j < 7; j++)
                {
                    var colorHighlightButton = new Ellipse()
                    {
                        Margin = new Thickness(2),
                        StrokeThickness = 0,
                        Stroke = Colors.Transparent,
                        HeightRequest = 40,
                        WidthRequest = 40,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center
                    };
                    // Each swatch gets its own tap recognizer wired to the shared handler, which
                    // receives the swatch as sender.
                    var tapGesture = new TapGestureRecognizer();
                    tapGesture.Tapped += ColorHighlightButton_Clicked;
                    colorHighlightButton.GestureRecognizers.Add(tapGesture);

                    Grid.SetRow(colorHighlightButton, i);
                    Grid.SetColumn(colorHighlightButton, j);
                    switch (i * 7 + j)
                    {
                        case 0:
                            colorHighlightButton.Fill = Color.FromArgb("#C10000");
                            break;
                        case 1:
                            colorHighlightButton.Fill = Color.FromArgb("#089405");
                            break;
                        case 2:
                            colorHighlightButton.Fill = Color.FromArgb("#A29C06");
                            break;
                        case 3:
                            colorHighlightButton.Fill = Color.FromArgb("#A007A3");
                            break;
                        case 4:
                            colorHighlightButton.Fill = Color.FromArgb("#07549A");
                            break;
                        case 5:
                            colorHighlightButton.Fill = Color.FromArgb("#2E01B0");
                            break;
                        case 6:
                            colorHighlightButton.Fill = Color.FromArgb("#986504");
                            break;
                        case 7:
                            colorHighlightButton.Fill = Color.FromArgb("#15686A");
                            break;
                        case 8:
                            colorHighlightButton.Fill = Color.FromArgb("#3D3D3D");
                            break;
                        case 9:
                            colorHighlightButton.Fill = Color.FromArgb("#6C0B6E");
                            break;
                        case 10:
                            colorHighlightButton.Fill = Color.FromArgb("#800404");
                            break;
                        case 11:
                            colorHighlightButton.Fill = Color.FromArgb("#546B08");
                            break;
                        case 12:
                            colorHighlightButton.Fill = Color.FromArgb("#613E09");
                            break;
                        case 13:
                            colorHighlightButton.Fill = Color.FromArgb("#33076C");
                            break;
                        default:
                            colorHighlightButton.Fill = Colors.Gray;
                            break;
                    }
                    // The swatches are children of the field-held grid so the tap handler can
                    // later add the highlight ring beside them.
                    this.stampColor.Children.Add(colorHighlightButton);
                }
            }

            return this.stampColor;
        }
    }
}
