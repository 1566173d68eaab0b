using Syncfusion.Maui.Buttons;
using System;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Maui.ListView;
using Syncfusion.Pdf.Interactive;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Pdf;
using Syncfusion.Maui.Core;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Layouts;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Syncfusion.Maui.Sliders;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// A dialog box for performing search operation in SfPdfViewer. Launches the search bar.
    /// </summary>
    internal partial class SearchDialog : ContentView, IThemeElement
    {
        /// <summary>
        /// The reference-type fields from here down hold null until they are assigned, so any
        /// member that runs before the dialog's views are created must check them before use.
        /// </summary>
        private Grid searchGrid;
        private Border searchDialogBorder;
        private MaterialIconButton closeButton;
        private MaterialIconButton clearButton;
        /// <summary>
        /// This uses the fully qualified shape type so that the name Rectangle cannot be confused
        /// with another Rectangle type brought in by the using directives above.
        /// </summary>
        private Microsoft.Maui.Controls.Shapes.Rectangle separator;
        private Grid searchLayoutGrid;
        private MaterialIconButton searchButton;
        private MaterialIconButton nextSearchButton;
        /// <summary>
        /// This checkbox and isMatchCase are separate fields, so a change to one does not update
        /// the other by itself.
        /// </summary>
        private SfCheckBox searchCheckBox;
        /// <summary>
        /// This starts as false, the default for a bool field, so any code that reads it before it
        /// is assigned sees the flag as off.
        /// </summary>
        private bool isMatchCase;
        private Label errorTextLabel;
        private Grid bodyGrid;
        /// <summary>
        /// This indicator has its own color and background color bindable properties declared
        /// below, with defaults of "#6750A4" and "#F3EDF7".
        /// </summary>
        private ActivityIndicator searchBusyIndicator;
        private Label searchStatusLabel;
        /// <summary>
        /// This holds null until a TextSearchResult is stored, so check for null before reading any
        /// of its members.
        /// </summary>
        private TextSearchResult SearchResult;
        private MaterialIconButton previousSearchButton;
        /// <summary>
        /// Both message strings hold null until they are assigned, so text shown from them before
        /// then is null.
        /// </summary>
        private string NoMatchesFoundText;
        private string NoMoreMatchesFoundText;
        /// <summary>
        /// This is a plain delegate field, not an event, so only code inside this class can invoke
        /// or replace it. It holds null while no handler is attached, so raise it with
        /// NoMatchesFound?.Invoke(this, EventArgs.Empty) or a similar null-conditional call.
        /// Assigning with = instead of += drops any handlers already attached.
        /// </summary>
        private EventHandler NoMatchesFound;

        /// <summary>
        /// Gets or sets the entry that receives the search text.
        /// </summary>
        public CustomizedEntry TextEntry { get; set; }

        /// <summary>
        /// Gets the text input layout that hosts the search entry.
        /// </summary>
        public SfTextInputLayout TextBox { get; private set; }

        /// <summary>
        /// Gets the text that is currently searched.
        /// </summary>
        public string currentSearchText { get; private set; }

        /// <summary>
        /// Gets or sets the PDF viewer that performs the search.
        /// </summary>
        public SfPdfViewer SearchHelper { get; set; }

        /// <summary>
        /// Gets or sets the layout that shows the search navigation.
        /// </summary>
        public HorizontalStackLayout SearchView { get; set; }

        /// <summary>
        /// Gets or sets the label that shows the match count.
        /// </summary>
        public Label SearchCount { get; set; }

        /// <summary>
        /// Gets or sets the command that moves to the next match.
        /// </summary>
        public Command GoToNextMatchCommand { get; set; }

        /// <summary>
        /// Gets or sets the command that moves to the previous match.
        /// </summary>
        public Command GoToPreviousMatchCommand { get; set; }

        /// <summary>
        /// Gets the command that starts the search.
        /// </summary>
        public Command SearchCommand { get; private set; }

        /// <summary>
        /// Gets the command that clears the search text.
        /// </summary>
        public Command ClearTextCommand { get; private set; }

        /// <summary>
        /// Handles the change of the common theme.
        /// </summary>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Identifies the SearchDialogBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogBackgroundColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#EEE8F4"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogTitleTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogTitleTextColorProperty = BindableProperty.Create(nameof(SearchDialogTitleTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#1C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogTextEntryNormalColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogTextEntryNormalColorProperty = BindableProperty.Create(nameof(SearchDialogTextEntryNormalColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#79747E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogTextEntryFocusedColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogTextEntryFocusedColorProperty = BindableProperty.Create(nameof(SearchDialogTextEntryFocusedColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#6750A4"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCheckboxUncheckedColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCheckboxUncheckedColorProperty = BindableProperty.Create(nameof(SearchDialogCheckboxUncheckedColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogTextEntryTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogTextEntryTextColorProperty = BindableProperty.Create(nameof(SearchDialogTextEntryTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogErrorTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogErrorTextColorProperty = BindableProperty.Create(nameof(SearchDialogErrorTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#B3261E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonTextColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonTextColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonTextColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonTextColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonTextColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonDisabledTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonDisabledTextColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonDisabledTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#1C1B1F61"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogMatchCaseLabelTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogMatchCaseLabelTextColorProperty = BindableProperty.Create(nameof(SearchDialogMatchCaseLabelTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogStatusLabelTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogStatusLabelTextColorProperty = BindableProperty.Create(nameof(SearchDialogStatusLabelTextColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSeparatorRectangleColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSeparatorRectangleColorProperty = BindableProperty.Create(nameof(SearchDialogSeparatorRectangleColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#CAC4D0"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchBusyIndicatorColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchBusyIndicatorColorProperty = BindableProperty.Create(nameof(SearchDialogSearchBusyIndicatorColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#6750A4"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchBusyIndicatorBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchBusyIndicatorBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogSearchBusyIndicatorBackgroundColor), typeof(Color), typeof(SearchDialog), Color.FromArgb("#F3EDF7"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonNormalBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonNormalBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonNormalBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonNormalBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonNormalBorderColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonNormalBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonHoverBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonHoverBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonHoverBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonHoverTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonHoverTextColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonHoverTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonHoverBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonHoverBorderColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonHoverBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonPressedBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonPressedBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonPressedBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#261C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonPressedTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonPressedTextColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonPressedTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#49454F"), BindingMode.OneWay);


        /// <summary>
        /// Identifies the SearchDialogCloseButtonPressedBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonPressedBorderColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonPressedBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#001C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonDisabledBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonDisabledBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonDisabledBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogCloseButtonDisabledTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonDisabledTextColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonDisabledTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#611C1B1F"), BindingMode.OneWay);


        /// <summary>
        /// Identifies the SearchDialogCloseButtonDisabledBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogCloseButtonDisabledBorderColorProperty = BindableProperty.Create(nameof(SearchDialogCloseButtonDisabledBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonNormalBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonNormalBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonNormalBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonNormalBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonNormalBorderColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonNormalBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonHoverBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonHoverBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonHoverBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonHoverTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonHoverTextColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonHoverTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonHoverBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonHoverBorderColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonHoverBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonPressedBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonPressedBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonPressedBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#261C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonPressedTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonPressedTextColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonPressedTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#49454F"), BindingMode.OneWay);


        /// <summary>
        /// Identifies the SearchDialogClearButtonPressedBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonPressedBorderColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonPressedBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#001C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonDisabledBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonDisabledBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonDisabledBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogClearButtonDisabledTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonDisabledTextColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonDisabledTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#611C1B1F"), BindingMode.OneWay);


        /// <summary>
        /// Identifies the SearchDialogClearButtonDisabledBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogClearButtonDisabledBorderColorProperty = BindableProperty.Create(nameof(SearchDialogClearButtonDisabledBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);


        /// <summary>
        /// Identifies the SearchDialogSearchButtonNormalBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonNormalBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonNormalBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonNormalBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonNormalBorderColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonNormalBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonHoverBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonHoverBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonHoverBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonHoverTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonHoverTextColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonHoverTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonHoverBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonHoverBorderColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonHoverBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonPressedBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonPressedBackgroundColorProperty = BindableProperty.Create("SearchSearchClearButtonPressedBackgroundColor", typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#261C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonPressedTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonPressedTextColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonPressedTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonPressedBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonPressedBorderColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonPressedBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#001C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonDisabledBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonDisabledBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonDisabledBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogSearchButtonDisabledBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogSearchButtonDisabledBorderColorProperty = BindableProperty.Create(nameof(SearchDialogSearchButtonDisabledBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);


        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonNormalBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonNormalBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonNormalBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonNormalBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonNormalBorderColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonNormalBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonHoverBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonHoverBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonHoverBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonHoverTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonHoverTextColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonHoverTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonHoverBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonHoverBorderColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonHoverBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonPressedBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonPressedBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonPressedBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#261C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonPressedTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonPressedTextColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonPressedTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonPressedBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonPressedBorderColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonPressedBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#001C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonDisabledBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonDisabledBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonDisabledBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonDisabledTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonDisabledTextColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonDisabledTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#611C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogPreviousSearchButtonDisabledBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogPreviousSearchButtonDisabledBorderColorProperty = BindableProperty.Create(nameof(SearchDialogPreviousSearchButtonDisabledBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonNormalBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonNormalBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonNormalBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonNormalBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonNormalBorderColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonNormalBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonHoverBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonHoverBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonHoverBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonHoverTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonHoverTextColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonHoverTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonHoverBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonHoverBorderColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonHoverBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#1449454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonPressedBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonPressedBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonPressedBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#261C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonPressedTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonPressedTextColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonPressedTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonPressedBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonPressedBorderColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonPressedBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#001C1B1E"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonDisabledBackgroundColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonDisabledBackgroundColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonDisabledBackgroundColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonDisabledTextColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonDisabledTextColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonDisabledTextColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#611C1B1F"), BindingMode.OneWay);

        /// <summary>
        /// Identifies the SearchDialogNextSearchButtonDisabledBorderColorProperty bindable property.
        /// </summary>
        private static readonly BindableProperty SearchDialogNextSearchButtonDisabledBorderColorProperty = BindableProperty.Create(nameof(SearchDialogNextSearchButtonDisabledBorderColor), typeof(Color), typeof(SearchDialog),
            Color.FromArgb("#00000000"), BindingMode.OneWay);
    }
}
