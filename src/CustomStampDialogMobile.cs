/*
 * Shows a mobile panel for building a custom stamp. A top bar with a back button and an apply
 * button sits above the stamp editing layout that CustomStampDialogLayout builds, and both are
 * wrapped in a scroll view. Colors come from bindable theme properties, which are bound to theme
 * resource keys when the control theme changes; the top bar reads them once, as it is built. Apply
 * raises CustomStampCreated with the layout's stamp Border and Label. Back notifies the viewer,
 * hides this panel and shows the viewer's stamp view panel. Becoming visible focuses the entry,
 * and becoming hidden resets the layout.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Acts as the theme element and as the owner handed to its CustomStampDialogLayout, which is
    /// created with this dialog as its argument.
    /// </summary>
    internal class CustomStampDialogMobile : ContentView, Themes.IThemeElement
    {
        #region ThemeElements
        
        /// <summary>
        /// Identifies the <see cref="CustomStampDialogBackgroundColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampDialogBackgroundColorProperty =
            BindableProperty.Create(nameof(CustomStampDialogBackgroundColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#FFFFFF"));

        /// <summary>
        /// Identifies the <see cref="CustomStampApplyButtonTextColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampApplyButtonTextColorProperty =
            BindableProperty.Create(nameof(CustomStampApplyButtonTextColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="CustomStampBackButtonTextColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampBackButtonTextColorProperty =
            BindableProperty.Create(nameof(CustomStampBackButtonTextColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="CustomStampDialogLayoutCustomEntryTextColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampDialogLayoutCustomEntryTextColorProperty =
            BindableProperty.Create(nameof(CustomStampDialogLayoutCustomEntryTextColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="CustomStampDialogLayoutSelectedColorButtonHighlightColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampDialogLayoutSelectedColorButtonHighlightColorProperty =
            BindableProperty.Create(nameof(CustomStampDialogLayoutSelectedColorButtonHighlightColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="CustomStampApplyButtonNormalBackgroundColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampApplyButtonNormalBackgroundColorProperty =
            BindableProperty.Create(nameof(CustomStampApplyButtonNormalBackgroundColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#00000000"));

        /// <summary>
        /// Identifies the <see cref="CustomStampApplyButtonPressedBackgroundColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampApplyButtonPressedBackgroundColorProperty =
            BindableProperty.Create(nameof(CustomStampApplyButtonPressedBackgroundColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#1FCAC4D0"));
        
        /// <summary>
        /// Identifies the <see cref="CustomStampApplyPressedTextColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampApplyPressedTextColorProperty =
            BindableProperty.Create(nameof(CustomStampApplyPressedTextColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#49454F"));

        /// <summary>
        /// Identifies the <see cref="CustomStampBackButtonNormalBackgroundColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampBackButtonNormalBackgroundColorProperty =
            BindableProperty.Create(nameof(CustomStampBackButtonNormalBackgroundColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#00000000"));

        /// <summary>
        /// Identifies the <see cref="CustomStampBackButtonPressedBackgroundColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampBackButtonPressedBackgroundColorProperty =
            BindableProperty.Create(nameof(CustomStampBackButtonPressedBackgroundColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#1FCAC4D0"));

        /// <summary>
        /// Identifies the <see cref="CustomStampBackButtonPressedTextColor"/>
        /// </summary>
        private static readonly BindableProperty CustomStampBackButtonPressedTextColorProperty =
            BindableProperty.Create(nameof(CustomStampBackButtonPressedTextColor), typeof(Color), typeof(CustomStampDialogMobile), Color.FromArgb("#49454F"));
        
        #endregion

        #region Constructors

        /// <summary>
        /// Plain flag: no code in this class reads or writes it.
        /// </summary>
        internal bool IsAddedInView { get; set; }

        /// <summary>
        /// Nullable although the constructor always assigns it, so every use below goes through a
        /// null check. It supplies the annotation mode reset, the disappearing notification and the
        /// stamp view panel that the back button shows.
        /// </summary>
        private SfPdfViewer? pdfViewer;

        /// <summary>
        /// Raised only by the apply button, after annotation mode is reset and the keyboard is
        /// dismissed. Subscribers receive this dialog as the sender.
        /// </summary>
        internal event EventHandler<CustomStampEventArgs>? CustomStampCreated;

        /// <summary>
        /// Holds the editable stamp content: the entry, the preview Border and Label, and the
        /// keyboard and reset helpers this dialog calls.
        /// </summary>
        internal CustomStampDialogLayout customStampDialogLayout { get; set; }

        internal CustomStampDialogMobile(SfPdfViewer e)
        {
            // Runs first, so theme resources are initialized before BuildTopBar reads the color
            // properties into the buttons.
            ApplyDynamicStyles();
            // Must exist before BuildGrid, which asks it for the stamp layout.
            this.customStampDialogLayout = new(this);
            // The whole view has a fixed white background. Only the top bar uses the themed dialog
            // background color.
            this.Background = Colors.White;
            this.pdfViewer = e;
            this.BuildGrid();
            // Subscribed after the content is built. The handler fires on every property change,
            // so it filters for IsVisible itself.
            this.PropertyChanged += StampDialogPropertyChanged;
        }

        /// <summary>
        /// Handles the <see cref="CustomStampDialogMobile"/> `IsVisible` property changed event.The event is triggered when the visibility of the stamp dialog changes.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> containing event data.</param>
        private async void StampDialogPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.IsVisible) && this.IsVisible)
            {
                // The handler is async void, so the code that set IsVisible returns before this
                // 250 ms wait ends and the entry takes focus.
                await Task.Delay(250);
                this.customStampDialogLayout.CustomEntry?.Focus();
            }
            else if (e.PropertyName == nameof(this.IsVisible) && !this.IsVisible)
            {
                // Every hide, including the one done by the back button, resets the layout. Each
                // later show therefore starts from the state that InitializeDialog sets up.
                customStampDialogLayout.InitializeDialog();
            }
        }

        private void BuildGrid()
        {
            Grid stampDialogGrid = new Grid();
            
            // Both rows size to their content: row 0 holds the top bar and row 1 the stamp layout.
            // The grid is as tall as the two together, and the scroll view takes any overflow.
            stampDialogGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            stampDialogGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var customStampTopBar = this.BuildTopBar();
            Grid.SetRow(customStampTopBar, 0);

            var customStampLayout = this.customStampDialogLayout.BuildStampLayout();
            Grid.SetRow(customStampLayout, 1);

            stampDialogGrid.Children.Add(customStampTopBar);
            stampDialogGrid.Children.Add(customStampLayout);
            
            // Scrolls both ways with the bars hidden, and centers the content horizontally.
            var stampDialogScrollView = new ScrollView()
            {
                Orientation = ScrollOrientation.Both,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never ,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never ,
                Content= stampDialogGrid
            };
            // Replaces any earlier content, so BuildGrid is meant to run once per instance.
            this.Content = stampDialogScrollView;
        }

        /// <summary>
        /// The theme colors are read here only once. The buttons keep the values that are current
        /// at construction.
        /// </summary>
        private Grid BuildTopBar()
        {
            // A single fixed 64-unit row holds both buttons, and each one is centered vertically
            // in it.
            Grid topGrid = new Grid()
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = new GridLength(64, GridUnitType.Absolute) }
                },
                BackgroundColor = this.CustomStampDialogBackgroundColor
            };

            // Five star columns weighted 0.5, 1, 7, 1 and 0.5 add up to 10. On a 400-wide bar they
            // come to 20, 40, 280, 40 and 20, so back (column 1) and apply (column 3) each get a
            // tenth of the width, with the wide empty column 2 between them.
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            topGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

            // The back icon is a glyph in a bold 20-point font. Auto scaling is off, so the glyph
            // keeps that size whatever the system font setting is. Its normal and pressed colors
            // come from the back button theme properties.
            var stampDialogBackButton = new MaterialIconButton
            {
                FontSize = 20,
                FontAutoScalingEnabled = false,
                FontAttributes = FontAttributes.Bold,
                NormalTextColor = this.CustomStampBackButtonTextColor,
                NormalBackgroundColor = CustomStampBackButtonNormalBackgroundColor,
                PressedBackgroundColor = CustomStampBackButtonPressedBackgroundColor,
                PressedTextColor = CustomStampBackButtonPressedTextColor,
                BorderColor = Colors.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Colors.Transparent,
                Text = "\ue72d"
            };

            stampDialogBackButton.Clicked += this.BackButton_Clicked;
            Grid.SetColumn(stampDialogBackButton, 1);

            // Styled like the back button, but it uses the apply theme colors.
            var applyButton = new MaterialIconButton
            {
                FontSize = 20,
                FontAutoScalingEnabled = false,
                FontAttributes = FontAttributes.Bold,
                NormalTextColor = this.CustomStampApplyButtonTextColor,
                NormalBackgroundColor = CustomStampApplyButtonNormalBackgroundColor,
                PressedBackgroundColor = CustomStampApplyButtonPressedBackgroundColor,
                PressedTextColor = CustomStampApplyPressedTextColor,
                BorderColor = Colors.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Colors.Transparent,
                Text = "\ue70c"
            };

            applyButton.Clicked += this.ApplyButton_Clicked;
            Grid.SetColumn(applyButton, 3);

            topGrid.Children.Add(stampDialogBackButton);
            topGrid.Children.Add(applyButton);

            return topGrid;
        }

        private void ApplyButton_Clicked(object? sender, EventArgs e)
        {
            // Leaves annotation mode before the stamp is reported.
            if (this.pdfViewer != null)
                this.pdfViewer.AnnotationMode = AnnotationMode.None;
            // The keyboard is dismissed and the entry unfocused before the event, so the keyboard
            // is down by the time subscribers run.
            this.customStampDialogLayout.HideKeyboard();
            this.customStampDialogLayout.CustomEntry?.Unfocus();


            // The args hold the Border and Label references that the layout exposes at this
            // moment. This handler does not change IsVisible, so the reset tied to hiding runs
            // only when something else hides the dialog.
            CustomStampEventArgs args = new CustomStampEventArgs(this.customStampDialogLayout.CustomStampBorder, this.customStampDialogLayout.CustomStampLabel);

            // Does nothing if no handler is attached.
            CustomStampCreated?.Invoke(this, args);
        }

        private void BackButton_Clicked(object? sender, EventArgs e)
        {
            // Same mode reset and keyboard dismissal as apply, but no stamp event is raised.
            if (this.pdfViewer != null)
                this.pdfViewer.AnnotationMode = AnnotationMode.None;
            this.customStampDialogLayout.HideKeyboard();
            this.customStampDialogLayout.CustomEntry?.Unfocus();

            // The viewer is told the custom stamp view is going away before this panel is hidden.
            this.pdfViewer?.OnCustomStampModalViewDisappearing(EventArgs.Empty);

            // Hiding triggers StampDialogPropertyChanged, which resets the layout. After that, the
            // viewer's stamp view panel, if it has one, is shown in its place.
            this.IsVisible = false;
            if (this.pdfViewer != null && this.pdfViewer.StampViewDialogMobile != null)
                this.pdfViewer.StampViewDialogMobile.IsVisible = true;
        }

        #endregion

        #region Theme Styles

        /// <summary>
        /// CustomStamp dialog background color for the PdfViewer.
        /// </summary>
        internal Color CustomStampDialogBackgroundColor
        {
            // There is no setter. The value comes from the property's registered default or from
            // the dynamic resource bound in OnControlThemeChanged.
            get => (Color)this.GetValue(CustomStampDialogBackgroundColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog back button text color for the PdfViewer.
        /// </summary>
        internal Color CustomStampBackButtonTextColor
        {
            get => (Color)this.GetValue(CustomStampBackButtonTextColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog apply button text color for the PdfViewer.
        /// </summary>
        internal Color CustomStampApplyButtonTextColor
        {
            get => (Color)this.GetValue(CustomStampApplyButtonTextColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog text color for the PdfViewer.
        /// </summary>
        internal Color CustomStampDialogLayoutCustomEntryTextColor
        {
            get => (Color)this.GetValue(CustomStampDialogLayoutCustomEntryTextColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog selected color button background color for the PdfViewer.
        /// </summary>
        internal Color CustomStampDialogLayoutSelectedColorButtonHighlightColor
        {
            get => (Color)this.GetValue(CustomStampDialogLayoutSelectedColorButtonHighlightColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog apply button color for the PdfViewer.
        /// </summary>
        internal Color CustomStampApplyButtonNormalBackgroundColor
        {
            get => (Color)this.GetValue(CustomStampApplyButtonNormalBackgroundColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog apply button pressed color for the PdfViewer.
        /// </summary>
        internal Color CustomStampApplyButtonPressedBackgroundColor
        {
            get => (Color)this.GetValue(CustomStampApplyButtonPressedBackgroundColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog apply button pressed text color for the PdfViewer.
        /// </summary>
        internal Color CustomStampApplyPressedTextColor
        {
            get => (Color)this.GetValue(CustomStampApplyPressedTextColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog back button normal color for the PdfViewer.
        /// </summary>
        internal Color CustomStampBackButtonNormalBackgroundColor
        {
            get => (Color)this.GetValue(CustomStampBackButtonNormalBackgroundColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog back button pressed color for the PdfViewer.
        /// </summary>
        internal Color CustomStampBackButtonPressedBackgroundColor
        {
            get => (Color)this.GetValue(CustomStampBackButtonPressedBackgroundColorProperty);
        }

        /// <summary>
        /// CustomStamp dialog back button pressed text color for the PdfViewer.
        /// </summary>
        internal Color CustomStampBackButtonPressedTextColor
        {
            get => (Color)this.GetValue(CustomStampBackButtonPressedTextColorProperty);
        }

        /// <summary>
        /// Apply dynamic styles for the PdfViewer.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            Themes.ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        /// <inheritdoc />
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Binds each theme property to its resource key, so later changes to those resources
            // update the property values. Buttons already built keep the colors copied into them
            // in BuildTopBar.
            this.SetDynamicResource(CustomStampDialogBackgroundColorProperty, "SfPdfViewerCustomStampDialogBackgroundColor");
            this.SetDynamicResource(CustomStampBackButtonTextColorProperty, "SfPdfViewerCustomStampBackButtonTextColor");
            this.SetDynamicResource(CustomStampApplyButtonTextColorProperty, "SfPdfViewerCustomStampApplyButtonTextColor");
            this.SetDynamicResource(CustomStampDialogLayoutCustomEntryTextColorProperty, "SfPdfViewerCustomStampDialogTextColor");
            this.SetDynamicResource(CustomStampDialogLayoutSelectedColorButtonHighlightColorProperty, "SfPdfViewerCustomStampSelectedColorButtonHighlightColor");
            this.SetDynamicResource(CustomStampApplyButtonNormalBackgroundColorProperty, "SfPdfViewerCustomStampApplyButtonNormalBackgroundColor");
            this.SetDynamicResource(CustomStampApplyButtonPressedBackgroundColorProperty, "SfPdfViewerCustomStampApplyButtonPressedBackgroundColor");
            this.SetDynamicResource(CustomStampApplyPressedTextColorProperty, "SfPdfViewerCustomStampApplyPressedTextColor");
            this.SetDynamicResource(CustomStampBackButtonNormalBackgroundColorProperty, "SfPdfViewerCustomStampBackButtonNormalBackgroundColor");
            this.SetDynamicResource(CustomStampBackButtonPressedBackgroundColorProperty, "SfPdfViewerCustomStampBackButtonPressedBackgroundColor");
            this.SetDynamicResource(CustomStampBackButtonPressedTextColorProperty, "SfPdfViewerCustomStampBackButtonPressedTextColor");
        }

        /// <inheritdoc />
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

    #endregion
    }
}
