/*
 * Exposes the search dialog's theme colors and the step that closes it. Each color member reads
 * its bindable property on every access and casts it to Color, so code calling these getters gets
 * the property's current value. The button colors follow one scheme. The plain "...TextColor"
 * members give each button's normal text. Per-state groups (Normal, Hover, Pressed, Disabled) give
 * background, text and border. Close hides the dialog and resets its search input and messages, so
 * the next opening starts empty.
 */
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="SearchDialog"/> that its other part uses.
    /// </summary>
    internal partial class SearchDialog
    {
        #region Theme colors

        /// <summary>
        /// These cover the dialog surface, the title and the text entry. The entry has one color
        /// for its normal state and another for its focused state.
        /// </summary>
        internal Color SearchDialogBackgroundColor => (Color)GetValue(SearchDialogBackgroundColorProperty);
        internal Color SearchDialogTitleTextColor => (Color)GetValue(SearchDialogTitleTextColorProperty);
        internal Color SearchDialogTextEntryNormalColor => (Color)GetValue(SearchDialogTextEntryNormalColorProperty);
        internal Color SearchDialogTextEntryFocusedColor => (Color)GetValue(SearchDialogTextEntryFocusedColorProperty);
        /// <summary>
        /// Color of the match case checkbox while it is unchecked.
        /// </summary>
        internal Color SearchDialogCheckboxUncheckedColor => (Color)GetValue(SearchDialogCheckboxUncheckedColorProperty);
        internal Color SearchDialogTextEntryTextColor => (Color)GetValue(SearchDialogTextEntryTextColorProperty);
        internal Color SearchDialogErrorTextColor => (Color)GetValue(SearchDialogErrorTextColorProperty);
        /// <summary>
        /// These five are the normal-state text colors of the close, clear, search, previous and
        /// next buttons. The state groups below add hover, pressed and disabled text alongside
        /// background and border.
        /// </summary>
        internal Color SearchDialogCloseButtonTextColor => (Color)GetValue(SearchDialogCloseButtonTextColorProperty);
        internal Color SearchDialogClearButtonTextColor => (Color)GetValue(SearchDialogClearButtonTextColorProperty);
        internal Color SearchDialogSearchButtonTextColor => (Color)GetValue(SearchDialogSearchButtonTextColorProperty);
        internal Color SearchDialogPreviousSearchButtonTextColor => (Color)GetValue(SearchDialogPreviousSearchButtonTextColorProperty);
        internal Color SearchDialogNextSearchButtonTextColor => (Color)GetValue(SearchDialogNextSearchButtonTextColorProperty);
        internal Color SearchDialogPreviousSearchButtonDisabledTextColor => (Color)GetValue(SearchDialogSearchButtonDisabledTextColorProperty);
        /// <summary>
        /// Colors of the match case label and of the status label.
        /// </summary>
        internal Color SearchDialogMatchCaseLabelTextColor => (Color)GetValue(SearchDialogMatchCaseLabelTextColorProperty);
        internal Color SearchDialogStatusLabelTextColor => (Color)GetValue(SearchDialogStatusLabelTextColorProperty);
        /// <summary>
        /// Fill of the separator rectangle.
        /// </summary>
        internal Color SearchDialogSeparatorRectangleColor => (Color)GetValue(SearchDialogSeparatorRectangleColorProperty);
        /// <summary>
        /// The search busy indicator has separate foreground and background color properties.
        /// </summary>
        internal Color SearchDialogSearchBusyIndicatorColor => (Color)GetValue(SearchDialogSearchBusyIndicatorColorProperty);
        internal Color SearchDialogSearchBusyIndicatorBackgroundColor => (Color)GetValue(SearchDialogSearchBusyIndicatorBackgroundColorProperty);
        /// <summary>
        /// The close button has background and border for Normal, and background, text and border
        /// for Hover, Pressed and Disabled. Its normal text color is
        /// SearchDialogCloseButtonTextColor above.
        /// </summary>
        internal Color SearchDialogCloseButtonNormalBackgroundColor => (Color)GetValue(SearchDialogCloseButtonNormalBackgroundColorProperty);
        internal Color SearchDialogCloseButtonNormalBorderColor => (Color)GetValue(SearchDialogCloseButtonNormalBorderColorProperty);
        internal Color SearchDialogCloseButtonHoverBackgroundColor => (Color)GetValue(SearchDialogCloseButtonHoverBackgroundColorProperty);
        internal Color SearchDialogCloseButtonHoverTextColor => (Color)GetValue(SearchDialogCloseButtonHoverTextColorProperty);
        internal Color SearchDialogCloseButtonHoverBorderColor => (Color)GetValue(SearchDialogCloseButtonHoverBorderColorProperty);
        internal Color SearchDialogCloseButtonPressedBackgroundColor => (Color)GetValue(SearchDialogCloseButtonPressedBackgroundColorProperty);
        internal Color SearchDialogCloseButtonPressedTextColor => (Color)GetValue(SearchDialogCloseButtonPressedTextColorProperty);
        internal Color SearchDialogCloseButtonPressedBorderColor => (Color)GetValue(SearchDialogCloseButtonPressedBorderColorProperty);
        internal Color SearchDialogCloseButtonDisabledBackgroundColor => (Color)GetValue(SearchDialogCloseButtonDisabledBackgroundColorProperty);
        internal Color SearchDialogCloseButtonDisabledTextColor => (Color)GetValue(SearchDialogCloseButtonDisabledTextColorProperty);
        internal Color SearchDialogCloseButtonDisabledBorderColor => (Color)GetValue(SearchDialogCloseButtonDisabledBorderColorProperty);
        /// <summary>
        /// The clear button has the same layout as the close button: all three parts for Hover,
        /// Pressed and Disabled. Its normal text comes from SearchDialogClearButtonTextColor.
        /// </summary>
        internal Color SearchDialogClearButtonNormalBackgroundColor => (Color)GetValue(SearchDialogClearButtonNormalBackgroundColorProperty);
        internal Color SearchDialogClearButtonNormalBorderColor => (Color)GetValue(SearchDialogClearButtonNormalBorderColorProperty);
        internal Color SearchDialogClearButtonHoverBackgroundColor => (Color)GetValue(SearchDialogClearButtonHoverBackgroundColorProperty);
        internal Color SearchDialogClearButtonHoverTextColor => (Color)GetValue(SearchDialogClearButtonHoverTextColorProperty);
        internal Color SearchDialogClearButtonHoverBorderColor => (Color)GetValue(SearchDialogClearButtonHoverBorderColorProperty);
        internal Color SearchDialogClearButtonPressedBackgroundColor => (Color)GetValue(SearchDialogClearButtonPressedBackgroundColorProperty);
        internal Color SearchDialogClearButtonPressedTextColor => (Color)GetValue(SearchDialogClearButtonPressedTextColorProperty);
        internal Color SearchDialogClearButtonPressedBorderColor => (Color)GetValue(SearchDialogClearButtonPressedBorderColorProperty);
        internal Color SearchDialogClearButtonDisabledBackgroundColor => (Color)GetValue(SearchDialogClearButtonDisabledBackgroundColorProperty);
        internal Color SearchDialogClearButtonDisabledTextColor => (Color)GetValue(SearchDialogClearButtonDisabledTextColorProperty);
        internal Color SearchDialogClearButtonDisabledBorderColor => (Color)GetValue(SearchDialogClearButtonDisabledBorderColorProperty);
        /// <summary>
        /// The search button's Normal and Disabled groups give background and border, and Hover
        /// gives all three parts. Pressed gives text and border only. Its normal text comes from
        /// SearchDialogSearchButtonTextColor.
        /// </summary>
        internal Color SearchDialogSearchButtonNormalBackgroundColor => (Color)GetValue(SearchDialogSearchButtonNormalBackgroundColorProperty);
        internal Color SearchDialogSearchButtonNormalBorderColor => (Color)GetValue(SearchDialogSearchButtonNormalBorderColorProperty);
        internal Color SearchDialogSearchButtonHoverBackgroundColor => (Color)GetValue(SearchDialogSearchButtonHoverBackgroundColorProperty);
        internal Color SearchDialogSearchButtonHoverTextColor => (Color)GetValue(SearchDialogSearchButtonHoverTextColorProperty);
        internal Color SearchDialogSearchButtonHoverBorderColor => (Color)GetValue(SearchDialogSearchButtonHoverBorderColorProperty);
        internal Color SearchDialogSearchButtonPressedTextColor => (Color)GetValue(SearchDialogSearchButtonPressedTextColorProperty);
        internal Color SearchDialogSearchButtonPressedBorderColor => (Color)GetValue(SearchDialogSearchButtonPressedBorderColorProperty);
        internal Color SearchDialogSearchButtonDisabledBackgroundColor => (Color)GetValue(SearchDialogSearchButtonDisabledBackgroundColorProperty);
        internal Color SearchDialogSearchButtonDisabledBorderColor => (Color)GetValue(SearchDialogSearchButtonDisabledBorderColorProperty);
        /// <summary>
        /// The previous button's Normal and Disabled groups give background and border, and Hover
        /// and Pressed give all three parts. Its normal text comes from
        /// SearchDialogPreviousSearchButtonTextColor.
        /// </summary>
        internal Color SearchDialogPreviousSearchButtonNormalBackgroundColor => (Color)GetValue(SearchDialogPreviousSearchButtonNormalBackgroundColorProperty);
        internal Color SearchDialogPreviousSearchButtonNormalBorderColor => (Color)GetValue(SearchDialogPreviousSearchButtonNormalBorderColorProperty);
        internal Color SearchDialogPreviousSearchButtonHoverBackgroundColor => (Color)GetValue(SearchDialogPreviousSearchButtonHoverBackgroundColorProperty);
        internal Color SearchDialogPreviousSearchButtonHoverTextColor => (Color)GetValue(SearchDialogPreviousSearchButtonHoverTextColorProperty);
        internal Color SearchDialogPreviousSearchButtonHoverBorderColor => (Color)GetValue(SearchDialogPreviousSearchButtonHoverBorderColorProperty);
        internal Color SearchDialogPreviousSearchButtonPressedBackgroundColor => (Color)GetValue(SearchDialogPreviousSearchButtonPressedBackgroundColorProperty);
        internal Color SearchDialogPreviousSearchButtonPressedTextColor => (Color)GetValue(SearchDialogPreviousSearchButtonPressedTextColorProperty);
        internal Color SearchDialogPreviousSearchButtonPressedBorderColor => (Color)GetValue(SearchDialogPreviousSearchButtonPressedBorderColorProperty);
        internal Color SearchDialogPreviousSearchButtonDisabledBackgroundColor => (Color)GetValue(SearchDialogPreviousSearchButtonDisabledBackgroundColorProperty);
        internal Color SearchDialogPreviousSearchButtonDisabledBorderColor => (Color)GetValue(SearchDialogPreviousSearchButtonDisabledBorderColorProperty);
        /// <summary>
        /// The next button has the fullest group: background, text and border for Hover, Pressed
        /// and Disabled, plus Normal background and border.
        /// </summary>
        internal Color SearchDialogNextSearchButtonNormalBackgroundColor => (Color)GetValue(SearchDialogNextSearchButtonNormalBackgroundColorProperty);
        internal Color SearchDialogNextSearchButtonNormalBorderColor => (Color)GetValue(SearchDialogNextSearchButtonNormalBorderColorProperty);
        internal Color SearchDialogNextSearchButtonHoverBackgroundColor => (Color)GetValue(SearchDialogNextSearchButtonHoverBackgroundColorProperty);
        internal Color SearchDialogNextSearchButtonHoverTextColor => (Color)GetValue(SearchDialogNextSearchButtonHoverTextColorProperty);
        internal Color SearchDialogNextSearchButtonHoverBorderColor => (Color)GetValue(SearchDialogNextSearchButtonHoverBorderColorProperty);
        internal Color SearchDialogNextSearchButtonPressedBackgroundColor => (Color)GetValue(SearchDialogNextSearchButtonPressedBackgroundColorProperty);
        internal Color SearchDialogNextSearchButtonPressedTextColor => (Color)GetValue(SearchDialogNextSearchButtonPressedTextColorProperty);
        internal Color SearchDialogNextSearchButtonPressedBorderColor => (Color)GetValue(SearchDialogNextSearchButtonPressedBorderColorProperty);
        /// <summary>
        /// Disabled colors of the next button, covering background, text and border.
        /// </summary>
        internal Color SearchDialogNextSearchButtonDisabledBackgroundColor => (Color)GetValue(SearchDialogNextSearchButtonDisabledBackgroundColorProperty);
        internal Color SearchDialogNextSearchButtonDisabledTextColor => (Color)GetValue(SearchDialogNextSearchButtonDisabledTextColorProperty);
        /// <summary>
        /// Last of the next button's colors. Every member in this region is a plain read and
        /// changes no state.
        /// </summary>
        internal Color SearchDialogNextSearchButtonDisabledBorderColor => (Color)GetValue(SearchDialogNextSearchButtonDisabledBorderColorProperty);

        #endregion

        #region Methods

        /// <summary>
        /// Closes the dialog: hides it and clears the search text, status and error.
        /// </summary>
        internal void Close()
        {
            // Hiding comes first, so the dialog is already out of view while its fields are reset.
            this.IsVisible = false;
            // Each control is checked for null, so Close works whatever subset of them exists. A
            // null control is skipped and the others are still reset.
            if (this.TextEntry != null)
                this.TextEntry.Text = string.Empty;
            // Only the status text is emptied; the label itself keeps its visibility with no text
            // in it.
            if (this.searchStatusLabel != null)
                this.searchStatusLabel.Text = string.Empty;
            // The error label is hidden rather than cleared. Its last message text remains but is
            // not shown until something makes the label visible again.
            if (this.errorTextLabel != null)
                this.errorTextLabel.IsVisible = false;
        }

        #endregion
    }
}
