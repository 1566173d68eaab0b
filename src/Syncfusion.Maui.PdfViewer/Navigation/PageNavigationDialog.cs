/*
 * Builds a small dialog that asks for a page number, with a description label and a numeric entry
 * in the body and Cancel and OK buttons in the footer, all placed into the containers that
 * DialogBase provides. Every color comes from a get-only bindable property. Each property has a
 * default set in its BindableProperty.Create call, and OnControlThemeChanged ties it to a theme
 * resource key. The constructor and CreatePageBox read those properties once and copy the values
 * into the controls. Each edit of the entry updates SubmittedPageNumber. OK or the entry's
 * Completed raises PageNavigationSubmitted before closing, so subscribers read the number while it
 * is still set. OnClose then blanks the title, description, entry and number.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Themes;
using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// TitleLabel, CloseButton, Dialog, BackgroundContent, AddBody, AddFooterOptions,
    /// CreateTextButton, ResetButtonStyleOnClose and Close are not declared in this class and come
    /// from the DialogBase chain. IThemeElement is what gives the theme system the two
    /// OnThemeChanged entry points at the end of the class.
    /// </summary>
    internal class PageNavigationDialog : DialogBase, IThemeElement
    {
        #region Fields

        /// <summary>
        /// Assigned once by CreateDescription during construction. SetContent writes its text and
        /// OnClose empties it, which is why both of those check it for null.
        /// </summary>
        private Microsoft.Maui.Controls.Label DescriptionLabel;
        /// <summary>
        /// Internal so other code can reach the entry directly. It is created in CreatePageBox, and
        /// its TextChanged and Completed events drive SubmittedPageNumber and submission.
        /// </summary>
        internal CustomizedEntry PageEntry;
        /// <summary>
        /// Hosts PageEntry and carries the style whose Normal, Focused and Error visual states each
        /// pick one of the three page-box stroke colors.
        /// </summary>
        private SfTextInputLayout PageBox;
        /// <summary>
        /// Integer parsed from the entry's current text, or 0 when the text does not parse, and
        /// reset to 0 on close. For example, "12" gives 12, "" or "abc" gives 0, "-3" gives -3, and
        /// "99999999999" gives 0 because it exceeds int range and TryParse fails. Nothing here
        /// checks the number against a page count; that is left to whoever handles
        /// PageNavigationSubmitted.
        /// </summary>
        internal int SubmittedPageNumber;

        #endregion

        #region Constructor

        /// <summary>
        /// The order of steps matters. Theme setup runs first, then the color getters are read and
        /// copied onto the inherited title, close button and dialog grid, and only then are the
        /// body and footer built. Each assignment copies the value present at that moment; no
        /// binding links a control to its color property afterwards.
        /// </summary>
        internal PageNavigationDialog()
        {
            // Runs before any color getter below is read, so the copied values include whatever
            // theme setup has assigned. Moving this call after the reads would hand the controls
            // the values present before theme setup.
            ApplyDynamicStyles();

            // TitleLabel and CloseButton come from the base class and are null-checked, so a base
            // layout without them skips the styling here instead of throwing.
            if (TitleLabel != null)
            {
                TitleLabel.TextColor = PageNavigationDialogTitleTextColor;
            }

            if (CloseButton != null)
            {
                CloseButton.TextColor = PageNavigationDialogCloseTextColor;
                // This handler only hides the soft keyboard. It does not raise
                // PageNavigationSubmitted and does not clear any state itself.
                CloseButton.Clicked += CloseButton_Clicked;
            }

            // Per-state colors exist only on MaterialIconButton, so any other button type keeps
            // just the plain TextColor set above. Each of four states (normal, hover, pressed,
            // disabled) receives a text, background and border color, twelve values in all.
            if (CloseButton is MaterialIconButton materialIconButton)
            {
                materialIconButton.NormalTextColor = PageNavigationDialogCloseTextColor;
                materialIconButton.HoverTextColor = PageNavigationDialogCloseButtonHoverTextColor;
                materialIconButton.PressedTextColor = PageNavigationDialogCloseButtonPressedTextColor;
                materialIconButton.DisabledTextColor = PageNavigationDialogCloseButtonDisabledTextColor;
                materialIconButton.NormalBackgroundColor = PageNavigationDialogCloseButtonNormalBackgroundColor;
                materialIconButton.HoverBackgroundColor = PageNavigationDialogCloseButtonHoverBackgroundColor;
                materialIconButton.PressedBackgroundColor = PageNavigationDialogCloseButtonPressedBackgroundColor;
                materialIconButton.DisabledBackgroundColor = PageNavigationDialogCloseButtonDisabledBackgroundColor;
                materialIconButton.NormalBorderColor = PageNavigationDialogCloseButtonNormalBorderColor;
                materialIconButton.HoverBorderColor = PageNavigationDialogCloseButtonHoverBorderColor;
                materialIconButton.PressedBorderColor = PageNavigationDialogCloseButtonPressedBorderColor;
                materialIconButton.DisabledBorderColor = PageNavigationDialogCloseButtonDisabledBorderColor;
            }

            // Dialog and its first two row definitions are sized only when the base class created
            // the grid; everything inside this block assumes that grid exists.
            if (Dialog != null)
            {
                Dialog.BackgroundColor = PageNavigationDialogBackgroundColor;
                // BackgroundContent is painted with the border color rather than the background
                // color, so the two can differ by theme while sharing the same default.
                BackgroundContent.BackgroundColor = PageNavigationDialogBorderColor;
                // Fixed 312 by 212 size. The 312 width matches the description label's
                // MaximumWidthRequest, and the page box's 264 width fits within it with 48 units
                // to spare.
                Dialog.HeightRequest = 212;
                Dialog.WidthRequest = 312;
                // Rows 0 and 1 are given 32 and 60 units. The indexing assumes the base grid
                // defines at least two rows.
                Dialog.RowDefinitions[0].Height = 32;
                Dialog.RowDefinitions[1].Height = 60;
                // Raises the header text to 24 only when the dialog's first child is a Grid whose
                // first child is a Label; any other arrangement leaves the header font as the base
                // class set it.
                if (Dialog.Children[0] is Grid grid && grid.Children[0] is Label headerLabel)
                {
                    headerLabel.FontSize = 24;
                }
            }

            // The body goes in before the footer. AddFooterOptions receives the Cancel and OK
            // buttons in that order, with a 14-unit top margin separating them from the body.
            AddBody(CreateBody());
            var optionsMargin = new Thickness(0, 14, 0, 0);
            AddFooterOptions(CreateOptions(), optionsMargin);

            // Subscribes to every property change on this dialog, not only visibility changes; see
            // the handler for the effect.
            PropertyChanged += PageNavigationDialog_PropertyChanged;
        }

        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            // Null-conditional because the entry is created during construction and this handler
            // only needs it for the keyboard call.
            this.PageEntry?.HideKeyboard();
        }

        /// <summary>
        /// Runs for any property name. Every change raised while the dialog is visible, such as
        /// Title set by SetContent or IsVisible turning true, moves focus back to the entry.
        /// Changes raised while hidden do nothing, so the entry receives focus as the dialog is
        /// shown.
        /// </summary>
        private void PageNavigationDialog_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                this.PageEntry?.Focus();
            }
        }

        /// <summary>
        /// Builds the description label once; its text stays empty until SetContent supplies it.
        /// MaximumWidthRequest of 312 keeps long text within the dialog width set in the
        /// constructor, and LineHeight 1.25 with FontSize 14 sets the wrapped line spacing.
        /// </summary>
        private Label CreateDescription()
        {
            DescriptionLabel = new Label
            {
                VerticalOptions = LayoutOptions.Start,
                MaximumWidthRequest = 312,
                LineHeight = 1.25,
                FontSize = 14,
                TextColor = PageNavigationDialogTextColor
            };
            SfPdfViewerExtensions.SetAccessibility(DescriptionLabel,"", "", SemanticHeadingLevel.None);
            return DescriptionLabel;
        }

        /// <summary>
        /// Stacks the description above the page box with 5 units between them. The margin of -10
        /// left, -14 top and -10 bottom lets the stack extend past the edges where its container
        /// would otherwise place it.
        /// </summary>
        private VerticalStackLayout CreateBody()
        {
            var body = new VerticalStackLayout()
            {
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(-10, -14, 0, -10),
                Spacing = 5
            };

            // The order of these two adds fixes the visual order: description first, entry below
            // it. Both helpers also assign the DescriptionLabel, PageEntry and PageBox fields that
            // the rest of the class uses.
            body.Children.Add(CreateDescription());
            body.Children.Add(CreatePageBox());
            return body;
        }

        /// <summary>
        /// Fills in the title and description before the dialog is shown. Because OnClose blanks
        /// both, this has to be called again before each showing, or the dialog appears with empty
        /// text. The description is skipped if the label was never created.
        /// </summary>
        internal void SetContent(string title, string description)
        {
            Title = title;
            if (DescriptionLabel != null)
            {
                DescriptionLabel.Text = description;
            }
        }

        /// <summary>
        /// Creates the entry to get page number
        /// </summary>
        private SfTextInputLayout CreatePageBox()
        {
            // Text prediction and font auto-scaling are off, so typed digits stay as entered at a
            // fixed size. The numeric keyboard only affects on-screen input; other characters can
            // still arrive, and PageEntry_TextChanged turns them into 0.
            PageEntry = new CustomizedEntry()
            {
                TextColor = PageNavigationDialogTextColor,
                IsTextPredictionEnabled = false,
                FontAutoScalingEnabled = false,
            };
            // TextChanged keeps SubmittedPageNumber current on every edit, so submission needs no
            // parsing of its own. Completed, raised when the user finishes with the return key,
            // submits exactly like OK.
            PageEntry.TextChanged += PageEntry_TextChanged;
            PageEntry.Completed += PageEntry_Completed;
            PageEntry.FontSize = 20;
            PageEntry.Keyboard = Keyboard.Numeric;

            // A filled container with no hint and no reserved assistive-label space keeps the box
            // to its 264-unit width and the entry's own height. Its fill uses the dialog
            // background color, and FocusedStrokeThickness of 1 keeps the focused outline as thin
            // as set here.
            PageBox = new SfTextInputLayout()
            {
                VerticalOptions = LayoutOptions.Start,
                Content = PageEntry,
                WidthRequest = 264,
                ContainerType = ContainerType.Filled,
                ReserveSpaceForAssistiveLabels = false,
                ShowHint = false,
                ContainerBackground = PageNavigationDialogBackgroundColor,
                FocusedStrokeThickness = 1,
            };

            // Builds a CommonStates visual state group in code. Its Normal, Focused and Error
            // states each set only the stroke color. The state names must match the names the
            // input layout switches to, or the setters never take effect.
            VisualStateGroupList visualState = new VisualStateGroupList();

            var commonStateGroup = new VisualStateGroup
            {
                Name = "CommonStates"
            };
            var normal = new VisualState()
            {
                Name = "Normal",
            };

            // Setter values are the color properties as read at this moment, so the three stroke
            // colors are fixed when the page box is created.
            var normalSetter = new Setter
            {
                Property = SfTextInputLayout.StrokeProperty,
                Value = PageNavigationDialogPageBoxNormalStateColor
            };
            normal.Setters.Add(normalSetter);

            // Focused carries its own stroke color from the focused-state property;
            // FocusedStrokeThickness set above controls the width in this state.
            var focus = new VisualState()
            {
                Name = "Focused",
            };

            var focusedSetter = new Setter
            {
                Property = SfTextInputLayout.StrokeProperty,
                Value = PageNavigationDialogPageBoxFocusedStateColor
            };
            focus.Setters.Add(focusedSetter);

            var error = new VisualState()
            {
                Name = "Error",
            };

            // Error uses the third stroke color; only the stroke changes, and the entry's text
            // color stays as set on PageEntry.
            var errorSetter = new Setter
            {
                Property = SfTextInputLayout.StrokeProperty,
                Value = PageNavigationDialogPageBoxErrorStateColor
            };
            error.Setters.Add(errorSetter);

            // States are added in Normal, Focused, Error order inside the single CommonStates
            // group, so at most one of these strokes applies at a time.
            commonStateGroup.States.Add(normal);
            commonStateGroup.States.Add(focus);
            commonStateGroup.States.Add(error);

            visualState.Add(commonStateGroup);

            // Visual state groups are attached through a Style setter on
            // VisualStateManager.VisualStateGroupsProperty, which lets the groups be applied from
            // a style.
            var setter = new Setter
            {
                Property = VisualStateManager.VisualStateGroupsProperty,
                Value = visualState
            };

            var style = new Style(typeof(SfTextInputLayout));
            style.Setters.Add(setter);

            // Replaces this dialog's resource dictionary with a new one holding the style. Adding
            // a Style without a key makes it implicit for SfTextInputLayout, so it also reaches
            // any other SfTextInputLayout placed under this dialog. Assigning it to PageBox.Style
            // applies it to this box directly.
            Resources = new ResourceDictionary();
            Resources.Add(style);
            PageBox.Style = style;

            // Only the vertical padding is replaced, with 10 above and below the text. Left and
            // right are copied from the current InputViewPadding, so the layout's horizontal
            // padding survives.
            double PageBoxPaddingVertical = 10;
            var textPadding = PageBox.InputViewPadding;
            PageBox.InputViewPadding = new Thickness(textPadding.Left, PageBoxPaddingVertical, textPadding.Right, PageBoxPaddingVertical);

            // Gives the entry a spoken hint from the localized PageNumberHint string. When the
            // lookup returns null, the English fallback is used instead.
            SfPdfViewerExtensions.SetAccessibility(PageEntry, "", SfPdfViewerResources.GetLocalizedString("PageNumberHint") ?? "Enter page number here");

            return PageBox;
        }

        /// <summary>
        /// Return-key path, the same sequence as OK. The event fires first so subscribers read
        /// SubmittedPageNumber while it still holds the entered value; OnClose later resets it to
        /// 0.
        /// </summary>
        private void PageEntry_Completed(object sender, EventArgs e)
        {
            PageNavigationSubmitted?.Invoke(this, EventArgs.Empty);
            PageEntry?.HideKeyboard();
            Close();
        }

        /// <summary>
        /// int.TryParse with its default style accepts surrounding whitespace and a leading sign,
        /// so " 7 " gives 7 and "-2" gives -2. An empty entry, letters, "3.5", "1,000", or anything
        /// past int.MaxValue gives 0. A subscriber therefore sees 0 for any unusable text.
        /// </summary>
        private void PageEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            int PageNumber;
            if (int.TryParse(e.NewTextValue, out PageNumber))
            {
                SubmittedPageNumber = PageNumber;
            }
            else
            {
                SubmittedPageNumber = 0;
            }
        }

        /// <summary>
        /// Creates the options to show in footer
        /// </summary>
        /// <returns>List of options</returns>
        private List<Button> CreateOptions()
        {
            // Cancel is created first, and the returned list keeps it first in the footer. Its
            // label comes straight from the localized "Cancel" string, with no fallback, unlike
            // the page-number hint.
            var cancel = CreateTextButton(SfPdfViewerResources.GetLocalizedString("Cancel"));
            cancel.Clicked += CancelButton_Clicked;
            cancel.FontAutoScalingEnabled = false;
            // As with the close button, the twelve per-state colors apply only when the factory
            // returns a MaterialTextButton; otherwise the button keeps the factory's own colors.
            if (cancel is MaterialTextButton cancelTextButton)
            {
                cancelTextButton.NormalTextColor = PageNavigationDialogCancelButtonTextColor;
                cancelTextButton.HoverTextColor = PageNavigationDialogCancelButtonHoverTextColor;
                cancelTextButton.PressedTextColor = PageNavigationDialogCancelButtonPressedTextColor;
                cancelTextButton.DisabledTextColor = PageNavigationDialogCancelButtonDisabledTextColor;
                cancelTextButton.NormalBackgroundColor = PageNavigationDialogCancelButtonNormalBackgroundColor;
                cancelTextButton.HoverBackgroundColor = PageNavigationDialogCancelButtonHoverBackgroundColor;
                cancelTextButton.PressedBackgroundColor = PageNavigationDialogCancelButtonPressedBackgroundColor;
                cancelTextButton.DisabledBackgroundColor = PageNavigationDialogCancelButtonDisabledBackgroundColor;
                cancelTextButton.NormalBorderColor = PageNavigationDialogCancelButtonNormalBorderColor;
                cancelTextButton.HoverBorderColor = PageNavigationDialogCancelButtonHoverBorderColor;
                cancelTextButton.PressedBorderColor = PageNavigationDialogCancelButtonPressedBorderColor;
                cancelTextButton.DisabledBorderColor = PageNavigationDialogCancelButtonDisabledBorderColor;
            }

            // OK is built the same way as Cancel but draws from the OK color properties. Both sets
            // share identical defaults, so the two buttons differ only if a theme gives them
            // different values.
            var ok = CreateTextButton(SfPdfViewerResources.GetLocalizedString("Ok"));
            ok.FontAutoScalingEnabled = false;
            if (ok is MaterialTextButton okTextButton)
            {
                okTextButton.NormalTextColor = PageNavigationDialogOkButtonTextColor;
                okTextButton.HoverTextColor = PageNavigationDialogOkButtonHoverTextColor;
                okTextButton.PressedTextColor = PageNavigationDialogOkButtonPressedTextColor;
                okTextButton.DisabledTextColor = PageNavigationDialogOkButtonDisabledTextColor;
                okTextButton.NormalBackgroundColor = PageNavigationDialogOkButtonNormalBackgroundColor;
                okTextButton.HoverBackgroundColor = PageNavigationDialogOkButtonHoverBackgroundColor;
                okTextButton.PressedBackgroundColor = PageNavigationDialogOkButtonPressedBackgroundColor;
                okTextButton.DisabledBackgroundColor = PageNavigationDialogOkButtonDisabledBackgroundColor;
                okTextButton.NormalBorderColor = PageNavigationDialogOkButtonNormalBorderColor;
                okTextButton.HoverBorderColor = PageNavigationDialogOkButtonHoverBorderColor;
                okTextButton.PressedBorderColor = PageNavigationDialogOkButtonPressedBorderColor;
                okTextButton.DisabledBorderColor = PageNavigationDialogOkButtonDisabledBorderColor;
            }

            // Only OK leads to PageNavigationSubmitted. Cancel's handler closes without raising
            // it.
            ok.Clicked += OkButton_Clicked;

            return new List<Button> { cancel, ok };
        }

        /// <summary>
        /// Raises the event before Close, so subscribers see the entered number. OnClose resets
        /// SubmittedPageNumber to 0 and clears the entry, so raising the event only after closing
        /// could hand them 0.
        /// </summary>
        private void OkButton_Clicked(object sender, EventArgs e)
        {
            PageNavigationSubmitted?.Invoke(this, EventArgs.Empty);
            PageEntry?.HideKeyboard();
            Close();
        }

        /// <summary>
        /// Closes without raising PageNavigationSubmitted, so no navigation request is made. The
        /// clicked button is passed to the base class's ResetButtonStyleOnClose first, a call the
        /// OK path does not make.
        /// </summary>
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            ResetButtonStyleOnClose(sender);
            PageEntry?.HideKeyboard();
            Close();
        }

        /// <summary>
        /// Clears everything that SetContent and typing set, so a later showing starts blank.
        /// Setting a non-empty PageEntry.Text to "" raises TextChanged, which already zeroes
        /// SubmittedPageNumber through a failed parse. The explicit reset also covers an entry that
        /// was already empty or null. The base OnClose runs last, after this state is cleared.
        /// </summary>
        protected override void OnClose()
        {
            Title = "";
            if (DescriptionLabel != null)
                DescriptionLabel.Text = "";
            if (PageEntry != null)
                PageEntry.Text = "";
            SubmittedPageNumber = 0;
            base.OnClose();
        }
        #endregion

        #region Proeprties

        /// <summary>
        /// Each color property below is a get-only wrapper that casts GetValue on a private
        /// BindableProperty. With no setters, the values inside this class change only through the
        /// dynamic resources bound in OnControlThemeChanged, or fall back to the defaults given at
        /// registration. This one feeds Dialog.BackgroundColor and the page box's
        /// ContainerBackground.
        /// </summary>
        internal Color PageNavigationDialogBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogBackgroundColorProperty);
        }

        /// <summary>
        /// Feeds BackgroundContent.BackgroundColor in the constructor.
        /// </summary>
        internal Color PageNavigationDialogBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogBorderColorProperty);
        }

        /// <summary>
        /// Shared by the description label and the page entry text, so one theme key recolors both.
        /// </summary>
        internal Color PageNavigationDialogTextColor
        {
            get => (Color)GetValue(PageNavigationDialogTextColorProperty);
        }

        /// <summary>
        /// Used twice on the close button: as its plain TextColor and, for MaterialIconButton, as
        /// NormalTextColor.
        /// </summary>
        internal Color PageNavigationDialogCloseTextColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseTextColorProperty);
        }

        /// <summary>
        /// Normal-state text color of the OK button; the hover, pressed and disabled text colors
        /// follow below.
        /// </summary>
        internal Color PageNavigationDialogOkButtonTextColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonTextColorProperty);
        }

        /// <summary>
        /// Normal-state text color of the Cancel button.
        /// </summary>
        internal Color PageNavigationDialogCancelButtonTextColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonTextColorProperty);
        }

        /// <summary>
        /// Applied once to the inherited TitleLabel in the constructor.
        /// </summary>
        internal Color PageNavigationDialogTitleTextColor
        {
            get => (Color)GetValue(PageNavigationDialogTitleTextColorProperty);
        }

        /// <summary>
        /// The three page-box colors are read once in CreatePageBox and become the stroke setter
        /// values of the Normal, Focused and Error visual states.
        /// </summary>
        internal Color PageNavigationDialogPageBoxNormalStateColor
        {
            get => (Color)GetValue(PageNavigationDialogPageBoxNormalStateColorProperty);
        }

        internal Color PageNavigationDialogPageBoxFocusedStateColor
        {
            get => (Color)GetValue(PageNavigationDialogPageBoxFocusedStateColorProperty);
        }

        internal Color PageNavigationDialogPageBoxErrorStateColor
        {
            get => (Color)GetValue(PageNavigationDialogPageBoxErrorStateColorProperty);
        }

        /// <summary>
        /// OK button state colors: background, border and, for the non-normal states, text, for the
        /// normal, hover, pressed and disabled states. All are copied onto the MaterialTextButton
        /// in CreateOptions.
        /// </summary>
        internal Color PageNavigationDialogOkButtonNormalBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonNormalBackgroundColorProperty);
        }

        internal Color PageNavigationDialogOkButtonNormalBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonNormalBorderColorProperty);
        }

        internal Color PageNavigationDialogOkButtonHoverBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonHoverBackgroundColorProperty);
        }

        internal Color PageNavigationDialogOkButtonHoverTextColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonHoverTextColorProperty);
        }

        internal Color PageNavigationDialogOkButtonHoverBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonHoverBorderColorProperty);
        }

        internal Color PageNavigationDialogOkButtonPressedBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonPressedBackgroundColorProperty);
        }

        internal Color PageNavigationDialogOkButtonPressedTextColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonPressedTextColorProperty);
        }

        internal Color PageNavigationDialogOkButtonPressedBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonPressedBorderColorProperty);
        }

        internal Color PageNavigationDialogOkButtonDisabledBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonDisabledBackgroundColorProperty);
        }

        internal Color PageNavigationDialogOkButtonDisabledTextColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonDisabledTextColorProperty);
        }

        internal Color PageNavigationDialogOkButtonDisabledBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogOkButtonDisabledBorderColorProperty);
        }

        /// <summary>
        /// Cancel button state colors, laid out exactly like the OK group above and copied in
        /// CreateOptions.
        /// </summary>
        internal Color PageNavigationDialogCancelButtonNormalBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonNormalBackgroundColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonNormalBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonNormalBorderColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonHoverBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonHoverBackgroundColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonHoverTextColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonHoverTextColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonHoverBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonHoverBorderColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonPressedBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonPressedBackgroundColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonPressedTextColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonPressedTextColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonPressedBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonPressedBorderColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonDisabledBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonDisabledBackgroundColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonDisabledTextColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonDisabledTextColorProperty);
        }

        internal Color PageNavigationDialogCancelButtonDisabledBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogCancelButtonDisabledBorderColorProperty);
        }

        /// <summary>
        /// Close button state colors, copied onto the MaterialIconButton in the constructor.
        /// </summary>
        internal Color PageNavigationDialogCloseButtonNormalBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonNormalBackgroundColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonNormalBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonNormalBorderColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonHoverBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonHoverBackgroundColorProperty);
        }


        /// <summary>
        /// Hover text color of the close button. Its default equals the close button's normal text
        /// default, so hovering changes only background and border unless a theme overrides it.
        /// </summary>
        internal Color PageNavigationDialogCloseButtonHoverTextColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonHoverTextColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonHoverBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonHoverBorderColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonPressedBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonPressedBackgroundColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonPressedTextColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonPressedTextColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonPressedBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonPressedBorderColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonDisabledBackgroundColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonDisabledBackgroundColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonDisabledTextColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonDisabledTextColorProperty);
        }

        internal Color PageNavigationDialogCloseButtonDisabledBorderColor
        {
            get => (Color)GetValue(PageNavigationDialogCloseButtonDisabledBorderColorProperty);
        }

        #endregion

        /// <summary>
        /// Registered with a default color, so the getter returns a color even when no theme
        /// resource has been applied. BindingMode.TwoWay only sets the default mode for bindings;
        /// this class itself links the property through SetDynamicResource, not a binding.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#EEE8F4"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Its default is the same string as the background default, so BackgroundContent and the
        /// dialog surface share one color until a theme separates them.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#EEE8F4"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Default matches the close text default, so body text and the close glyph start with the
        /// same color.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#49454F"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Cancel and OK text colors register the same default, which also matches the focused
        /// page-box stroke default.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogCancelButtonTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#6750A4"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogOkButtonTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#6750A4"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCloseTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#49454F"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Title text has a default of its own, different from the body text default.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogTitleTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogTitleTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#1C1B1F"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// The page-box stroke defaults differ for Normal, Focused and Error, so each state is
        /// visible without any theme resource.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogPageBoxNormalStateColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogPageBoxNormalStateColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#79747E"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogPageBoxFocusedStateColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogPageBoxFocusedStateColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#6750A4"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogPageBoxErrorStateColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogPageBoxErrorStateColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#B3261E"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Start of the OK button state properties. The normal and disabled background and border
        /// defaults are the same string.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogOkButtonNormalBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonNormalBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogOkButtonNormalBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonNormalBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Hover background and hover border share one default.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogOkButtonHoverBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonHoverBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#1449454F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogOkButtonHoverTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonHoverTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#6750A4"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogOkButtonHoverBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonHoverBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#1449454F"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Pressed background and pressed border have different defaults, while pressed text keeps
        /// the same default as normal text.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogOkButtonPressedBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonPressedBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#261C1B1E"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogOkButtonPressedTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonPressedTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#6750A4"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogOkButtonPressedBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonPressedBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#001C1B1E"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogOkButtonDisabledBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonDisabledBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Disabled text has its own default, used by all three buttons.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogOkButtonDisabledTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonDisabledTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#611C1B1F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogOkButtonDisabledBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogOkButtonDisabledBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Cancel state defaults repeat the OK state defaults entry for entry.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogCancelButtonNormalBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonNormalBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonNormalBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonNormalBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonHoverBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonHoverBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#1449454F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonHoverTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonHoverTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#6750A4"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonHoverBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonHoverBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#1449454F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonPressedBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonPressedBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#261C1B1E"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonPressedTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonPressedTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#6750A4"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonPressedBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonPressedBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#001C1B1E"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonDisabledBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonDisabledBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonDisabledTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonDisabledTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#611C1B1F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCancelButtonDisabledBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCancelButtonDisabledBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Close button state defaults match the OK and Cancel backgrounds and borders. Its hover
        /// and pressed text defaults match the close text default, not the OK text default.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogCloseButtonNormalBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonNormalBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCloseButtonNormalBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonNormalBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCloseButtonHoverBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonHoverBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#1449454F"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Same default as the close button's normal text, so hover does not change the glyph color
        /// by default.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogCloseButtonHoverTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonHoverTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#49454F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCloseButtonHoverBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonHoverBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#1449454F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCloseButtonPressedBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonPressedBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#261C1B1E"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Pressed text keeps the close text default as well.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogCloseButtonPressedTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonPressedTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#49454F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCloseButtonPressedBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonPressedBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#001C1B1E"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCloseButtonDisabledBackgroundColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonDisabledBackgroundColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        /// <summary>
        /// Disabled text default is the same string used for the OK and Cancel disabled text.
        /// </summary>
        private static readonly BindableProperty PageNavigationDialogCloseButtonDisabledTextColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonDisabledTextColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#611C1B1F"),
                BindingMode.TwoWay, null);

        private static readonly BindableProperty PageNavigationDialogCloseButtonDisabledBorderColorProperty =
            BindableProperty.Create(nameof(PageNavigationDialogCloseButtonDisabledBorderColor),
                typeof(Color),
                typeof(PageNavigationDialog),
                Color.FromArgb("#00000000"),
                BindingMode.TwoWay, null);

        #region Theme

        /// <summary>
        /// Apply dynamic styles for the views based on the theme.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            // Hooks this dialog into the theme system under the SfPdfViewerTheme key. The
            // constructor calls it before reading any color.
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        #region OnThemeChanged

        /// <summary>
        /// Applying dynamic styles when app theme changes.
        /// </summary>
        public void OnControlThemeChanged(string? oldTheme, string? newTheme)
        {
            // Ties each color property to a resource key built from
            // SfPdfViewerPageNavigationDialog plus the property's suffix. All 43 color properties
            // declared above get a key here, and the old and new theme names are not used.
            // Controls that already received copied values keep them; only later reads of the
            // getters see new colors.
            this.SetDynamicResource(PageNavigationDialogBackgroundColorProperty, "SfPdfViewerPageNavigationDialogBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogBorderColorProperty, "SfPdfViewerPageNavigationDialogBorderColor");
            this.SetDynamicResource(PageNavigationDialogTextColorProperty, "SfPdfViewerPageNavigationDialogTextColor");
            this.SetDynamicResource(PageNavigationDialogTitleTextColorProperty, "SfPdfViewerPageNavigationDialogTitleTextColor");
            this.SetDynamicResource(PageNavigationDialogPageBoxNormalStateColorProperty, "SfPdfViewerPageNavigationDialogPageBoxNormalStateColor");
            this.SetDynamicResource(PageNavigationDialogPageBoxFocusedStateColorProperty, "SfPdfViewerPageNavigationDialogPageBoxFocusedStateColor");
            this.SetDynamicResource(PageNavigationDialogPageBoxErrorStateColorProperty, "SfPdfViewerPageNavigationDialogPageBoxErrorStateColor");
            this.SetDynamicResource(PageNavigationDialogCloseTextColorProperty, "SfPdfViewerPageNavigationDialogCloseTextColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonTextColorProperty, "SfPdfViewerPageNavigationDialogOkButtonTextColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonTextColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonTextColor");
            // The button keys follow one pattern: OkButton, CancelButton, then CloseButton, each
            // with Normal, Hover, Pressed and Disabled variants of background, text and border.
            // Normal has no separate text key, since the plain text color keys above cover it.
            this.SetDynamicResource(PageNavigationDialogOkButtonNormalBackgroundColorProperty, "SfPdfViewerPageNavigationDialogOkButtonNormalBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonNormalBorderColorProperty, "SfPdfViewerPageNavigationDialogOkButtonNormalBorderColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonHoverBackgroundColorProperty, "SfPdfViewerPageNavigationDialogOkButtonHoverBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonHoverTextColorProperty, "SfPdfViewerPageNavigationDialogOkButtonHoverTextColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonHoverBorderColorProperty, "SfPdfViewerPageNavigationDialogOkButtonHoverBorderColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonPressedBackgroundColorProperty, "SfPdfViewerPageNavigationDialogOkButtonPressedBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonPressedTextColorProperty, "SfPdfViewerPageNavigationDialogOkButtonPressedTextColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonPressedBorderColorProperty, "SfPdfViewerPageNavigationDialogOkButtonPressedBorderColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonDisabledBackgroundColorProperty, "SfPdfViewerPageNavigationDialogOkButtonDisabledBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonDisabledTextColorProperty, "SfPdfViewerPageNavigationDialogOkButtonDisabledTextColor");
            this.SetDynamicResource(PageNavigationDialogOkButtonDisabledBorderColorProperty, "SfPdfViewerPageNavigationDialogOkButtonDisabledBorderColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonNormalBackgroundColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonNormalBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonNormalBorderColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonNormalBorderColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonHoverBackgroundColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonHoverBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonHoverTextColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonHoverTextColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonHoverBorderColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonHoverBorderColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonPressedBackgroundColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonPressedBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonPressedTextColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonPressedTextColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonPressedBorderColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonPressedBorderColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonDisabledBackgroundColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonDisabledBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonDisabledTextColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonDisabledTextColor");
            this.SetDynamicResource(PageNavigationDialogCancelButtonDisabledBorderColorProperty, "SfPdfViewerPageNavigationDialogCancelButtonDisabledBorderColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonNormalBackgroundColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonNormalBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonNormalBorderColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonNormalBorderColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonHoverBackgroundColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonHoverBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonHoverTextColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonHoverTextColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonHoverBorderColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonHoverBorderColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonPressedBackgroundColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonPressedBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonPressedTextColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonPressedTextColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonPressedBorderColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonPressedBorderColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonDisabledBackgroundColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonDisabledBackgroundColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonDisabledTextColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonDisabledTextColor");
            this.SetDynamicResource(PageNavigationDialogCloseButtonDisabledBorderColorProperty, "SfPdfViewerPageNavigationDialogCloseButtonDisabledBorderColor");
        }

        /// <summary>
        /// Required by IThemeElement and left empty, so this dialog's colors change only through
        /// OnControlThemeChanged.
        /// </summary>
        public void OnCommonThemeChanged(string? oldTheme, string? newTheme)
        {
        }

        #endregion

        #endregion

        /// <summary>
        /// Raised with EventArgs.Empty from the OK button and the entry's Completed, and never from
        /// Cancel or the close handler in this class. Subscribers should read SubmittedPageNumber
        /// during the call, because closing resets it to 0. The ?.Invoke calls make raising it with
        /// no subscribers a no-op.
        /// </summary>
        internal event EventHandler<EventArgs> PageNavigationSubmitted;
    }
}
