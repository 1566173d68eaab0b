/*
 * Builds an overlay in which the user picks one entry of a combo box form field from a
 * radio-button list, then writes the choice back to the field. The constructor reads the
 * theme-backed bindable properties and adds a dimming layer. It sizes a rounded card so the list
 * fits the space the caller reports, and adds Cancel and OK buttons. Tapping a row or its radio
 * button sets IsChecked on a FormListItem; FormListItem_PropertyChanged unchecks the others and
 * makes that item the list view's CurrentItem, and ExecuteOkCommand copies its title into the
 * field. Both buttons end by raising CloseRequested, and removing the dialog is left to the
 * subscriber.
 */
using System.ComponentModel;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Themes;
using Color = Microsoft.Maui.Graphics.Color;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Derives from Grid, so the dimming layer and the dialog Border share one cell and cover the
    /// same area. The IThemeElement interface is met by the public OnControlThemeChanged and
    /// OnCommonThemeChanged methods at the end of the class.
    /// </summary>
    internal class ComboBoxFormFieldListDialog : Grid, IThemeElement
    {
        /// <summary>
        /// Created in CreateOptions and bound to the OK button. It stays null until the constructor
        /// has called CreateOptions. Its can-execute delegate returns true, so the command never
        /// disables the button.
        /// </summary>
        internal Command? OKCommand;

        /// <summary>
        /// Set once in the constructor. ExecuteOkCommand reads its CurrentItem, which
        /// FormListItem_PropertyChanged keeps pointing at the item checked most recently.
        /// </summary>
        private SfListView? listView;

        /// <summary>
        /// The field whose Items fill the list and whose SelectedItem is both read, to pre-check an
        /// entry, and written by ExecuteOkCommand.
        /// </summary>
        private ComboBoxFormField? comboBoxField;

        /// <summary>
        /// Holds one FormListItem per entry of the field's Items, in the same order. It is the list
        /// view's ItemsSource and the set that FormListItem_PropertyChanged walks to uncheck the
        /// other entries.
        /// </summary>
        private List<FormListItem>? listSource;

        /// <summary>
        /// Upper bound on the list container's height, computed in the constructor from the heights
        /// the caller passes in. The worked example there shows the numbers.
        /// </summary>
        private double maximumDialogHeight;

        private const double maximumListViewHeight = 500;

        /// <summary>
        /// Height request of each row's HorizontalStackLayout. The row slot itself is ItemSize
        /// (40), so the radio button and label sit inside a taller row.
        /// </summary>
        private const int listItemHeight = 20;

        /// <summary>
        /// Uniform padding of the content wrapper. Its left and right components (24 + 24 = 48)
        /// enter both the maximum-height and the final-height sums in the constructor.
        /// </summary>
        private const int paddingValue = 24;

        /// <summary>
        /// Theme-backed values. Each property keeps the default given here until
        /// OnControlThemeChanged links it to a resource key with SetDynamicResource. The getters
        /// below are read while the Border and buttons are built.
        /// </summary>
        private static readonly BindableProperty ComboBoxDialogContainerBackgroundColorProperty =
         BindableProperty.Create(
             nameof(ComboBoxDialogContainerBackgroundColor),
             typeof(Color),
             typeof(ComboBoxFormFieldListDialog),
             Color.FromArgb("#F3EDF7"),
             BindingMode.OneWay);
        /// <summary>
        /// Default 24. The constructor turns this into the corner radius of the card's
        /// RoundRectangle.
        /// </summary>
        private static readonly BindableProperty ComboBoxDialogContainerCornerRadiusProperty =
            BindableProperty.Create(
            nameof(ComboBoxDialogContainerCornerRadius),
            typeof(double),
            typeof(ComboBoxFormFieldListDialog),
            24d,
            BindingMode.OneWay);
        private static readonly BindableProperty ComboBoxDialogListBackgroundNormalColorProperty =
                BindableProperty.Create(
                    "ComboBoxDialogListNormalBackgroundColor",
                    typeof(Color),
                    typeof(ComboBoxFormFieldListDialog),
                    Colors.Transparent,
                    BindingMode.OneWay);

        private static readonly BindableProperty ComboBoxDialogListBackgroundSelectedColorProperty =
       BindableProperty.Create(
           "ComboBoxDialogListBackgroundSelectedColor",
           typeof(Color),
           typeof(ComboBoxFormFieldListDialog),
           Colors.Transparent,
           BindingMode.OneWay);

        private static readonly BindableProperty ComboBoxDialogListNormalTextColorProperty =
            BindableProperty.Create(
                "ComboBoxDialogListNormalTextColor",
                typeof(Color),
                typeof(ComboBoxFormFieldListDialog),
                Colors.Black,
                BindingMode.OneWay);
        private static readonly BindableProperty ComboBoxDialogListSelectedTextColorProperty =
         BindableProperty.Create(
             "ComboBoxDialogListSelectedTextColor",
             typeof(Color),
             typeof(ComboBoxFormFieldListDialog),
             Colors.Black,
             BindingMode.OneWay);
        /// <summary>
        /// Gives the OK button's look per state (normal, hover, pressed, disabled) for text, border
        /// and background, plus its font size and corner radius. CreateOptions copies each of these
        /// onto the MaterialTextButton once.
        /// </summary>
        private static readonly BindableProperty OkButtonTextColorProperty =
        BindableProperty.Create(
            nameof(OkButtonTextColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Color.FromRgb(103, 80, 164),
            BindingMode.OneWay);
        private static readonly BindableProperty OkButtonHoverTextColorProperty =
            BindableProperty.Create(
            nameof(OkButtonHoverTextColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Color.FromRgb(103, 80, 164),
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonPressedTextColorProperty =
            BindableProperty.Create(
            nameof(OkButtonPressedTextColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Color.FromRgb(103, 80, 164),
            BindingMode.OneWay);
        private static readonly BindableProperty OkButtonDisabledTextColorProperty =
        BindableProperty.Create(
            nameof(OkButtonDisabledTextColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Color.FromRgba(28, 27, 31, 97),
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonBorderColorProperty =
        BindableProperty.Create(
            nameof(OkButtonBorderColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonHoverBorderColorProperty =
            BindableProperty.Create(
            nameof(OkButtonHoverBorderColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonPressedBorderColorProperty =
            BindableProperty.Create(
            nameof(OkButtonPressedBorderColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Colors.Transparent,
            BindingMode.OneWay);
        private static readonly BindableProperty OkButtonDisabledBorderColorProperty =
        BindableProperty.Create(
            nameof(OkButtonDisabledBorderColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonBorderThicknessProperty =
        BindableProperty.Create(
            nameof(OkButtonBorderThickness),
            typeof(double),
            typeof(ComboBoxFormFieldListDialog),
            0d,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonHoverBorderThicknessProperty =
        BindableProperty.Create(
            nameof(OkButtonHoverBorderThickness),
            typeof(double),
            typeof(ComboBoxFormFieldListDialog),
            0d,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonPressedBorderThicknessProperty =
        BindableProperty.Create(
            nameof(OkButtonPressedBorderThickness),
            typeof(double),
            typeof(ComboBoxFormFieldListDialog),
            0d,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonDisabledBorderThicknessProperty =
        BindableProperty.Create(
            nameof(OkButtonDisabledBorderThickness),
            typeof(double),
            typeof(ComboBoxFormFieldListDialog),
            0d,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonBackgroundColorProperty =
        BindableProperty.Create(
            nameof(OkButtonBackgroundColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonHoverBackgroundColorProperty =
            BindableProperty.Create(
            nameof(OkButtonHoverBackgroundColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Color.FromRgba(103, 80, 164, 20),
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonPressedBackgroundColorProperty =
                    BindableProperty.Create(
                    nameof(OkButtonPressedBackgroundColor),
                    typeof(Color),
                    typeof(ComboBoxFormFieldListDialog),
                    Color.FromRgba(103, 80, 164, 31),
                    BindingMode.OneWay);
        private static readonly BindableProperty OkButtonDisabledBackgroundColorProperty =
        BindableProperty.Create(
            nameof(OkButtonDisabledBackgroundColor),
            typeof(Color),
            typeof(ComboBoxFormFieldListDialog),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonFontSizeProperty =
        BindableProperty.Create(
            nameof(OkButtonFontSize),
            typeof(double),
            typeof(ComboBoxFormFieldListDialog),
            14d,
            BindingMode.OneWay);

        private static readonly BindableProperty OkButtonCornerRadiusProperty =
        BindableProperty.Create(
            nameof(OkButtonCornerRadius),
            typeof(double),
            typeof(ComboBoxFormFieldListDialog),
            20d,
            BindingMode.OneWay);

        /// <summary>
        /// The same set for the Cancel button, copied in the Cancel branch of CreateOptions.
        /// </summary>
        private static readonly BindableProperty CancelButtonTextColorProperty =
        BindableProperty.Create(
            nameof(CancelButtonTextColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Color.FromRgb(103, 80, 164),
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonHoverTextColorProperty =
            BindableProperty.Create(
            nameof(CancelButtonHoverTextColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Color.FromRgb(103, 80, 164),
            BindingMode.OneWay);
        private static readonly BindableProperty CancelButtonPressedTextColorProperty =
            BindableProperty.Create(
            nameof(CancelButtonPressedTextColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Color.FromRgb(103, 80, 164),
            BindingMode.OneWay);
        private static readonly BindableProperty CancelButtonDisabledTextColorProperty =
        BindableProperty.Create(
            nameof(CancelButtonDisabledTextColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Color.FromRgba(28, 27, 31, 97),
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonBorderColorProperty =
        BindableProperty.Create(
            nameof(CancelButtonBorderColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonHoverBorderColorProperty =
            BindableProperty.Create(
            "CancelButtonHoverBorder",
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonPressedBorderColorProperty =
            BindableProperty.Create(
            nameof(CancelButtonPressedBorderColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Colors.Transparent,
            BindingMode.OneWay);
        private static readonly BindableProperty CancelButtonDisabledBorderColorProperty =
        BindableProperty.Create(
            nameof(CancelButtonDisabledBorderColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonBorderThicknessProperty =
        BindableProperty.Create(
            nameof(CancelButtonBorderThickness),
            typeof(double),
            typeof(PasswordDialogThemeSettings),
            0d,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonHoverBorderThicknessProperty =
        BindableProperty.Create(
            nameof(CancelButtonHoverBorderThickness),
            typeof(double),
            typeof(PasswordDialogThemeSettings),
            0d,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonPressedBorderThicknessProperty =
        BindableProperty.Create(
            nameof(CancelButtonPressedBorderThickness),
            typeof(double),
            typeof(PasswordDialogThemeSettings),
            0d,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonDisabledBorderThicknessProperty =
        BindableProperty.Create(
            nameof(CancelButtonDisabledBorderThickness),
            typeof(double),
            typeof(PasswordDialogThemeSettings),
            0d,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonBackgroundColorProperty =
        BindableProperty.Create(
            nameof(CancelButtonBackgroundColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonHoverBackgroundColorProperty =
            BindableProperty.Create(
            nameof(CancelButtonHoverBackgroundColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Color.FromRgba(103, 80, 164, 20),
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonPressedBackgroundColorProperty =
                    BindableProperty.Create(
                    nameof(CancelButtonPressedBackgroundColor),
                    typeof(Color),
                    typeof(PasswordDialogThemeSettings),
                    Color.FromRgba(103, 80, 164, 31),
                    BindingMode.OneWay);
        private static readonly BindableProperty CancelButtonDisabledBackgroundColorProperty =
        BindableProperty.Create(
            nameof(CancelButtonDisabledBackgroundColor),
            typeof(Color),
            typeof(PasswordDialogThemeSettings),
            Colors.Transparent,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonFontSizeProperty =
        BindableProperty.Create(
            nameof(CancelButtonFontSize),
            typeof(double),
            typeof(PasswordDialogThemeSettings),
            14d,
            BindingMode.OneWay);

        private static readonly BindableProperty CancelButtonCornerRadiusProperty =
        BindableProperty.Create(
            nameof(CancelButtonCornerRadius),
            typeof(double),
            typeof(PasswordDialogThemeSettings),
            20d,
            BindingMode.OneWay);

        #region Internal Properties

        /// <summary>
        /// Raised from Close, which both the OK command and the Cancel click reach. The dialog
        /// never removes itself, so the code that shows it has to subscribe and take it down.
        /// </summary>
        internal event EventHandler<EventArgs>? CloseRequested;

        /// <summary>
        /// Read-only wrappers over the bindable properties. With no setters, the values come from
        /// the defaults above or from the dynamic resources linked in OnControlThemeChanged.
        /// </summary>
        internal Color ComboBoxDialogContainerBackgroundColor
        {
            get { return (Color)GetValue(ComboBoxDialogContainerBackgroundColorProperty); }
        }
        internal double ComboBoxDialogContainerCornerRadius
        {
            get { return (double)GetValue(ComboBoxDialogContainerCornerRadiusProperty); }
        }

        /// <summary>
        /// The OK getters are read only in CreateOptions, where their values are copied onto the
        /// button.
        /// </summary>
        internal Color OkButtonTextColor
        {
            get { return (Color)GetValue(OkButtonTextColorProperty); }
        }

        internal Color OkButtonHoverTextColor
        {
            get { return (Color)GetValue(OkButtonHoverTextColorProperty); }
        }

        internal Color OkButtonPressedTextColor
        {
            get { return (Color)GetValue(OkButtonPressedTextColorProperty); }
        }

        internal Color OkButtonDisabledTextColor
        {
            get { return (Color)GetValue(OkButtonDisabledTextColorProperty); }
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
                return (Color)GetValue(OkButtonDisabledBorderColorProperty);
            }
        }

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
                return (double)GetValue(OkButtonHoverBorderThicknessProperty);
            }
        }
        internal double OkButtonPressedBorderThickness
        {
            get
            {
                return (double)GetValue(OkButtonPressedBorderThicknessProperty);
            }
        }
        internal double OkButtonDisabledBorderThickness
        {
            get
            {
                return (double)GetValue(OkButtonDisabledBorderThicknessProperty);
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
                return (Color)GetValue(OkButtonPressedBackgroundColorProperty);
            }
        }
        internal Color OkButtonDisabledBackgroundColor
        {
            get
            {
                return (Color)GetValue(OkButtonDisabledBackgroundColorProperty);
            }
        }

        internal double OkButtonFontSize
        {
            get
            {
                return (double)GetValue(OkButtonFontSizeProperty);
            }
        }

        internal double OkButtonCornerRadius
        {
            get
            {
                return (double)GetValue(OkButtonCornerRadiusProperty);
            }
        }

        /// <summary>
        /// The Cancel getters are read only in CreateOptions, in the same way as the OK ones.
        /// </summary>
        internal Color CancelButtonTextColor
        {
            get { return (Color)GetValue(CancelButtonTextColorProperty); }
        }

        internal Color CancelButtonHoverTextColor
        {
            get { return (Color)GetValue(CancelButtonHoverTextColorProperty); }
        }

        internal Color CancelButtonPressedTextColor
        {
            get { return (Color)GetValue(CancelButtonPressedTextColorProperty); }
        }

        internal Color CancelButtonDisabledTextColor
        {
            get { return (Color)GetValue(CancelButtonDisabledTextColorProperty); }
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
                return (Color)GetValue(CancelButtonHoverBorderColorProperty);
            }
        }

        internal Color CancelButtonPressedBorderColor
        {
            get
            {
                return (Color)GetValue(CancelButtonPressedBorderColorProperty);
            }
        }

        internal Color CancelButtonDisabledBorderColor
        {
            get
            {
                return (Color)GetValue(CancelButtonDisabledBorderColorProperty);
            }
        }

        internal double CancelButtonBorderThickness
        {
            get
            {
                return (double)GetValue(CancelButtonBorderThicknessProperty);
            }
        }

        internal double CancelButtonHoverBorderThickness
        {
            get
            {
                return (double)GetValue(CancelButtonHoverBorderThicknessProperty);
            }
        }
        internal double CancelButtonPressedBorderThickness
        {
            get
            {
                return (double)GetValue(CancelButtonPressedBorderThicknessProperty);
            }
        }
        internal double CancelButtonDisabledBorderThickness
        {
            get
            {
                return (double)GetValue(CancelButtonDisabledBorderThicknessProperty);
            }
        }

        internal Color CancelButtonBackgroundColor
        {
            get
            {
                return (Color)GetValue(CancelButtonBackgroundColorProperty);
            }
        }

        internal Color CancelButtonHoverBackgroundColor
        {
            get
            {
                return (Color)GetValue(CancelButtonHoverBackgroundColorProperty);
            }
        }

        internal Color CancelButtonPressedBackgroundColor
        {
            get
            {
                return (Color)GetValue(CancelButtonPressedBackgroundColorProperty);
            }
        }
        internal Color CancelButtonDisabledBackgroundColor
        {
            get
            {
                return (Color)GetValue(CancelButtonDisabledBackgroundColorProperty);
            }
        }

        internal double CancelButtonFontSize
        {
            get
            {
                return (double)GetValue(CancelButtonFontSizeProperty);
            }
        }

        internal double CancelButtonCornerRadius
        {
            get
            {
                return (double)GetValue(CancelButtonCornerRadiusProperty);
            }
        }

        #endregion

        /// <summary>
        /// Gets its layout from totalHeight less heightBelowComboBox and topMargin; together they
        /// bound how tall the list may grow. The sizes are computed once here and nothing
        /// recomputes them later.
        /// </summary>
        internal ComboBoxFormFieldListDialog(ComboBoxFormField comboBoxFormField, double totalHeight, double heightBelowComboBox, double topMargin)
        {
            // Runs before any themed getter is read. The constructor copies those values into new
            // controls a single time. A theme change afterwards updates the bindable properties
            // but not the copies already held by the Border and buttons.
            ApplyDynamicStyles();
            comboBoxField = comboBoxFormField;
            // A half-transparent black layer, added first so that it lies beneath the card and
            // fills the whole Grid behind it.
            Grid grid = new Grid()
            {
                BackgroundColor = Colors.Black,
                Opacity = 0.5,
            };
            // Since both children sit in the Grid's single cell, the overlay and the card share
            // the same area.
            Children.Add(grid);
            // The rounded card is centred in the Grid. Its corner radius and background are taken
            // from the themed properties at this moment.
            var comboBoxContent = new Border()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle()
                {
                    CornerRadius = new CornerRadius(ComboBoxDialogContainerCornerRadius),
                },
                BackgroundColor = ComboBoxDialogContainerBackgroundColor,
            };

            //Wraps the main content into a  Grid with padding
            Grid wrapper = new Grid()
            {
                Padding = paddingValue,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 300,
            };

            //Wraps the contents for RadioButton and SfListView
            Grid container = new Grid();
            // The list view is created once and kept in the field, because ExecuteOkCommand later
            // reads its CurrentItem.
            listView = new SfListView();
            // The list's own selection highlight is hidden because the checked radio button shows
            // the choice.
            listView.SelectionBackground = Colors.Transparent;
            // Routes a row tap into FormListItem.IsChecked, so rows and radio buttons reach the
            // same handler.
            listView.ItemTapped += ListView_ItemTapped;
            listSource = new List<FormListItem>();
            // Builds one FormListItem per entry, in order. An entry starts checked when it equals
            // the field's SelectedItem; this is string equality, so case matters. A null
            // SelectedItem leaves every entry unchecked, and with duplicate entries each equal one
            // starts checked.
            for (int itemIndex = 0; itemIndex < comboBoxFormField.Items.Count(); itemIndex++)
            {
                string item = comboBoxFormField.Items[itemIndex];
                bool isCheck = false;
                if (comboBoxFormField.SelectedItem is not null)
                {
                    isCheck = comboBoxFormField.SelectedItem.Equals(item);
                }
                var listItem = new FormListItem(item, isCheck);
                // Subscribed only after the item exists with its initial state. That way the
                // pre-check never passes through FormListItem_PropertyChanged and does not set
                // CurrentItem.
                listItem.PropertyChanged += FormListItem_PropertyChanged;
                listSource.Add(listItem);
            }
            listView.ItemsSource = listSource;
            // Fixed 40-unit rows. The same value drives totalListHeight below, so changing it also
            // changes the dialog's height.
            listView.ItemSize = 40;
            // The factory runs for each row the list view realizes. Every row therefore gets its
            // own RadioButton, Label and BindingContextChanged subscription.
            listView.ItemTemplate = new DataTemplate(() =>
            {
                //Wraps the RadioButton and Label created using the Title property
                var viewCell = new ViewCell();

                var stackLayout = new HorizontalStackLayout()
                {
                    Spacing = 1,
                    HeightRequest = listItemHeight,
                };
                // NoWrap keeps each title on one line inside the 20-unit row layout.
                var textLabel = new Label()
                {
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                //Item's title binding
                textLabel.SetBinding(Label.TextProperty, BindingHelper.CreateBinding<FormListItem, string>(nameof(FormListItem.Title), viewModel => viewModel.Title));
                // Each RadioButton has its own HorizontalStackLayout parent, so MAUI's implicit
                // grouping by parent does not make them mutually exclusive. Exclusivity comes from
                // FormListItem_PropertyChanged instead. The TwoWay binding below lets a tap on the
                // button itself set IsChecked.
                var radioButton = new RadioButton();
                radioButton.BackgroundColor = Colors.Transparent;
                radioButton.VerticalOptions = LayoutOptions.Center;
                //Item's checked/unchecked state binding
                radioButton.SetBinding(RadioButton.IsCheckedProperty, BindingHelper.CreateBinding<FormListItem, bool>(nameof(FormListItem.IsChecked), viewModel => viewModel.IsChecked, null, BindingMode.TwoWay));
                // Keeps the accessible text in step with whichever item the row is currently bound
                // to.
                radioButton.BindingContextChanged += RadioButton_BindingContextChanged;
                stackLayout.Add(radioButton);
                stackLayout.Add(textLabel);
                viewCell.View = stackLayout;
                return viewCell;
            });
            //Wraps the Cancel and OK buttons with HorizontalStaclLayout                
            HorizontalStackLayout horizontalStackLayout = new HorizontalStackLayout() { HeightRequest = 40, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.End };
            // Cancel comes first and OK second in the list, so OK ends up rightmost in the
            // end-aligned stack.
            foreach (var button in CreateOptions())
            {
                button.HorizontalOptions = LayoutOptions.End;
                horizontalStackLayout.Children.Add(button);
            }
            // The buttons go in the wrapper's second row, the fixed 40-unit one.
            Grid.SetRow(horizontalStackLayout, 1);
            //Calculates the height of the dialog based on list items count and with respect to the remaining height available below the combo box
            double totalListHeight = comboBoxFormField.Items.Count() * listView.ItemSize;
            // Example: totalHeight 800, heightBelowComboBox 300 and topMargin 50 give 800 − 300 −
            // 50 − 40 (buttons) − 24 − 24 (padding) = 362. With 5 items the list needs 5 × 40 =
            // 200, which fits, so the container asks for 200. With 20 items it needs 800 and is
            // held to 362. With no items the list height is 0.
            maximumDialogHeight = totalHeight - heightBelowComboBox - topMargin - horizontalStackLayout.HeightRequest - wrapper.Padding.Left - wrapper.Padding.Right;
            // Takes the smaller of the two heights. When they are equal the else branch uses
            // maximumDialogHeight, which is the same value.
            if (maximumDialogHeight > totalListHeight)
            {
                container.HeightRequest = totalListHeight;
            }
            else
            {
                container.HeightRequest = maximumDialogHeight;
            }
            //Sets the list container height based on its content height 
            Grid.SetRow(container, 0);
            // Row 0 (star) holds the list container and row 1 (40) holds the buttons. The
            // wrapper's HeightRequest set below leaves the star row exactly the container's
            // height.
            wrapper.AddRowDefinition(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            wrapper.AddRowDefinition(new RowDefinition() { Height = 40 });
            wrapper.Children.Add(horizontalStackLayout);
            container.Children.Add(listView);
            //Sets the wrapper height based on its content height
            wrapper.Children.Add(container);
            // Continuing the example: 200 + 40 + 24 + 24 = 288 for five items, or 362 + 40 + 48 =
            // 450 when the list is held to its cap.
            wrapper.HeightRequest = container.HeightRequest + horizontalStackLayout.HeightRequest + wrapper.Padding.Left + wrapper.Padding.Right;
            comboBoxContent.Content = wrapper;
            // The card is added after the dimming layer, so it draws on top of it.
            Children.Add(comboBoxContent);
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void TapGestureRecognizer_Tapped(object? sender, TappedEventArgs e)
        {
        }

        /// <summary>
        /// Runs whenever a templated RadioButton gets a new binding context. When that context is a
        /// FormListItem, it passes the item's Title to SetAccessibility, with an empty second
        /// argument and no heading level. Any other context, or a null sender, is ignored.
        /// </summary>
        private void RadioButton_BindingContextChanged(object? sender, EventArgs e)
        {
            RadioButton? radioButton = sender as RadioButton;
            var viewModel = radioButton?.BindingContext as FormListItem;
            if (viewModel != null && radioButton != null)
            {
                radioButton.SetAccessibility(viewModel.Title, "", SemanticHeadingLevel.None);

            }
        }

        /// <summary>
        /// Keeps the check exclusive. When a property change leaves the sender checked, every other
        /// item in listSource is set unchecked and the sender becomes the list view's CurrentItem,
        /// the value that ExecuteOkCommand applies. Changes that leave the sender unchecked do
        /// nothing, including any raised by this loop's own updates, so the handler does not
        /// recurse. Example: with B checked, tapping C sets C.IsChecked; the loop clears A and B
        /// and makes C current.
        /// </summary>
        private void FormListItem_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            FormListItem? item = sender as FormListItem;
            if (item != null && item.IsChecked)
            {
                // listSource is assigned in the constructor before any item is subscribed, so the
                // null-forgiving operator holds here.
                foreach (FormListItem formListItem in listSource!)
                {
                    if (formListItem != item)
                    {
                        formListItem.IsChecked = false;
                    }
                    else
                    {
                        listView!.CurrentItem = formListItem;
                    }
                }
            }
        }

        /// <summary>
        /// Row taps arrive here. Every DataItem comes from listSource, so the cast to FormListItem
        /// holds. Setting IsChecked hands the rest of the work to FormListItem_PropertyChanged.
        /// </summary>
        private void ListView_ItemTapped(object? sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
        {
            //Sets the selected item as checked when the item is tapped.
            FormListItem item = (FormListItem)e.DataItem;
            item.IsChecked = true;
        }

        /// <summary>
        /// Creates and the buttons to show in the combo box list view and sets its properties
        /// </summary>
        /// <returns>Returns buttons  List</returns>
        private List<Button> CreateOptions()
        {
            // Cancel is wired through Clicked rather than a command, so its handler gets the
            // sender and can reset that button's style before closing.
            Button text2 = CreateTextButton(SfPdfViewerResources.GetLocalizedString("Cancel")!);
            text2.Clicked += CancelButton_Clicked;
            // CreateTextButton returns a MaterialTextButton, so this branch runs. It copies the
            // Cancel values for the normal, hover, pressed and disabled states of text,
            // background, border colour and border thickness, then font size and corner radius.
            if (text2 is MaterialTextButton materialTextButton)
            {
                materialTextButton.NormalTextColor = this.CancelButtonTextColor;
                materialTextButton.HoverTextColor = this.CancelButtonHoverTextColor;
                materialTextButton.PressedTextColor = this.CancelButtonPressedTextColor;
                materialTextButton.DisabledTextColor = this.CancelButtonDisabledTextColor;
                materialTextButton.NormalBackgroundColor = this.CancelButtonBackgroundColor;
                materialTextButton.HoverBackgroundColor = this.CancelButtonHoverBackgroundColor;
                materialTextButton.PressedBackgroundColor = this.CancelButtonPressedBackgroundColor;
                materialTextButton.DisabledBackgroundColor = this.CancelButtonDisabledBackgroundColor;
                materialTextButton.NormalBorderColor = this.CancelButtonBorderColor;
                materialTextButton.HoverBorderColor = this.CancelButtonHoverBorderColor;
                materialTextButton.PressedBorderColor = this.CancelButtonPressedBorderColor;
                materialTextButton.DisabledBorderColor = this.CancelButtonDisabledBorderColor;
                materialTextButton.NormalBorderThickness = this.CancelButtonBorderThickness;
                materialTextButton.HoverBorderThickness = this.CancelButtonHoverBorderThickness;
                materialTextButton.PressedBorderThickness = this.CancelButtonPressedBorderThickness;
                materialTextButton.DisabledBorderThickness = this.CancelButtonDisabledBorderThickness;
                materialTextButton.NormalFontSize = this.CancelButtonFontSize;
                materialTextButton.NormalCornerRadius = this.CancelButtonCornerRadius;
            }



            // The OK button goes through OKCommand instead of Clicked, so the command object in
            // the field is what triggers ExecuteOkCommand.
            Button button = CreateTextButton(SfPdfViewerResources.GetLocalizedString("Ok")!);
            OKCommand = new Command(ExecuteOkCommand, () => { return true; });
            button.Command = OKCommand;
            // This copies the same eighteen values as the Cancel branch, taken from the OK
            // properties.
            if (button is MaterialTextButton okButton)
            {
                okButton.NormalTextColor = this.OkButtonTextColor;
                okButton.HoverTextColor = this.OkButtonHoverTextColor;
                okButton.PressedTextColor = this.OkButtonPressedTextColor;
                okButton.DisabledTextColor = this.OkButtonDisabledTextColor;
                okButton.NormalBackgroundColor = this.OkButtonBackgroundColor;
                okButton.HoverBackgroundColor = this.OkButtonHoverBackgroundColor;
                okButton.PressedBackgroundColor = this.OkButtonPressedBackgroundColor;
                okButton.DisabledBackgroundColor = this.OkButtonDisabledBackgroundColor;
                okButton.NormalBorderColor = this.OkButtonBorderColor;
                okButton.HoverBorderColor = this.OkButtonHoverBorderColor;
                okButton.PressedBorderColor = this.OkButtonPressedBorderColor;
                okButton.DisabledBorderColor = this.OkButtonDisabledBorderColor;
                okButton.NormalBorderThickness = this.OkButtonBorderThickness;
                okButton.HoverBorderThickness = this.OkButtonHoverBorderThickness;
                okButton.PressedBorderThickness = this.OkButtonPressedBorderThickness;
                okButton.DisabledBorderThickness = this.OkButtonDisabledBorderThickness;
                okButton.NormalFontSize = this.OkButtonFontSize;
                okButton.NormalCornerRadius = this.OkButtonCornerRadius;
            }

            // The order matters: the constructor adds these to the end-aligned button row in
            // exactly this sequence.
            List<Button> buttons = new List<Button>();
            buttons.Add(text2);
            buttons.Add(button);
            return buttons;
        }

        /// <summary>
        /// Applies the checked list item to the combo box field and closes the dialog.
        /// </summary>
        private void ExecuteOkCommand()
        {
            // Without a field there is nothing to write, so the dialog just closes.
            if (comboBoxField == null)
            {
                Close();
                return;
            }
            // Reads the list view's CurrentItem instead of scanning listSource for IsChecked.
            // CurrentItem is set by FormListItem_PropertyChanged when a row gets checked in the
            // dialog. If it is null or not a FormListItem, the field's SelectedItem keeps its old
            // value.
            FormListItem? selectedItem = listView?.CurrentItem as FormListItem;
            if (selectedItem != null)
                comboBoxField.SelectedItem = selectedItem.Title;
            Close();
        }

        /// <summary>
        /// Cancel writes nothing back to the field. It resets the clicked button's style and then
        /// asks to close.
        /// </summary>
        private void CancelButton_Clicked(object? sender, EventArgs e)
        {
            ResetButtonStyleOnClose(sender);
            Close();
        }

        /// <summary>
        /// Reset the button style when closing the dialog.
        /// </summary>
        /// <param name="e">Returns button.</param>
        protected void ResetButtonStyleOnClose(object? e)
        {
            // A sender that is not a MaterialButton is ignored, and nothing is reset.
            if (e is MaterialButton button)
            {
                button.ResetStyleOnDisappearing();
            }
        }

        /// <summary>
        /// Close the combobox dialog.
        /// </summary>
        private void Close()
        {
            // The null-conditional call makes closing a no-op when nobody has subscribed.
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Create a material styled button.
        /// </summary>
        /// <param name="buttonText">To specify the button text.</param>
        /// <returns>Returns a button.</returns>
        internal Button CreateTextButton(string buttonText)
        {
            // Each button from here is a MaterialTextButton with font size 14 and the
            // "MauiMaterialAssets" font family. CreateOptions relies on that type to apply the
            // themed colours.
            var button = new MaterialTextButton()
            {
                Text = buttonText,
                FontSize = 14d,
                FontFamily = "MauiMaterialAssets",
            };

            return button;
        }

        #region Theme Related Implementations

        /// <summary>
        /// Applies themeResources to property of class
        /// </summary>
        void ApplyDynamicStyles()
        {
            // Registers this element with the library's theme system under the "SfPdfViewerTheme"
            // key. The links from properties to resource keys are made in OnControlThemeChanged.
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        /// <summary>
        /// Links each themed bindable property to its resource key with SetDynamicResource, so the
        /// property follows that resource. Controls already built in the constructor hold copies of
        /// the old values and are not changed by this.
        /// </summary>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // The card background and corner radius keys feed the values the constructor reads for
            // the Border.
            this.SetDynamicResource(ComboBoxDialogContainerBackgroundColorProperty, "SfPdfViewerNormalDialogBackgroundColor");
            this.SetDynamicResource(ComboBoxDialogContainerCornerRadiusProperty, "SfPdfViewerNormalDialogCornerRadius");
            this.SetDynamicResource(ComboBoxDialogListNormalTextColorProperty, "SfPdfViewerNormalDialogListTextColor");
            this.SetDynamicResource(ComboBoxDialogListSelectedTextColorProperty, "SfPdfViewerSelectedDialogListTextColor");

            // OK button keys are grouped by aspect, each with normal, hover, pressed and disabled
            // entries. Font size and corner radius have only a normal key.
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

            // The Cancel button keys mirror the OK set entry for entry.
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

        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {

        }


        #endregion
    }
}
