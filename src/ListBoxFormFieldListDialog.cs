/*
 * Shows a list box PDF form field's options as an overlay: a dimmed backdrop with a centered card
 * that holds an SfListView of rows and a Cancel/OK button row. The constructor wraps each option
 * in a FormListItem whose checked flag comes from the field's existing selection. Rows use check
 * boxes when the field is multi-select and radio buttons otherwise, two-way bound to IsChecked.
 * Tap and property-change handlers keep those flags consistent, and single-select exclusivity is
 * enforced in code. OK writes the checked titles back to SelectedItems, and both buttons raise
 * CloseRequested so the host can remove the dialog.
 */
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
using System.Collections.ObjectModel;
using Syncfusion.Maui.Buttons;
using Microsoft.Maui.Controls.Shapes;
using Border = Microsoft.Maui.Controls.Border;
using CheckBox = Microsoft.Maui.Controls.CheckBox;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// represent the class for ListBox dialog of the PdfViewer
    /// </summary>
    internal class ListBoxFormFieldListDialog : Grid, IThemeElement
    {
        #region Fields

        /// <summary>
        /// Change the listbox form field
        /// </summary>
        internal Command OKCommand;

        /// <summary>
        /// List box form field
        /// </summary>
        private ListBoxFormField listBoxField;

        /// <summary>
        /// The sf listView instance holder
        /// </summary>
        private SfListView listView;

        /// <summary>
        /// The list that holds list to populate in sfListView
        /// </summary>
        private List<FormListItem> listSource;

        /// <summary>
        /// The maximum height range of the dialog
        /// </summary>
        private double maximumDialogHeight;

        /// <summary>
        /// represent the reference for list item height
        /// </summary>
        private const int listItemHeight = 20;

        /// <summary>
        /// represent the reference for padding value
        /// </summary>
        private const int paddingValue = 24;

        #endregion

        #region Property

        /// <summary>
        /// Each property below is a read-only getter over a private bindable property declared
        /// further down. The value is the bindable default unless a theme resource linked in
        /// OnControlThemeChanged supplies one. The constructor and CreateOptions read these values
        /// once and copy them into controls, so a later change does not restyle a dialog that is
        /// already built.
        /// </summary>
        internal Color ListBoxDialogContainerBackgroundColor
        {
            get => (Color)GetValue(ListBoxDialogContainerBackgroundColorProperty);
        }

        /// <summary>
        /// Stored as a single double. The constructor turns it into a uniform CornerRadius for all
        /// four corners of the card's RoundRectangle outline; the default is 24.
        /// </summary>
        internal double ListBoxDialogContainerCornerRadius
        {
            get => (double)GetValue
                           (ListBoxDialogContainerCornerRadiusProperty);
        }

        /// <summary>
        /// Used only in single-select mode, where the row label's text color marks the chosen radio
        /// button. Multi-select rows never set the label color from these properties.
        /// </summary>
        internal Color ListBoxDialogListNormalTextColor
        {
            get => (Color)GetValue
                           (ListBoxDialogListNormalTextColorProperty);
        }

        /// <summary>
        /// Paired with ListBoxDialogListNormalTextColor. RadioButton_PropertyChanged switches a
        /// label between the two whenever its radio button's IsChecked flips.
        /// </summary>
        internal Color ListBoxDialogListSelectedTextColor
        {
            get => (Color)GetValue
                           (ListBoxDialogListSelectedTextColorProperty);
        }

        /// <summary>
        /// Used only in multi-select mode, as the check box Color while it is unchecked.
        /// CheckBox_PropertyChanged swaps it for the selected color when the box is ticked.
        /// </summary>
        internal Color ListBoxDialogListNormalCheckBoxColor
        {
            get => (Color)GetValue
                           (ListBoxDialogListNormalCheckBoxColorProperty);
        }

        internal Color ListBoxDialogListSelectedCheckBoxColor
        {
            get => (Color)GetValue
                           (ListBoxDialogListSelectedCheckBoxColorProperty);
        }

        /// <summary>
        /// OK button styling comes in four visual states (normal, hover, pressed, disabled) for
        /// text, background, border color and border thickness, plus one font size and one corner
        /// radius. CreateOptions copies each value onto the matching MaterialTextButton property.
        /// </summary>
        internal Color OkButtonTextColor
        {
            get => (Color)GetValue(OkButtonTextColorProperty);
        }

        internal Color OkButtonHoverTextColor
        {
            get => (Color)GetValue
                           (OkButtonHoverTextColorProperty);
        }

        internal Color OkButtonPressedTextColor
        {
            get => (Color)GetValue(OkButtonPressedTextColorProperty);
        }

        internal Color OkButtonDisabledTextColor
        {
            get => (Color)GetValue(OkButtonDisabledTextColorProperty);
        }

        internal Color OkButtonBorderColor
        {
            get
            {
                return (Color)GetValue(OkButtonBorderColorProperty);
            }
        }

        internal Color OkButtonHoverBorderColor
        {
            get
            {
                return (Color)GetValue(OkButtonHoverBorderColorProperty);
            }
        }

        internal Color OkButtonPressedBorderColor
        {
            get
            {
                return (Color)GetValue(OkButtonPressedBorderColorProperty);
            }
        }

        internal Color OkButtonDisabledBorderColor
        {
            get
            {
                return (Color)
                       GetValue(OkButtonDisabledBorderColorProperty);
            }
        }

        /// <summary>
        /// Border thicknesses default to 0 for every state. With the transparent default border
        /// colors, the buttons draw no visible outline unless a theme sets both values.
        /// </summary>
        internal double OkButtonBorderThickness
        {
            get
            {
                return (double)GetValue(OkButtonBorderThicknessProperty);
            }
        }

        internal double OkButtonHoverBorderThickness
        {
            get
            {
                return (double)
                       GetValue(OkButtonHoverBorderThicknessProperty);
            }
        }

        internal double OkButtonPressedBorderThickness
        {
            get
            {
                return (double)GetValue
                               (OkButtonPressedBorderThicknessProperty);
            }
        }

        internal double OkButtonDisabledBorderThickness
        {
            get
            {
                return (double)
                       GetValue(OkButtonDisabledBorderThicknessProperty);
            }
        }

        internal Color OkButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue(OkButtonBackgroundColorProperty);
            }
        }

        internal Color OkButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue(OkButtonHoverBackgroundColorProperty);
            }
        }

        internal Color OkButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue
                               (OkButtonPressedBackgroundColorProperty);
            }
        }

        internal Color OkButtonDisabledBackgroundColor
        {
            get
            {
                return (Color)GetValue
                               (OkButtonDisabledBackgroundColorProperty);
            }
        }

        /// <summary>
        /// Copied only to NormalFontSize. CreateTextButton also sets FontSize 14 directly, which is
        /// the same value as this property's default.
        /// </summary>
        internal double OkButtonFontSize
        {
            get
            {
                return (double)GetValue(OkButtonFontSizeProperty);
            }
        }

        /// <summary>
        /// Default 20; copied to the OK button's NormalCornerRadius.
        /// </summary>
        internal double OkButtonCornerRadius
        {
            get
            {
                return (double)GetValue(OkButtonCornerRadiusProperty);
            }
        }

        /// <summary>
        /// The Cancel button properties mirror the OK set one for one, with matching defaults. They
        /// are copied onto the Cancel MaterialTextButton in CreateOptions.
        /// </summary>
        internal Color CancelButtonTextColor
        {
            get => (Color)GetValue(CancelButtonTextColorProperty);
        }

        internal Color CancelButtonHoverTextColor
        {
            get => (Color)GetValue(CancelButtonHoverTextColorProperty);
        }

        internal Color CancelButtonPressedTextColor
        {
            get => (Color)GetValue
                           (CancelButtonPressedTextColorProperty);
        }

        internal Color CancelButtonDisabledTextColor
        {
            get => (Color)
                   GetValue(CancelButtonDisabledTextColorProperty);
        }

        internal Color CancelButtonBorderColor
        {
            get
            {
                return (Color)GetValue(CancelButtonBorderColorProperty);
            }
        }

        internal Color CancelButtonHoverBorderColor
        {
            get
            {
                return (Color)
                       GetValue(CancelButtonHoverBorderColorProperty);
            }
        }

        internal Color CancelButtonPressedBorderColor
        {
            get
            {
                return (Color)GetValue
                               (CancelButtonPressedBorderColorProperty);
            }
        }

        internal Color CancelButtonDisabledBorderColor
        {
            get
            {
                return (Color)
                       GetValue(CancelButtonDisabledBorderColorProperty);
            }
        }

        internal double CancelButtonBorderThickness
        {
            get
            {
                return (double)GetValue
                               (CancelButtonBorderThicknessProperty);
            }
        }

        internal double CancelButtonHoverBorderThickness
        {
            get
            {
                return (double)
                       GetValue(CancelButtonHoverBorderThicknessProperty);
            }
        }

        internal double CancelButtonPressedBorderThickness
        {
            get
            {
                return (double)GetValue
                               (CancelButtonPressedBorderThicknessProperty);
            }
        }

        internal double CancelButtonDisabledBorderThickness
        {
            get
            {
                return (double)GetValue
                               (CancelButtonDisabledBorderThicknessProperty);
            }
        }

        internal Color CancelButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue
                               (CancelButtonBackgroundColorProperty);
            }
        }

        internal Color CancelButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue
                               (CancelButtonHoverBackgroundColorProperty);
            }
        }

        internal Color CancelButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue
                               (CancelButtonPressedBackgroundColorProperty);
            }
        }

        internal Color CancelButtonDisabledBackgroundColor
        {
            get
            {
                return (Color)
                       GetValue
                           (CancelButtonDisabledBackgroundColorProperty);
            }
        }

        internal double CancelButtonFontSize
        {
            get
            {
                return (double)
                       GetValue(CancelButtonFontSizeProperty);
            }
        }

        internal double CancelButtonCornerRadius
        {
            get
            {
                return (double)GetValue
                               (CancelButtonCornerRadiusProperty);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ListBoxFormFieldListDialog"/> class.
        /// </summary>
        /// <param name="listBoxFormField">ListBox form field</param>
        /// <param name="dialogHeight">Total height of the dialog</param>
        /// <param name="toolbarHeight">Height of the toolbar</param>
        /// <param name="navigationToolbarHeight">Height of the navigation toolbar</param>
        internal ListBoxFormFieldListDialog(
            ListBoxFormField
                listBoxFormField,
            double
                dialogHeight,
            double
                toolbarHeight,
            double
                navigationToolbarHeight)
        {
            // Runs before any property getter is read. It hooks this element into the theme
            // resources, so any themed values it supplies are in place when the constructor copies
            // colors and radii into controls.
            this.ApplyDynamicStyles();
            // Kept for the dialog's whole lifetime. Item building, the choice between check box
            // and radio button, tap handling and ExecuteOkCommand all read it.
            this.listBoxField = listBoxFormField;

            // Added first so it sits beneath the dialog card. As a child of the root Grid with no
            // row or column set, it fills the whole overlay and dims the content behind at half
            // opacity.
            Grid semiTransparentGrid = new Grid
            {
                BackgroundColor = Colors.Black,
                Opacity = 0.5
            };
            this.Children.Add(semiTransparentGrid);

            // The centered card. Its corner radius and background are copied once from the
            // theme-backed properties, not bound to them.
            Border dialogBorder = new Border
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                StrokeShape = new RoundRectangle
                { CornerRadius = new CornerRadius(this.ListBoxDialogContainerCornerRadius)},
                BackgroundColor = this.ListBoxDialogContainerBackgroundColor
            };

            // Inner grid with 24 units of padding on every side and a fixed width of 300. Its
            // height is set further down from the list and button-row heights.
            Grid dialogGrid = new Grid
            {
                Padding = paddingValue,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 300
            };

            // A wrapper grid, so the list's height can be capped through this grid's HeightRequest
            // without sizing the SfListView directly.
            Grid listViewgrid = new Grid();
            this.listView = new SfListView();

            // The list's own selection highlight is hidden because each row shows its checked
            // state with a check box or radio button.
            this.listView.SelectionBackground = Colors.Transparent;
            // A tap anywhere on a row goes through ListView_ItemTapped, which flips IsChecked on
            // the bound FormListItem. The two-way bindings then update the control.
            this.listView.ItemTapped += this.ListView_ItemTapped;
            // One FormListItem per option, in the same order as listBoxField.Items.
            // ExecuteOkCommand later reads this list, not the ListView, to collect checked titles.
            this.listSource = new List<FormListItem>();
            // Items is walked by position. An empty option list leaves listSource empty, and the
            // list height computed below becomes 0.
            for (int i = 0; i < this.listBoxField.Items.Count(); i++)
            {
                var item = this.listBoxField.Items[i];
                // With no SelectedItems collection, every row starts unchecked. Otherwise a row
                // starts checked when its option value is in that collection, so repeated option
                // values all start checked together.
                bool check = false;
                if (this.listBoxField.SelectedItems != null)
                {
                    check = this.listBoxField.SelectedItems.Contains(item);
                }

                var formItem = new FormListItem(item, check);
                // Subscribed after the item is built with its starting flag, so preselected items
                // do not trigger the single-select logic during construction. Only later changes
                // do.
                formItem.PropertyChanged += this.FormListItem_PropertyChanged;
                this.listSource.Add(formItem);
            }

            // ItemsSource is a List<T>, which raises no collection-change notifications, so the
            // set of rows is fixed at construction. Later changes flow only through each item's
            // IsChecked.
            this.listView.ItemsSource = this.listSource;
            // Each row slot is 40 units tall (twice listItemHeight), while the row layout inside
            // the template asks for 20. The same 40 is used below to size the list.
            this.listView.ItemSize = (double)listItemHeight * 2;

            // The list view evaluates this template per row. IsMultiSelect is checked inside it,
            // so every row of one dialog uses the same kind of control.
            this.listView.ItemTemplate = new DataTemplate(() =>
            {
                ViewCell viewCell = new ViewCell();
                // Row layout: the selection control first, then the title label, 1 unit apart. The
                // PropertyChanged handlers find the label by walking this layout's children, so
                // the control and label must remain direct siblings here.
                HorizontalStackLayout itemLayout = new HorizontalStackLayout()
                {
                    Spacing = 1,
                    HeightRequest = listItemHeight
                };

                // NoWrap keeps long option titles on a single line so they fit the fixed row
                // height.
                var label = new Label()
                {
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalTextAlignment = TextAlignment.Center
                };

                if (this.listBoxField.IsMultiSelect)
                {
                    // Multi-select row: a check box whose IsChecked is two-way bound to
                    // FormListItem.IsChecked. Toggling the box updates the item, and tapping the
                    // row (ListView_ItemTapped) updates the box.
                    var item = new CheckBox()
                    {
                        BackgroundColor = Colors.Transparent
                    };
                    item.SetBinding(CheckBox.IsCheckedProperty, BindingHelper.CreateBinding<FormListItem, bool>("IsChecked", viewModel => viewModel.IsChecked, (viewModel, value) => viewModel.IsChecked = value, BindingMode.TwoWay));
                    // Sets the check box's accessibility text from the item title each time a
                    // FormListItem is bound to it.
                    item.BindingContextChanged += this.CheckBox_BindingContextChanged;
                    item.PropertyChanged += this.CheckBox_PropertyChanged;
                    // This reflects IsChecked at the moment the template runs. Once the binding
                    // delivers the item's value, CheckBox_PropertyChanged recolors the box to
                    // match.
                    if (item.IsChecked)
                    {
                        item.Color = this.ListBoxDialogListSelectedCheckBoxColor;
                    }
                    else
                    {
                        item.Color = this.ListBoxDialogListNormalCheckBoxColor;
                    }

                    itemLayout.Add(item);
                }
                else
                {
                    // Single-select row: a radio button, two-way bound the same way. Exclusivity
                    // between rows does not rely on the radio buttons;
                    // FormListItem_PropertyChanged unchecks every other item.
                    var item = new RadioButton()
                    {
                        BackgroundColor = Colors.Transparent,
                        VerticalOptions = LayoutOptions.Center
                    };

                    item.BindingContextChanged += this.RadioButton_BindingContextChanged;
                    item.SetBinding(RadioButton.IsCheckedProperty, BindingHelper.CreateBinding<FormListItem, bool>("IsChecked", viewModel => viewModel.IsChecked, (viewModel, value) => viewModel.IsChecked = value, BindingMode.TwoWay));
                    // Keeps the neighbouring label's text color in step with this radio button's
                    // checked state.
                    item.PropertyChanged += this.RadioButton_PropertyChanged;

                    // Sets the initial label color from IsChecked as it stands when the template
                    // runs. RadioButton_PropertyChanged corrects it once the binding supplies the
                    // real value.
                    if (item.IsChecked)
                    {
                        label.TextColor = this.ListBoxDialogListSelectedTextColor;
                    }
                    else
                    {
                        label.TextColor = this.ListBoxDialogListNormalTextColor;
                    }

                    itemLayout.Add(item);
                }

                // One-way binding of the label text to the item's Title, which is also the value
                // ExecuteOkCommand writes back on OK.
                label.SetBinding(Label.TextProperty, BindingHelper.CreateBinding<FormListItem, string>("Title", viewModel => viewModel.Title));
                itemLayout.Add(label);

                viewCell.View = itemLayout;
                return viewCell;
            });

            // The button row, 40 units tall and right-aligned. Its height is part of both the
            // maximum list height and the final card height below.
            HorizontalStackLayout horizontalStackLayout = new HorizontalStackLayout()
            {
                HeightRequest = (double)listItemHeight * 2,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
            };

            // CreateOptions returns Cancel then OK, so in this right-aligned row Cancel sits to
            // the left of OK.
            List<Button> horizontalStackLayoutElements = this.CreateOptions();
            foreach (Button Element in horizontalStackLayoutElements)
            {
                Element.HorizontalOptions = LayoutOptions.End;
                horizontalStackLayout.Children.Add(Element);
            }

            // Row 1 of dialogGrid is the fixed 40-unit row added below; row 0 is the star row that
            // holds the list.
            Grid.SetRow(horizontalStackLayout, 1);

            // Height needed to show every row without scrolling: option count times the 40-unit
            // row size. For example, 5 options give 200.
            double minimumDialogHeight = this.listBoxField.Items.Count() * this.listView.ItemSize;

            // Space left for the list: the given height minus both toolbars, the 40-unit button
            // row, and 48 for top and bottom padding. Example: 800 - 56 - 56 - 40 - 48 = 600.
            this.maximumDialogHeight = dialogHeight
                                       - toolbarHeight
                                       - navigationToolbarHeight
                                       - horizontalStackLayout.HeightRequest
                                       - (double)(paddingValue * 2);
            // The list takes the smaller of the two heights. With 5 options (200) and 600
            // available, it asks for 200. With 20 options (800), it is capped at 600 and the
            // SfListView scrolls within that height.
            if (this.maximumDialogHeight > minimumDialogHeight)
            {
                listViewgrid.HeightRequest = minimumDialogHeight;
            }
            else
            {
                listViewgrid.HeightRequest = this.maximumDialogHeight;
            }

            Grid.SetRow(listViewgrid, 0);
            // The star row takes the list grid. The second row is fixed at 40 to match the button
            // row's HeightRequest.
            dialogGrid.AddRowDefinition(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            dialogGrid.AddRowDefinition(new RowDefinition() { Height = 40 });

            dialogGrid.Children.Add(horizontalStackLayout);

            listViewgrid.Children.Add(this.listView);

            dialogGrid.Children.Add(listViewgrid);
            // Card height is the list height plus the 40-unit button row plus 48 of padding. With
            // a 200-unit list the card asks for 288, matching the amounts subtracted when
            // computing maximumDialogHeight.
            dialogGrid.HeightRequest = listViewgrid.HeightRequest
                                       + horizontalStackLayout.HeightRequest
                                       + (double)(paddingValue * 2);
            dialogBorder.Content = dialogGrid;
            // Added after the backdrop so the card is drawn above it.
            this.Children.Add(dialogBorder);
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += this.TapGestureRecognizer_Tapped;
            this.GestureRecognizers.Add(tapGestureRecognizer);
        }

        #endregion

        #region Event

        /// <summary>
        /// Raised by Close after OK or Cancel. The dialog does not remove itself from the visual
        /// tree, so the code that shows it must subscribe and take it down.
        /// </summary>
        internal event EventHandler<EventArgs>? CloseRequested;

        #endregion

        #region MethodHandler

        /// <summary>
        /// Recolors a check box when its IsChecked changes. It acts only when the box's parent is a
        /// HorizontalStackLayout, which is the row layout built by the item template.
        /// </summary>
        private void CheckBox_PropertyChanged(
            object?
                sender,
            System.ComponentModel.PropertyChangedEventArgs
                e)
        {
            // Only IsChecked changes matter; other property changes on the check box are ignored.
            if (e.PropertyName == "IsChecked")
            {
                if (sender is CheckBox checkBox &&
                    checkBox.Parent is HorizontalStackLayout
                        horizontalStackLayout)
                {
                    // The color is applied once per Label found in the row. The template puts
                    // exactly one label in each row, so the box is recolored once.
                    foreach (View item in horizontalStackLayout.Children)
                    {
                        if (item is Label label1)
                        {
                            if (checkBox.IsChecked)
                            {
                                checkBox.Color = this.ListBoxDialogListSelectedCheckBoxColor;
                            }
                            else
                            {
                                checkBox.Color = this.ListBoxDialogListNormalCheckBoxColor;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of CheckBox_PropertyChanged for single-select rows. It recolors the row's
        /// label text instead of the control itself.
        /// </summary>
        private void RadioButton_PropertyChanged(
            object?
                sender,
            System.ComponentModel.PropertyChangedEventArgs
                e)
        {
            if (e.PropertyName == "IsChecked")
            {
                // Like the check box handler, it relies on the row layout being the control's
                // direct parent.
                if (sender is RadioButton radioButton &&
                    radioButton
                        .Parent is
                        HorizontalStackLayout
                            horizontalStackLayout)
                {
                    foreach (View item in horizontalStackLayout.Children)
                    {
                        if (item is Label label1)
                        {
                            if (radioButton.IsChecked)
                            {
                                label1.TextColor = this.ListBoxDialogListSelectedTextColor;
                            }
                            else
                            {
                                label1.TextColor = this.ListBoxDialogListNormalTextColor;
                            }
                        }
                    }
                }
            }
        }

        private void TapGestureRecognizer_Tapped	(object? sender, TappedEventArgs e)
        {
        }

        /// <summary>
        /// Runs whenever the radio button is bound to a new item. It passes the item's Title as the
        /// accessibility text, an empty second argument, and no heading level.
        /// </summary>
        private void RadioButton_BindingContextChanged(object? sender, EventArgs e)
        {
            if (sender is RadioButton radioButton && radioButton.BindingContext is FormListItem listItem)
            {
                radioButton.SetAccessibility(listItem.Title, "", SemanticHeadingLevel.None);
            }
        }

        /// <summary>
        /// Same as RadioButton_BindingContextChanged, applied to the check boxes in multi-select
        /// rows.
        /// </summary>
        private void CheckBox_BindingContextChanged(object? sender, EventArgs e)
        {
            if (sender is CheckBox checkBox && checkBox.BindingContext is FormListItem listItem)
            {
                checkBox.SetAccessibility(listItem.Title, "", SemanticHeadingLevel.None);
            }
        }

        /// <summary>
        /// Listens to every FormListItem in listSource. It reacts to any property change, but acts
        /// only when the sender is now checked and the field is single-select.
        /// </summary>
        private void FormListItem_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is FormListItem viewModel && viewModel.IsChecked)
            {
                if (this.listBoxField != null && !this.listBoxField.IsMultiSelect)
                {
                    // Unchecks every other item and records the checked one as the list's
                    // CurrentItem, which ExecuteOkCommand reads. Example: A is checked and the
                    // user taps C; C becomes true, A and B are set false, and CurrentItem becomes
                    // C.
                    foreach (var item in this.listSource)
                    {
                        if (item != viewModel)
                        {
                            // Setting an item to false re-enters this handler for that item. The
                            // IsChecked test at the top stops it immediately, so no cascade
                            // follows.
                            item.IsChecked = false;
                        }
                        else
                        {
                            // CurrentItem is where the single chosen item is kept for
                            // ExecuteOkCommand. In single-select mode the checked flags themselves
                            // are not read there.
                            this.listView.CurrentItem = item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called for a tap on any row. The data item is cast directly to FormListItem, the type of
        /// every entry placed in ItemsSource.
        /// </summary>
        private void ListView_ItemTapped(object? sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
        {
            var item = (FormListItem)e.DataItem;
            if (this.listBoxField != null && this.listBoxField.IsMultiSelect)
            {
                // Multi-select: each tap toggles the row, and the two-way binding carries the
                // change to the check box.
                item.IsChecked = !item.IsChecked;
            }
            else
            {
                // Single-select: a tap only ever checks, so tapping the chosen row again leaves it
                // chosen. FormListItem_PropertyChanged then unchecks the rest.
                item.IsChecked = true;
            }
        }

        /// <summary>
        /// Builds the two action buttons in display order, Cancel then OK. Each is styled from the
        /// theme-backed properties as they stand at the moment of the call.
        /// </summary>
        private List<Button> CreateOptions()
        {
            // The label text comes from the localized "Cancel" resource string.
            Button cancelButton = this.CreateTextButton(SfPdfViewerResources.GetLocalizedString("Cancel"));
            // Cancel is wired through a Clicked handler, while OK goes through OKCommand.
            cancelButton.Clicked += this.CancelButton_Clicked;
            // CreateTextButton returns a MaterialTextButton, so this branch runs. Every
            // state-specific color, thickness, font size and radius is copied by assignment, not
            // bound.
            if (cancelButton is MaterialTextButton cancelTextButton)
            {
                cancelTextButton.NormalTextColor = this.CancelButtonTextColor;
                cancelTextButton.HoverTextColor = this.CancelButtonHoverTextColor;
                cancelTextButton.PressedTextColor = this.CancelButtonPressedTextColor;
                cancelTextButton.DisabledTextColor = this.CancelButtonDisabledTextColor;
                cancelTextButton.NormalBackgroundColor = this.CancelButtonBackgroundColor;
                cancelTextButton.HoverBackgroundColor = this.CancelButtonHoverBackgroundColor;
                cancelTextButton.PressedBackgroundColor = this.CancelButtonPressedBackgroundColor;
                cancelTextButton.DisabledBackgroundColor = this.CancelButtonDisabledBackgroundColor;
                cancelTextButton.NormalBorderColor = this.CancelButtonBorderColor;
                cancelTextButton.HoverBorderColor = this.CancelButtonHoverBorderColor;
                cancelTextButton.PressedBorderColor = this.CancelButtonPressedBorderColor;
                cancelTextButton.DisabledBorderColor = this.CancelButtonDisabledBorderColor;
                cancelTextButton.NormalBorderThickness = this.CancelButtonBorderThickness;
                cancelTextButton.HoverBorderThickness = this.CancelButtonHoverBorderThickness;
                cancelTextButton.PressedBorderThickness = this.CancelButtonPressedBorderThickness;
                cancelTextButton.DisabledBorderThickness = this.CancelButtonDisabledBorderThickness;
                cancelTextButton.NormalFontSize = this.CancelButtonFontSize;
                cancelTextButton.NormalCornerRadius = this.CancelButtonCornerRadius;
            }

            Button okButton = this.CreateTextButton(SfPdfViewerResources.GetLocalizedString("Ok"));
            // Exposed as an internal field so other code can run the same OK action as the button.
            // Its CanExecute delegate returns true on every call.
            this.OKCommand = new Command(
                this
                    .ExecuteOkCommand,
                () =>
                {
                    bool isValid = true;
                    return isValid;
                });
            // Binding a Command instead of a Clicked handler ties the button's enabled state to
            // the command's CanExecute.
            okButton.Command = this.OKCommand;
            // Same copy pattern as the Cancel button, using the OK property set.
            if (okButton is MaterialTextButton okTextButton)
            {
                okTextButton.NormalTextColor = this.OkButtonTextColor;
                okTextButton.HoverTextColor = this.OkButtonHoverTextColor;
                okTextButton.PressedTextColor = this.OkButtonPressedTextColor;
                okTextButton.DisabledTextColor = this.OkButtonDisabledTextColor;
                okTextButton.NormalBackgroundColor = this.OkButtonBackgroundColor;
                okTextButton.HoverBackgroundColor = this.OkButtonHoverBackgroundColor;
                okTextButton.PressedBackgroundColor = this.OkButtonPressedBackgroundColor;
                okTextButton.DisabledBackgroundColor = this.OkButtonDisabledBackgroundColor;
                okTextButton.NormalBorderColor = this.OkButtonBorderColor;
                okTextButton.HoverBorderColor = this.OkButtonHoverBorderColor;
                okTextButton.PressedBorderColor = this.OkButtonPressedBorderColor;
                okTextButton.DisabledBorderColor = this.OkButtonDisabledBorderColor;
                okTextButton.NormalBorderThickness = this.OkButtonBorderThickness;
                okTextButton.HoverBorderThickness = this.OkButtonHoverBorderThickness;
                okTextButton.PressedBorderThickness = this.OkButtonPressedBorderThickness;
                okTextButton.DisabledBorderThickness = this.OkButtonDisabledBorderThickness;
                okTextButton.NormalFontSize = this.OkButtonFontSize;
                okTextButton.NormalCornerRadius = this.OkButtonCornerRadius;
            }

            // The order matters: the constructor adds these buttons to the right-aligned row in
            // this sequence.
            return new List<Button> { cancelButton, okButton };
        }

        /// <summary>
        /// Writes the dialog's checked state back to the form field, then closes on every path.
        /// </summary>
        private void ExecuteOkCommand()
        {
            // Without a field there is nothing to write, so the dialog just closes.
            if (this.listBoxField == null)
            {
                this.Close();
                return;
            }

            if (this.listBoxField.IsMultiSelect)
            {
                // A new collection replaces SelectedItems wholesale, holding the checked titles in
                // listSource order. If nothing is checked, the field receives an empty collection,
                // not null.
                var newList = new ObservableCollection<string>();
                foreach (var item in this.listSource)
                {
                    if (item.IsChecked)
                    {
                        newList.Add(item.Title);
                    }
                }

                // The stored strings are the same Titles that were bound to the row labels, so the
                // field receives what the user saw.
                this.listBoxField.SelectedItems = newList;
            }
            else
            {
                // Single-select reads the CurrentItem tracked by FormListItem_PropertyChanged.
                // When CurrentItem is not a FormListItem, SelectedItems is left unchanged.
                if (this.listView.CurrentItem is FormListItem item)
                {
                    // Even in single-select mode, the selection is stored as a one-element
                    // collection.
                    var newList = new ObservableCollection<string>();
                    newList.Add(item.Title);
                    this.listBoxField.SelectedItems = newList;
                }
            }

            // Close the ListBox form field dialog after OkCommand
            this.Close();
        }

        /// <summary>
        /// Cancel discards any checking done in the dialog, because the FormListItem flags are
        /// never written to the field on this path.
        /// </summary>
        private void CancelButton_Clicked(object? sender, EventArgs e)
        {
            // Resets the Cancel button's style before the dialog is closed.
            this.ResetButtonStyleOnClose(sender);
            this.Close();
        }

        /// <summary>
        /// Takes the event sender. Anything that is not a MaterialButton, including null, is
        /// ignored.
        /// </summary>
        protected void ResetButtonStyleOnClose(object? e)
        {
            if (e != null && e is MaterialButton cancelButton)
            {
                cancelButton.ResetStyleOnDisappearing();
            }
        }

        // Closing the Form field ListBox
        private void Close()
        {
            // Closing only raises CloseRequested. With no subscriber, nothing happens and the
            // dialog stays visible.
            this.CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Create a text based button with the specified text.
        /// </summary>
        /// <param name="text">Text for the button.</param>
        /// <returns>Text based button.</returns>
        internal Button CreateTextButton(string text)
        {
            // Font size 14 and the "MauiMaterialAssets" family are set directly here.
            // CreateOptions later applies the theme font-size property through NormalFontSize.
            var textButton = new MaterialTextButton
            {
                Text = text,
                FontSize = 14,
                FontFamily = "MauiMaterialAssets"
            };
            // Returned as Button so callers can put it in a Button list. CreateOptions
            // pattern-matches it back to MaterialTextButton to reach the state styling.
            return textButton;
        }
        #endregion

        #region Theme

        private void ApplyDynamicStyles()
        {
            // Registers this element with the theme system under the "SfPdfViewerTheme" key.
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        #endregion

        #region BindableProperty

        /// <summary>
        /// The bindable properties below hold the styling defaults. Each is private, read through
        /// its matching getter, and linked to a theme resource key in OnControlThemeChanged.
        /// </summary>
        private static readonly BindableProperty ListBoxDialogContainerBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "ListBoxDialogContainerBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromArgb(
                                                  "#F3EDF7"));

        /// <summary>
        /// Default 24 for the card corners. It equals the padding constant numerically but is a
        /// separate value.
        /// </summary>
        private static readonly BindableProperty ListBoxDialogContainerCornerRadiusProperty =
                                          BindableProperty.Create(
                                              "ListBoxDialogContainerCornerRadius",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              24d);

        /// <summary>
        /// The four list color defaults are all black, so checked and unchecked rows look alike
        /// unless a theme supplies different colors.
        /// </summary>
        private static readonly BindableProperty ListBoxDialogListNormalTextColorProperty =
                                          BindableProperty.Create(
                                              "ListBoxDialogListNormalTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Black);

        private static readonly BindableProperty ListBoxDialogListSelectedTextColorProperty =
                                          BindableProperty.Create(
                                              "ListBoxDialogListSelectedTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Black);

        private static readonly BindableProperty ListBoxDialogListNormalCheckBoxColorProperty =
                                          BindableProperty.Create(
                                              "ListBoxDialogListNormalCheckBoxColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Black);

        private static readonly BindableProperty ListBoxDialogListSelectedCheckBoxColorProperty =
                                          BindableProperty.Create(
                                              "ListBoxDialogListSelectedCheckBoxColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Black);

        /// <summary>
        /// OK and Cancel text defaults share the same RGB channels. The hover and pressed
        /// backgrounds reuse those channels with small alpha values, so those backgrounds are only
        /// tinted.
        /// </summary>
        private static readonly BindableProperty OkButtonTextColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgb(
                                                  103,
                                                  80,
                                                  164));

        private static readonly BindableProperty OkButtonHoverTextColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonHoverTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgb(
                                                  103,
                                                  80,
                                                  164));

        private static readonly BindableProperty OkButtonPressedTextColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonPressedTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgb(
                                                  103,
                                                  80,
                                                  164));

        /// <summary>
        /// Disabled text uses its own channels with a partial alpha, given on the 0 to 255 integer
        /// scale that Color.FromRgba takes for int arguments.
        /// </summary>
        private static readonly BindableProperty OkButtonDisabledTextColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonDisabledTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgba(
                                                  28,
                                                  27,
                                                  31,
                                                  97));

        /// <summary>
        /// Every border color defaults to transparent and every border thickness to 0, so no border
        /// shows by default.
        /// </summary>
        private static readonly BindableProperty OkButtonBorderColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonBorderColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Transparent);

        private static readonly BindableProperty OkButtonHoverBorderColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonHoverBorderColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Transparent);

        private static readonly BindableProperty OkButtonPressedBorderColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonPressedBorderColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Transparent);

        private static readonly BindableProperty OkButtonDisabledBorderColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonDisabledBorderColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Transparent);

        private static readonly BindableProperty OkButtonBorderThicknessProperty =
                                          BindableProperty.Create(
                                              "OkButtonBorderThickness",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              0d);

        private static readonly BindableProperty OkButtonHoverBorderThicknessProperty =
                                          BindableProperty.Create(
                                              "OkButtonHoverBorderThickness",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              0d);

        private static readonly BindableProperty OkButtonPressedBorderThicknessProperty =
                                          BindableProperty.Create(
                                              "OkButtonPressedBorderThickness",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              0d);

        private static readonly BindableProperty OkButtonDisabledBorderThicknessProperty =
                                          BindableProperty.Create(
                                              "OkButtonDisabledBorderThickness",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              0d);

        private static readonly BindableProperty OkButtonBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors
                                                  .Transparent);

        private static readonly BindableProperty OkButtonHoverBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonHoverBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgba(
                                                  103,
                                                  80,
                                                  164,
                                                  20));

        private static readonly BindableProperty OkButtonPressedBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonPressedBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgba(
                                                  103,
                                                  80,
                                                  164,
                                                  31));

        private static readonly BindableProperty OkButtonDisabledBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "OkButtonDisabledBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors
                                                  .Transparent);

        /// <summary>
        /// The font size and corner radius defaults, 14 and 20, are the same for both buttons.
        /// </summary>
        private static readonly BindableProperty OkButtonFontSizeProperty =
                                          BindableProperty.Create(
                                              "OkButtonFontSize",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              14d);

        private static readonly BindableProperty OkButtonCornerRadiusProperty =
                                          BindableProperty.Create(
                                              "OkButtonCornerRadius",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              20d);

        /// <summary>
        /// The Cancel defaults match the OK defaults value for value.
        /// </summary>
        private static readonly BindableProperty CancelButtonTextColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgb(
                                                  103,
                                                  80,
                                                  164));

        private static readonly BindableProperty CancelButtonHoverTextColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonHoverTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgb(
                                                  103,
                                                  80,
                                                  164));

        private static readonly BindableProperty CancelButtonPressedTextColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonPressedTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgb(
                                                  103,
                                                  80,
                                                  164));

        private static readonly BindableProperty CancelButtonDisabledTextColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonDisabledTextColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgba(
                                                  28,
                                                  27,
                                                  31,
                                                  97));

        private static readonly BindableProperty CancelButtonBorderColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonBorderColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Transparent);

        private static readonly BindableProperty CancelButtonHoverBorderColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonHoverBorder",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Transparent);

        private static readonly BindableProperty CancelButtonPressedBorderColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonPressedBorderColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Transparent);

        private static readonly BindableProperty CancelButtonDisabledBorderColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonDisabledBorderColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors.Transparent);

        private static readonly BindableProperty CancelButtonBorderThicknessProperty =
                                          BindableProperty.Create(
                                              "CancelButtonBorderThickness",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              0d);

        private static readonly BindableProperty CancelButtonHoverBorderThicknessProperty =
                                          BindableProperty.Create(
                                              "CancelButtonHoverBorderThickness",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              0d);

        private static readonly BindableProperty CancelButtonPressedBorderThicknessProperty =
                                          BindableProperty.Create(
                                              "CancelButtonPressedBorderThickness",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              0d);

        private static readonly BindableProperty CancelButtonDisabledBorderThicknessProperty =
                                          BindableProperty.Create(
                                              "CancelButtonDisabledBorderThickness",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              0d);

        private static readonly BindableProperty CancelButtonBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors
                                                  .Transparent);

        private static readonly BindableProperty CancelButtonHoverBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonHoverBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgba(
                                                  103,
                                                  80,
                                                  164,
                                                  20));

        private static readonly BindableProperty CancelButtonPressedBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonPressedBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Color.FromRgba(
                                                  103,
                                                  80,
                                                  164,
                                                  31));

        private static readonly BindableProperty CancelButtonDisabledBackgroundColorProperty =
                                          BindableProperty.Create(
                                              "CancelButtonDisabledBackgroundColor",
                                              typeof(Color),
                                              typeof(ListBoxFormFieldListDialog),
                                              Colors
                                                  .Transparent);

        private static readonly BindableProperty CancelButtonFontSizeProperty =
                                          BindableProperty.Create(
                                              "CancelButtonFontSize",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              14d);

        private static readonly BindableProperty CancelButtonCornerRadiusProperty =
                                          BindableProperty.Create(
                                              "CancelButtonCornerRadius",
                                              typeof(double),
                                              typeof(ListBoxFormFieldListDialog),
                                              20d);

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Links every styling property to a theme resource key, so a value found under that
            // key overrides the default above. Controls already built keep the values that were
            // copied at construction.
            this.SetDynamicResource(ListBoxDialogContainerBackgroundColorProperty, "SfPdfViewerNormalDialogBackgroundColor");
            this.SetDynamicResource(ListBoxDialogContainerCornerRadiusProperty, "SfPdfViewerNormalDialogCornerRadius");
            this.SetDynamicResource(ListBoxDialogListNormalTextColorProperty, "SfPdfViewerNormalDialogListTextColor");
            this.SetDynamicResource(ListBoxDialogListSelectedTextColorProperty, "SfPdfViewerSelectedDialogListTextColor");
            this.SetDynamicResource(ListBoxDialogListNormalCheckBoxColorProperty, "SfPdfViewerNormalDialogNormalListCheckBoxColor");
            this.SetDynamicResource(ListBoxDialogListSelectedCheckBoxColorProperty, "SfPdfViewerNormalDialogSelectedListCheckBoxColor");
            // OK button keys follow a state prefix (Normal, Hover, Pressed, Disabled) for text,
            // background, border color and thickness, then font size and corner radius.
            this.SetDynamicResource(OkButtonTextColorProperty, "SfPdfViewerNormalDialogOkButtonTextColor");
            this.SetDynamicResource(OkButtonHoverTextColorProperty, "SfPdfViewerHoverDialogOkButtonTextColor");
            this.SetDynamicResource(OkButtonPressedTextColorProperty, "SfPdfViewerPressedDialogOkButtonTextColor");
            this.SetDynamicResource(OkButtonDisabledTextColorProperty, "SfPdfViewerDisabledDialogOkButtonTextColor");
            this.SetDynamicResource(OkButtonBackgroundColorProperty, "SfPdfViewerNormalDialogOkButtonBackgroundColor");
            this.SetDynamicResource(OkButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogOkButtonBackgroundColor");
            this.SetDynamicResource(OkButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogOkButtonBackgroundColor");
            this.SetDynamicResource(OkButtonDisabledBackgroundColorProperty, "SfPdfViewerDisabledDialogOkButtonBackgroundColor");
            this.SetDynamicResource(OkButtonBorderColorProperty, "SfPdfViewerNormalDialogOkButtonBorderColor");
            this.SetDynamicResource(OkButtonHoverBorderColorProperty, "SfPdfViewerHoverDialogOkButtonBorderColor");
            this.SetDynamicResource(OkButtonPressedBorderColorProperty, "SfPdfViewerPressedDialogOkButtonBorderColor");
            this.SetDynamicResource(OkButtonDisabledBorderColorProperty, "SfPdfViewerDisabledDialogOkButtonBorderColor");
            this.SetDynamicResource(OkButtonBorderThicknessProperty, "SfPdfViewerNormalDialogOkButtonBorderThickness");
            this.SetDynamicResource(OkButtonHoverBorderThicknessProperty, "SfPdfViewerHoverDialogOkButtonBorderThickness");
            this.SetDynamicResource(OkButtonPressedBorderThicknessProperty, "SfPdfViewerPressedDialogOkButtonBorderThickness");
            this.SetDynamicResource(OkButtonDisabledBorderThicknessProperty, "SfPdfViewerDisabledDialogOkButtonBorderThickness");
            this.SetDynamicResource(OkButtonFontSizeProperty, "SfPdfViewerNormalDialogOkButtonFontSize");
            this.SetDynamicResource(OkButtonCornerRadiusProperty, "SfPdfViewerNormalDialogOkButtonCornerRadius");
            // Cancel keys repeat the OK pattern, with "CancelButton" in place of "OkButton".
            this.SetDynamicResource(CancelButtonTextColorProperty, "SfPdfViewerNormalDialogCancelButtonTextColor");
            this.SetDynamicResource(CancelButtonHoverTextColorProperty, "SfPdfViewerHoverDialogCancelButtonTextColor");
            this.SetDynamicResource(CancelButtonPressedTextColorProperty, "SfPdfViewerPressedDialogCancelButtonTextColor");
            this.SetDynamicResource(CancelButtonDisabledTextColorProperty, "SfPdfViewerDisabledDialogCancelButtonTextColor");
            this.SetDynamicResource(CancelButtonBackgroundColorProperty, "SfPdfViewerNormalDialogCancelButtonBackgroundColor");
            this.SetDynamicResource(CancelButtonHoverBackgroundColorProperty, "SfPdfViewerHoverDialogCancelButtonBackgroundColor");
            this.SetDynamicResource(CancelButtonPressedBackgroundColorProperty, "SfPdfViewerPressedDialogCancelButtonBackgroundColor");
            this.SetDynamicResource(CancelButtonDisabledBackgroundColorProperty, "SfPdfViewerDisabledDialogCancelButtonBackgroundColor");
            this.SetDynamicResource(CancelButtonBorderColorProperty, "SfPdfViewerNormalDialogCancelButtonBorderColor");
            this.SetDynamicResource(CancelButtonHoverBorderColorProperty, "SfPdfViewerHoverDialogCancelButtonBorderColor");
            this.SetDynamicResource(CancelButtonPressedBorderColorProperty, "SfPdfViewerPressedDialogCancelButtonBorderColor");
            this.SetDynamicResource(CancelButtonDisabledBorderColorProperty, "SfPdfViewerDisabledDialogCancelButtonBorderColor");
            this.SetDynamicResource(CancelButtonBorderThicknessProperty, "SfPdfViewerNormalDialogCancelButtonBorderThickness");
            this.SetDynamicResource(CancelButtonHoverBorderThicknessProperty, "SfPdfViewerHoverDialogCancelButtonBorderThickness");
            this.SetDynamicResource(CancelButtonPressedBorderThicknessProperty, "SfPdfViewerPressedDialogCancelButtonBorderThickness");
            this.SetDynamicResource(CancelButtonDisabledBorderThicknessProperty, "SfPdfViewerDisabledDialogCancelButtonBorderThickness");
            this.SetDynamicResource(CancelButtonFontSizeProperty, "SfPdfViewerNormalDialogCancelButtonFontSize");
            this.SetDynamicResource(CancelButtonCornerRadiusProperty, "SfPdfViewerNormalDialogCancelButtonCornerRadius");
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }
        #endregion
    }
}
