/*
 * Builds the rounded context menu shown for a text selection: a bordered strip of tappable text
 * labels, with a hidden overflow panel below it that holds every item beyond DisplayItemsCount.
 * AddItems sends each label either to the strip or to the overflow panel, and adds a separator and
 * a toggle glyph where the two meet. GestureLabel turns touch actions into pressed, hover and
 * normal colors and raises PointerPressed on press. The menu handles that event: pressing the
 * toggle glyph shows or hides the overflow panel, and any other item raises ItemTapped with the
 * label text in ItemTappedEventArgs. Both classes take their colors from theme resource keys set
 * in OnControlThemeChanged.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// A contextmenu for the text selection,,
    /// </summary>
    internal class TextSelectionContextMenu : ContentView,IThemeElement
    {
        #region Fields

        /// <summary>
        /// Main strip holding the first DisplayItemsCount labels, plus the separator and toggle
        /// glyph once overflow begins; its Orientation follows ItemsOrientation.
        /// </summary>
        private StackLayout stackLayout = new StackLayout();

        /// <summary>
        /// Overflow panel that receives every item added after the strip is full; it sits in grid
        /// row 1 and starts hidden.
        /// </summary>
        private VerticalStackLayout moreOptionsMenu = new VerticalStackLayout();

        private double cornerRadius;

        /// <summary>
        /// Backing value for ItemsOrientation, read by AddItem and Separator at the moment each
        /// item is added, so it must be set before AddItems.
        /// </summary>
        StackOrientation orientation = StackOrientation.Vertical;

        /// <summary>
        /// Number of items added so far across the strip and the overflow panel; AddItem compares
        /// it with DisplayItemsCount to route each new item, and it is never decremented, so Clear
        /// leaves it as is.
        /// </summary>
        internal int ItemsCount;

        /// <summary>
        /// Last label pressed, kept so Clear can reset its highlight; null until the first press.
        /// </summary>
        GestureLabel selectedItem = null;

        Border contextMenuborder = new Border
        {
            Stroke = Colors.Transparent,
            StrokeThickness = 1
        };

        Border moreOptionsMenuBorder = new Border
        {
            Stroke = Color.FromArgb("#26000000"),
            StrokeThickness = 1
        };

        /// <summary>
        /// Number of items shown directly in the strip before overflow starts; the constructor
        /// replaces this initializer with 3.
        /// </summary>
        internal int DisplayItemsCount = 5;

        #endregion

        #region Binding

        private static readonly BindableProperty ContextMenuBackGroundColorProperty =
          BindableProperty.Create("ContextMenuBackGroundColor", typeof(Color), typeof(TextSelectionContextMenu), Color.FromArgb("#FFF7F2FB"),
              BindingMode.OneWay, null, null, null, null, null);

        private static readonly BindableProperty SeparatorBackgroundColorProperty =
          BindableProperty.Create(nameof(SeparatorBackgroundColorProperty), typeof(Color), typeof(TextSelectionContextMenu), Color.FromArgb("#FFCAC4D0"),
              BindingMode.OneWay, null, null, null, null, null);

        private static readonly BindableProperty ContextMenuBorderBackgroundColorProperty =
          BindableProperty.Create(nameof(ContextMenuBorderBackgroundColor), typeof(Color), typeof(TextSelectionContextMenu), Color.FromArgb("#EEE8F4"),
              BindingMode.OneWay, null, null, null, null, null);

        private static readonly BindableProperty MoreOptionsBorderBackgroundColorProperty =
         BindableProperty.Create(nameof(MoreOptionsBorderBackgroundColor), typeof(Color), typeof(TextSelectionContextMenu), Color.FromArgb("#26000000"),
              BindingMode.OneWay, null, null, null, null, null);

        #endregion

        #region Constructor

        internal TextSelectionContextMenu()
        {
            // Runs before CreateContent and the assignments below, which read the color properties
            // once and copy their values.
            ApplyDynamicStyles();

            HorizontalOptions = LayoutOptions.Center;

            VerticalOptions = LayoutOptions.Center;

            Content = CreateContent();

            // The strip and the overflow border share one background color; these are plain
            // assignments, so a later theme change does not repaint them.
            stackLayout.BackgroundColor = moreOptionsMenuBorder.BackgroundColor = ContextMenuBorderBackgroundColor;

            ItemsOrientation = StackOrientation.Horizontal;

            // Three items appear in the strip unless a caller changes this before adding items;
            // items already added are not moved.
            DisplayItemsCount = 3;

            CornerRadius = 20;

            stackLayout.Spacing = 0;

            // The overflow panel starts collapsed; pressing the toggle glyph in ItemClicked flips
            // it.
            moreOptionsMenuBorder.IsVisible = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only: rebuilds the main border's StrokeShape as a RoundRectangle with the same
        /// radius on every corner, while the overflow border keeps the fixed radius set in
        /// CreateContent.
        /// </summary>
        internal double CornerRadius
        {
            set
            {
                cornerRadius = value;
                contextMenuborder.StrokeShape = new RoundRectangle()
                {
                    CornerRadius = new CornerRadius(value)
                };
            }
        }

        /// <summary>
        /// Keeps the field and the strip's Orientation in step; changing it after items exist does
        /// not swap a toggle glyph or resize a separator that is already there.
        /// </summary>
        internal StackOrientation ItemsOrientation
        {
            get => orientation;
            set
            {
                orientation = value;
                stackLayout.Orientation = value;
            }
        }

        internal Color SeparatorBackgroundColor => (Color)GetValue(SeparatorBackgroundColorProperty);

        internal Color ContextMenuBorderBackgroundColor => (Color)GetValue(ContextMenuBorderBackgroundColorProperty);

        internal Color MoreOptionsBorderBackgroundColor => (Color)GetValue(MoreOptionsBorderBackgroundColorProperty);

        #endregion

        #region Internal Events

        /// <summary>
        /// Raised with the label text when any item other than the toggle glyph is pressed.
        /// </summary>
        internal event EventHandler<ItemTappedEventArgs>? ItemTapped;

        #endregion

        #region Methods

        /// <summary>
        /// Lays out a two-row grid with auto heights: row 0 holds the shadowed, rounded border
        /// around the strip, and row 1 the end-aligned overflow border, so the panel opens below
        /// the strip on its end side.
        /// </summary>
        private Grid CreateContent()
        {
            Grid grid = new();

            grid.RowDefinitions.Add(new RowDefinition());

            grid.RowDefinitions.Add(new RowDefinition());

            grid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);

            grid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);

            grid.HorizontalOptions = LayoutOptions.Center;

            grid.VerticalOptions = LayoutOptions.Center;

            // The stroke uses the same color as the strip's fill, so the outline matches the
            // background.
            contextMenuborder.Stroke = ContextMenuBorderBackgroundColor;

            contextMenuborder.Content = stackLayout;

            grid.Children.Add(contextMenuborder);

            Grid.SetRow(contextMenuborder, 0);

            // A zero offset spreads the shadow evenly on all sides of the strip.
            contextMenuborder.Shadow = new Shadow
            { 
                Offset = new Point(0.0, 0.0),
                Opacity = 0.3f,
                Radius = 4.0f
            };

            moreOptionsMenuBorder.Stroke = MoreOptionsBorderBackgroundColor;

            moreOptionsMenuBorder.Content = moreOptionsMenu;

            grid.Children.Add(moreOptionsMenuBorder);

            moreOptionsMenuBorder.StrokeShape = new RoundRectangle()
            {
                CornerRadius = new CornerRadius(4)
            };

            moreOptionsMenuBorder.HorizontalOptions = LayoutOptions.End;

            Grid.SetRow(moreOptionsMenuBorder, 1);

            return grid;
        }

        /// <summary>
        /// A null or empty list adds nothing; each call appends after items already present, so
        /// ItemsCount continues rather than starting over.
        /// </summary>
        internal void AddItems(List<string> items)
        {
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    AddItem(items[i]);
                }
            }
        }

        /// <summary>
        /// Example with DisplayItemsCount 3 and five items: items 0 to 2 go to the strip; when the
        /// fourth arrives ItemsCount equals 3, so a separator and the toggle glyph are added to the
        /// strip, then items 3 and 4 go to the overflow panel. The equality check adds the
        /// separator and glyph only once.
        /// </summary>
        private void AddItem(string item)
        {
            if (ItemsCount == DisplayItemsCount)
            {
                stackLayout.Add(Separator());

                // The toggle glyph depends on orientation, and ItemClicked treats either string as
                // the toggle.
                if (ItemsOrientation == StackOrientation.Horizontal)

                    stackLayout.Add(Child("\uE759"));

                else

                    stackLayout.Add(Child("\uE725"));
            }

            if (ItemsCount >= DisplayItemsCount)
            {
                moreOptionsMenu.Add(Child(item));
            }
            else
            {
                stackLayout.Add(Child(item));
            }

            ItemsCount++;
        }

        /// <summary>
        /// Builds a thin divider with 8 units of margin above and below: it is 1 high in a vertical
        /// strip, giving a horizontal rule, and 1 wide in a horizontal strip, giving a vertical
        /// bar.
        /// </summary>
        private Line Separator()
        {
            Line line = new Line();

            line.Margin = new Thickness(0, 8, 0, 8);

            line.BackgroundColor = SeparatorBackgroundColor;

            if (ItemsOrientation == StackOrientation.Vertical)

                line.HeightRequest = 1;

            else

                line.WidthRequest = 1;

            return line;
        }

        /// <summary>
        /// Every label, toggle included, uses the icon font family and is wired to ItemClicked
        /// through PointerPressed, so selection fires on press rather than release; ItemClicked
        /// depends on the returned object being a GestureLabel.
        /// </summary>
        private Label Child(string text)
        {
            GestureLabel label = new GestureLabel();

            label.FontFamily = "MauiMaterialAssets";

            label.Text = text;

            label.VerticalTextAlignment = TextAlignment.Center;

            label.FontSize = 14;

            label.Padding = new Thickness(16, 0, 16, 0);

            label.HeightRequest = 40;

            label.PointerPressed += ItemClicked;

            return label;
        }

        private void ApplyDynamicStyles()
        {
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs when GestureLabel raises PointerPressed, after OnTouch has already applied the
        /// pressed colors.
        /// </summary>
        private void ItemClicked(object? sender, EventArgs e)
        {
            GestureLabel? label = sender as GestureLabel;

            if (label != null)
            {
                string? item = label.Text;

                selectedItem = label;

                // Any item whose text equals one of the two glyph strings is handled as the toggle
                // and never reaches ItemTapped.
                if (item == "\uE759" || item == "\uE725")
                {
                    moreOptionsMenuBorder.IsVisible = !moreOptionsMenuBorder.IsVisible;

                    // Overrides the pressed background that OnTouch just applied, so the toggle
                    // does not stay highlighted.
                    label.ClearBackground();

                    // The control's height switches between an expanded and a collapsed value to
                    // make room for row 1.
                    if (moreOptionsMenuBorder.IsVisible)

                        HeightRequest = 126;

                    else

                        HeightRequest = 50;
                }
                else
                {
                    // The height is reset only while the panel is closed, so tapping an item
                    // inside the open overflow panel leaves the panel and its height unchanged.
                    if (!moreOptionsMenuBorder.IsVisible) HeightRequest = 50;

                    ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
                }
            }
        }

        internal void Clear()
        {
            // Resets the background of the last pressed label and hides the overflow panel; items
            // added so far stay in place.
            selectedItem?.ClearBackground();

            CollapseMoreOptions();
        }

        /// <summary>
        /// Method to collapse the more option menu.
        /// </summary>
        internal void CollapseMoreOptions()
        {
            this.moreOptionsMenuBorder.IsVisible = false;
        }
        #endregion

        #region Theme

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Binds each color property to a named theme resource so its value follows the active
            // theme; values already copied into plain assignments, as in the constructor, keep
            // their earlier color.
            base.SetDynamicResource(TextSelectionContextMenu.ContextMenuBackGroundColorProperty, "SfPdfViewerNormalContextMenuBackGroundColor");
            base.SetDynamicResource(TextSelectionContextMenu.SeparatorBackgroundColorProperty, "SfPdfViewerNormalSeparatorBackgroundColor");
            base.SetDynamicResource(TextSelectionContextMenu.ContextMenuBorderBackgroundColorProperty, "SfPdfViewerNormalContextMenuBorderBackgroundColor");
            base.SetDynamicResource(TextSelectionContextMenu.MoreOptionsBorderBackgroundColorProperty, "SfPdfViewerNormalMoreOptionsBorderBackgroundColor");
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {

        }

        #endregion
    }

    #region GestureLabel

    /// <summary>
    /// A label for the touch listener for the Context menu items.
    /// </summary>
    internal class GestureLabel: Label,Core.Internals.ITouchListener,IThemeElement
    {

        #region Field

        /// <summary>
        /// Background restored on Exited and by ClearBackground.
        /// </summary>
        Color normalColor = Colors.Transparent;

        Color mouseHoverColor = Color.FromArgb("#141C1B1F");

        Color pressedColor = Color.FromArgb("#261C1B1E");

        #endregion

        #region Constructor
        
        internal GestureLabel() {

            // Registers this label as its own touch listener, so OnTouch receives its pointer
            // actions.
            Core.Internals.TouchListenerExtension.AddTouchListener(this, this);

            ApplyDynamicStyles();

            // TextColor is set here once from the property; after this it changes only in OnTouch.
            TextColor = ContextMenuTextColor;
        }

        #endregion

        #region Property

        private static readonly BindableProperty ContextMenuHoverColorProperty =
            BindableProperty.Create("CopyMenuHoverColor", typeof(Color), typeof(GestureLabel), Color.FromArgb("#141C1B1F"),
                BindingMode.OneWay, null, null, null, null, null);

        private static readonly BindableProperty ContextMenuPressedColorProperty =
            BindableProperty.Create(nameof(ContextMenuPressedColor), typeof(Color), typeof(GestureLabel), Color.FromArgb("#261C1B1E"),
                BindingMode.OneWay, null, null, null, null, null);

        private static readonly BindableProperty ContextMenuTextColorProperty =
            BindableProperty.Create(nameof(ContextMenuTextColor), typeof(Color), typeof(GestureLabel), Color.FromArgb("#1C1B1F"),
                BindingMode.OneWay, null, null, null, null, null);

        private static readonly BindableProperty ContextMenuPressedTextColorProperty =
            BindableProperty.Create(nameof(ContextMenuPressedTextColor), typeof(Color), typeof(GestureLabel), Color.FromArgb("#1C1B1F"),
                BindingMode.OneWay, null, null, null, null, null);

        private static readonly BindableProperty ContextMenuHoverTextColorProperty =
            BindableProperty.Create(nameof(ContextMenuHoverTextColor), typeof(Color), typeof(GestureLabel), Color.FromArgb("#1C1B1F"),
                BindingMode.OneWay, null, null, null, null, null);

        internal Color ContextMenuHoverColor => (Color)GetValue(ContextMenuHoverColorProperty);

        internal Color ContextMenuPressedColor => (Color)GetValue(ContextMenuPressedColorProperty);

        internal Color ContextMenuPressedTextColor => (Color)GetValue(ContextMenuPressedTextColorProperty);

        internal Color ContextMenuHoverTextColor => (Color)GetValue(ContextMenuHoverTextColorProperty);

        internal Color ContextMenuTextColor => (Color)GetValue(ContextMenuTextColorProperty);

        #endregion

        #region Event

        internal event EventHandler<EventArgs>? PointerPressed;

        #endregion

        #region ITouchListener

        /// <summary>
        /// Maps pointer actions to three looks: Pressed sets the pressed colors and then raises
        /// PointerPressed, so handlers can override them; Released sets the hover colors; Exited
        /// restores the normal text color and background. Other actions are ignored.
        /// </summary>
        public void OnTouch(Core.Internals.PointerEventArgs e)
        {
            if (e.Action == Core.Internals.PointerActions.Pressed)
            {
                TextColor = ContextMenuPressedTextColor;

                BackgroundColor = ContextMenuPressedColor;

                PointerPressed?.Invoke(this, EventArgs.Empty);
            }
            else if(e.Action == Core.Internals.PointerActions.Released)
            {
                TextColor = ContextMenuHoverTextColor;

                BackgroundColor = ContextMenuHoverColor;
            }
            else if (e.Action == Core.Internals.PointerActions.Exited)
            {
                TextColor = ContextMenuTextColor;
                BackgroundColor = normalColor;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets only the background; the text color stays whatever the last touch action set.
        /// </summary>
        internal void ClearBackground()
        {
            BackgroundColor = normalColor;
        }

        #region Private Methods

        private void ApplyDynamicStyles()
        {
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        #endregion

        #endregion

        #region Theme

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            this.SetDynamicResource(GestureLabel.ContextMenuHoverColorProperty, "SfPdfViewerNormalContextMenuHoverColor");
            this.SetDynamicResource(GestureLabel.ContextMenuPressedColorProperty, "SfPdfViewerNormalContextMenuPressedColor");
            this.SetDynamicResource(GestureLabel.ContextMenuHoverTextColorProperty, "SfPdfViewerNormalContextMenuHoverTextColor");
            this.SetDynamicResource(GestureLabel.ContextMenuPressedTextColorProperty, "SfPdfViewerNormalContextMenuPressedTextColor");
            this.SetDynamicResource(GestureLabel.ContextMenuTextColorProperty, "SfPdfViewerNormalContextMenuTextColor");
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {

        }

        #endregion
    }
    #endregion

    #region ItemTappedEventArgs

    /// <summary>
    /// Arguments for the context menu item tapped event.
    /// </summary>
    internal class ItemTappedEventArgs : EventArgs
    {
        /// <summary>
        /// Text of the pressed label: the string passed to AddItems, or a toggle glyph string.
        /// </summary>
        internal string Item;

        internal ItemTappedEventArgs(string item)
        {
            this.Item = item;
        }
    }
    #endregion
}
