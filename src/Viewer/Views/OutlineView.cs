/*
 * Builds and runs a PDF viewer side panel with two tabs: a tree of the document's outline entries,
 * and a list of user bookmarks that can be renamed or deleted. The outline tree is held as one
 * flat observable list of BookmarkPaneBindingContext rows. Expanding a row inserts its children
 * after it with a left margin 12 larger, and collapsing removes the deeper rows that follow it.
 * User bookmarks live in an outside ObservableCollection<Bookmark> handed in through
 * AssignCustomBookmarkCollection, and a parallel list of CustomBookmarkBindingContext wrappers is
 * kept in step with it on each collection change. A floating add button and a look-alike disabled
 * border share one converter's IsEnabled flag, which UpdateButtonState clears while a bookmark
 * exists for the current page. Colors and sizes come from private bindable properties tied to
 * theme resource keys and are copied into controls when the controls are built.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.TabView;
using Syncfusion.Maui.Themes;
using BindingHelper = Syncfusion.Maui.Core.Internals.BindingHelper;
using PdfBookmarkBase = Syncfusion.Pdf.Interactive.PdfBookmarkBase;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the outline view display fullscreen. 
    /// </summary>
    internal class OutlineView : SfView, IThemeElement
    {
        #region Internal

        /// <summary>
        /// Each internal getter in this region reads one private static bindable property from the
        /// Fields region and has no setter. Its value is the registered default until
        /// OnControlThemeChanged links the property to a theme resource. Controls copy these values
        /// in plain assignments when they are created, so a later change only reaches controls
        /// built after it. This one is the PointerOver background of outline list rows, set in the
        /// item style built by CreateOutlineListView.
        /// </summary>
        internal Color OutlineHoverColor
        {
            get { return (Color)GetValue(OutlineHoverColorProperty); }
        }

        /// <summary>
        /// Font size of each outline row's title button in GetListViewItemTemplate; default 14.
        /// </summary>
        internal double OutlineTitleLabelFontSize
        {
            get { return (double)GetValue(OutlineTitleLabelFontSizeProperty); }
        }

        /// <summary>
        /// Text color shared by the outline row titles, the custom bookmark name buttons, the
        /// rename entry and the rename clear button.
        /// </summary>
        internal Color OutlineTitleLabelTextColor
        {
            get { return (Color)GetValue(OutlineTitleLabelTextColorProperty); }
        }

        /// <summary>
        /// Background of the grid that hosts the tab view, built in CreateTabViewContainer.
        /// </summary>
        internal Color OutlineTabViewContainerBackground
        {
            get { return (Color)GetValue(OutlineTabViewContainerBackgroundProperty); }
        }

        /// <summary>
        /// Background of the whole panel grid from CreateListViewContainer, and also of the rename
        /// input layout in each custom bookmark row.
        /// </summary>
        internal Color OutlineContainerBackgroundColor
        {
            get { return (Color)GetValue(OutlineContainerBackgroundColorProperty); }
        }

        /// <summary>
        /// Fill of the one-pixel separator row under the title bar.
        /// </summary>
        internal Color OutlineSeparatorBackgroundColor
        {
            get { return (Color)GetValue(OutlineSeparatorBackgroundColorProperty); }
        }

        /// <summary>
        /// Font size of the panel title label made in CreateTitleLabel; default 16.
        /// </summary>
        internal double OutlineTitleFontSize
        {
            get { return (double)GetValue(OutlineTitleFontSizeProperty); }
        }

        /// <summary>
        /// Text color of the panel title label.
        /// </summary>
        internal Color OutlineTitleTextColor
        {
            get { return (Color)GetValue(OutlineTitleTextColorProperty); }
        }

        /// <summary>
        /// This and the following Expander properties style the MaterialIconButton at the start of
        /// each outline row that expands or collapses its children; each Normal/Hover/Pressed
        /// triple maps to the matching members of that button.
        /// </summary>
        internal double OutlineExpanderFontSize
        {
            get { return (double)GetValue(OutlineExpanderFontSizeProperty); }
        }

        internal Color OutlineExpanderIconForegroundColor
        {
            get { return (Color)GetValue(OutlineExpanderIconForegroundColorProperty); }
        }

        internal Color OutlineExpanderHoverIconForegroundColor
        {
            get { return (Color)GetValue(OutlineExpanderHoverIconForegroundColorProperty); }
        }

        internal Color OutlineExpanderPressedIconForegroundColor
        {
            get { return (Color)GetValue(OutlineExpanderPressedIconForegroundColorProperty); }
        }

        /// <summary>
        /// The value is cast to int when it is assigned to the expander's CornerRadius, so a
        /// fractional radius is truncated; for example 4.7 becomes 4.
        /// </summary>
        internal double OutlineExpanderCornerRadius
        {
            get { return (double)GetValue(OutlineExpanderCornerRadiusProperty); }
        }

        internal Color OutlineExpanderBackgroundColor
        {
            get { return (Color)GetValue(OutlineExpanderBackgroundColorProperty); }
        }

        internal Color OutlineExpanderHoverBackgroundColor
        {
            get { return (Color)GetValue(OutlineExpanderHoverBackgroundColorProperty); }
        }

        internal Color OutlineExpanderPressedBackgroundColor
        {
            get { return (Color)GetValue(OutlineExpanderPressedBackgroundColorProperty); }
        }

        internal Color OutlineExpanderIconBorderColor
        {
            get { return (Color)GetValue(OutlineExpanderIconBorderColorProperty); }
        }

        internal Color OutlineExpanderHoverIconBorderColor
        {
            get { return (Color)GetValue(OutlineExpanderHoverIconBorderColorProperty); }
        }

        internal Color OutlineExpanderPressedIconBorderColor
        {
            get { return (Color)GetValue(OutlineExpanderPressedIconBorderColorProperty); }
        }

        internal double OutlineExpanderIconBorderThickness
        {
            get { return (double)GetValue(OutlineExpanderIconBorderThicknessProperty); }
        }

        internal double OutlineExpanderHoverIconBorderThickness
        {
            get { return (double)GetValue(OutlineExpanderHoverIconBorderThicknessProperty); }
        }

        internal double OutlineExpanderPressedIconBorderThickness
        {
            get { return (double)GetValue(OutlineExpanderPressedIconBorderThicknessProperty); }
        }

        /// <summary>
        /// The OutlineCloseButton group styles the title bar button from CreateBackButton, with one
        /// Normal/Hover/Pressed triple for each of background, border color, border thickness and
        /// icon color.
        /// </summary>
        internal Color OutlineCloseButtonBackgroundColor
        {
            get => (Color)GetValue(OutlineCloseButtonBackgroundColorProperty);
        }

        internal Color OutlineCloseButtonHoverBackgroundColor
        {
            get => (Color)GetValue(OutlineCloseButtonHoverBackgroundColorProperty);
        }

        internal Color OutlineCloseButtonPressedBackgroundColor
        {
            get => (Color)GetValue(OutlineCloseButtonPressedBackgroundColorProperty);
        }

        internal double OutlineCloseButtonFontSize
        {
            get => (double)GetValue(OutlineCloseButtonFontSizeProperty);
        }

        internal Color OutlineCloseButtonIconBorderColor
        {
            get => (Color)GetValue(OutlineCloseButtonIconBorderColorProperty);
        }

        internal Color OutlineCloseButtonHoverIconBorderColor
        {
            get => (Color)GetValue(OutlineCloseButtonHoverIconBorderColorProperty);
        }

        internal Color OutlineCloseButtonPressedIconBorderColor
        {
            get => (Color)GetValue(OutlineCloseButtonPressedIconBorderColorProperty);
        }

        internal double OutlineCloseButtonIconBorderThickness
        {
            get => (double)GetValue(OutlineCloseButtonIconBorderThicknessProperty);
        }

        internal double OutlineCloseButtonHoverIconBorderThickness
        {
            get => (double)GetValue(OutlineCloseButtonHoverIconBorderThicknessProperty);
        }

        internal double OutlineCloseButtonPressedIconBorderThickness
        {
            get => (double)GetValue(OutlineCloseButtonPressedIconBorderThicknessProperty);
        }

        internal Color OutlineCloseButtonIconForegroundColor
        {
            get => (Color)GetValue(OutlineCloseButtonIconForegroundColorProperty);
        }

        internal Color OutlineCloseButtonHoverIconForegroundColor
        {
            get => (Color)GetValue(OutlineCloseButtonHoverIconForegroundColorProperty);
        }

        internal Color OutlineCloseButtonPressedIconForegroundColor
        {
            get => (Color)GetValue(OutlineCloseButtonPressedIconForegroundColorProperty);
        }


        /// <summary>
        /// The BookmarkMore group styles the edit button at the end of each custom bookmark row.
        /// The pressed background is also written into NormalBackgroundColor to mark the row whose
        /// edit menu is open, and the normal background is restored when that menu closes.
        /// </summary>
        internal Color BookmarkMoreIconNormalForegroundColor
        {
            get { return (Color)GetValue(BookmarkMoreIconNormalForegroundColorProperty); }
        }

        internal Color BookmarkMoreIconHoverForegroundColor
        {
            get { return (Color)GetValue(BookmarkMoreIconHoverForegroundColorProperty); }
        }

        internal Color BookmarkMoreIconPressedForegroundColor
        {
            get { return (Color)GetValue(BookmarkMoreIconPressedForegroundColorProperty); }
        }

        internal Color BookmarkMoreIconNormalBackgroundColor
        {
            get { return (Color)GetValue(BookmarkMoreIconNormalBackgroundColorProperty); }
        }

        internal Color BookmarkMoreIconHoverBackgroundColor
        {
            get { return (Color)GetValue(BookmarkMoreIconHoverBackgroundColorProperty); }
        }

        internal Color BookmarkMoreIconPressedBackgroundColor
        {
            get { return (Color)GetValue(BookmarkMoreIconPressedBackgroundColorProperty); }
        }

        /// <summary>
        /// Background of the floating rename/delete menu built in CreateEditMenu.
        /// </summary>
        internal Color BookmarkEditMenuItemBackgroundColor
        {
            get { return (Color)GetValue(BookmarkEditMenuItemBackgroundColorProperty); }
        }

        /// <summary>
        /// Icon color of each rename/delete menu row.
        /// </summary>
        internal Color BookmarkEditMenuItemIconColor
        {
            get { return (Color)GetValue(BookmarkEditMenuItemIconColorProperty); }
        }

        /// <summary>
        /// Row background in the PointerOver state of each edit menu row, set by EditMenuItemStyle.
        /// </summary>
        internal Color OutlineEditMenuItemHoverBackgroundColor
        {
            get { return (Color)GetValue(OutlineEditMenuItemHoverBackgroundColorProperty); }
        }

        /// <summary>
        /// Text color of the placeholder label shown in the bookmarks tab when the collection is
        /// empty.
        /// </summary>
        internal Color OutlineNoBookMarkTextColor
        {
            get { return (Color)GetValue(OutlineNoBookMarkTextColorProperty); }
        }

        /// <summary>
        /// Background of the enabled floating add button; the two properties after it are for its
        /// disabled look-alike border.
        /// </summary>
        internal Color BookmarkButtonBackgroundColor
        {
            get { return (Color)GetValue(BookmarkButtonBackgroundColorProperty); }
        }

        internal Color BookmarkButtonForegroundColor
        {
            get { return (Color)GetValue(BookmarkButtonForegroundColorProperty); }
        }

        internal Color BookmarkButtonDisableBackgroundColor
        {
            get { return (Color)GetValue(BookmarkButtonDisableBackgroundColorProperty); }
        }

        internal Color BookmarkButtonDisableForegroundColor
        {
            get { return (Color)GetValue(BookmarkButtonDisableForegroundColorProperty); }
        }

        /// <summary>
        /// Text color of the rename/delete captions in the edit menu.
        /// </summary>
        internal Color BookmarkEditMenuItemTextColor
        {
            get { return (Color)GetValue(BookmarkEditMenuItemTextColorProperty); }
        }

        /// <summary>
        /// Text color of the placeholder label that replaces the outline list when the document has
        /// no outline entries.
        /// </summary>
        internal Color OutlineNoOutlineNormalTextColor
        {
            get { return (Color)GetValue(OutlineNoOutLineNormalTextColorProperty); }
        }

        /// <summary>
        /// The BookmarkRenameCloseIcon group styles the clear button placed as the trailing view of
        /// the rename input layout.
        /// </summary>
        internal Color BookmarkRenameCloseIconNormalBackgroundColor
        {
            get { return (Color)GetValue(BookmarkRenameCloseIconNormalBackgroundColorProperty); }
        }

        internal Color BookmarkRenameCloseIconHoverBackgroundColor
        {
            get { return (Color)GetValue(BookmarkRenameCloseIconHoverBackgroundColorProperty); }
        }

        internal Color BookmarkRenameCloseIconPressedBackgroundColor
        {
            get { return (Color)GetValue(BookmarkRenameCloseIconPressedBackgroundColorProperty); }
        }

        internal Color BookmarkRenameCloseIconNormalForegroundColor
        {
            get { return (Color)GetValue(BookmarkRenameCloseIconNormalForegroundColorProperty); }
        }

        internal Color BookmarkRenameCloseIconHoverForegroundColor
        {
            get { return (Color)GetValue(BookmarkRenameCloseIconHoverForegroundColorProperty); }
        }

        internal Color BookmarkRenameCloseIconPressedForegroundColor
        {
            get { return (Color)GetValue(BookmarkRenameCloseIconPressedForegroundColorProperty); }
        }

        /// <summary>
        /// Assigned to the Stroke of the rename input layout in each custom bookmark row.
        /// </summary>
        internal Color BookmarkTextInputFocusedStrokeColor
        {
            get { return (Color)GetValue(BookmarkTextInputFocusedStrokeColorProperty); }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Each BindableProperty below registers a name, value type, owner type and default value.
        /// The default stays in effect until SetDynamicResource in OnControlThemeChanged supplies a
        /// theme value for that property.
        /// </summary>
        private static readonly BindableProperty OutlineTitleLabelFontSizeProperty = BindableProperty.Create(
            nameof(OutlineTitleLabelFontSize), typeof(double), typeof(OutlineView), 14.0);

        private static readonly BindableProperty OutlineTitleLabelTextColorProperty = BindableProperty.Create(
            nameof(OutlineTitleLabelTextColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1C1B1F"));
        
       
        private static readonly BindableProperty OutlineTabViewContainerBackgroundProperty = BindableProperty.Create(  
            nameof(OutlineTabViewContainerBackground), typeof(Color), typeof(OutlineView), Color.FromArgb("#F3EDF7"));

        private static readonly BindableProperty OutlineNoBookMarkTextColorProperty = BindableProperty.Create(
            nameof(OutlineNoBookMarkTextColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1C1B1F"));
        
        
        private static readonly BindableProperty OutlineContainerBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineContainerBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#F3EDF7"));

        private static readonly BindableProperty OutlineSeparatorBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineSeparatorBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#CAC4D0"));

        private static readonly BindableProperty OutlineTitleFontSizeProperty = BindableProperty.Create(
            nameof(OutlineTitleFontSize), typeof(double), typeof(OutlineView), 16.0);

        private static readonly BindableProperty OutlineTitleTextColorProperty = BindableProperty.Create(
            nameof(OutlineTitleTextColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1C1B1F"));

        private static readonly BindableProperty OutlineExpanderFontSizeProperty = BindableProperty.Create(
            nameof(OutlineExpanderFontSize), typeof(double), typeof(OutlineView), 18.0);

        private static readonly BindableProperty OutlineExpanderIconForegroundColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderIconForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty OutlineExpanderHoverIconForegroundColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderHoverIconForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty OutlineExpanderPressedIconForegroundColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderPressedIconForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty OutlineExpanderCornerRadiusProperty = BindableProperty.Create(
            nameof(OutlineExpanderCornerRadius), typeof(double), typeof(OutlineView), 0d);

        private static readonly BindableProperty OutlineExpanderBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderBackgroundColor), typeof(Color), typeof(OutlineView), Colors.Transparent);

        /// <summary>
        /// Color.FromRgba with integer arguments takes each channel as 0 to 255, so an alpha of 20
        /// gives about 8% opacity over the transparent normal background; the pressed variant just
        /// below uses 31, about 12%.
        /// </summary>
        private static readonly BindableProperty OutlineExpanderHoverBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderHoverBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromRgba(73, 69, 79, 20));

        private static readonly BindableProperty OutlineExpanderPressedBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderPressedBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromRgba(73, 69, 79, 31));

        private static readonly BindableProperty OutlineExpanderIconBorderColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderIconBorderColor), typeof(Color), typeof(OutlineView), Colors.Transparent);

        private static readonly BindableProperty OutlineExpanderHoverIconBorderColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderHoverIconBorderColor), typeof(Color), typeof(OutlineView), Colors.Transparent);

        private static readonly BindableProperty OutlineExpanderPressedIconBorderColorProperty = BindableProperty.Create(
            nameof(OutlineExpanderPressedIconBorderColor), typeof(Color), typeof(OutlineView), Colors.Transparent);

        private static readonly BindableProperty OutlineExpanderIconBorderThicknessProperty = BindableProperty.Create(
            nameof(OutlineExpanderIconBorderThickness), typeof(double), typeof(OutlineView), 0d);

        private static readonly BindableProperty OutlineExpanderHoverIconBorderThicknessProperty = BindableProperty.Create(
            nameof(OutlineExpanderHoverIconBorderThickness), typeof(double), typeof(OutlineView), 0d);

        private static readonly BindableProperty OutlineExpanderPressedIconBorderThicknessProperty = BindableProperty.Create(
            nameof(OutlineExpanderPressedIconBorderThickness), typeof(double), typeof(OutlineView), 0d);

        private static readonly BindableProperty OutlineCloseButtonBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonBackgroundColor), typeof(Color), typeof(OutlineView), Colors.Transparent);

        private static readonly BindableProperty OutlineCloseButtonHoverBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonHoverBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromRgba(73, 69, 79, 20));

        private static readonly BindableProperty OutlineCloseButtonPressedBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonPressedBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromRgba(73, 69, 79, 31));

        private static readonly BindableProperty OutlineCloseButtonFontSizeProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonFontSize), typeof(double), typeof(OutlineView), 24.0);

        private static readonly BindableProperty OutlineCloseButtonIconBorderColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonIconBorderColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty OutlineCloseButtonHoverIconBorderColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonHoverIconBorderColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty OutlineCloseButtonPressedIconBorderColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonPressedIconBorderColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty OutlineCloseButtonIconBorderThicknessProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonIconBorderThickness), typeof(double), typeof(OutlineView), 0d);

        private static readonly BindableProperty OutlineCloseButtonHoverIconBorderThicknessProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonHoverIconBorderThickness), typeof(double), typeof(OutlineView), 0d);

        private static readonly BindableProperty OutlineCloseButtonPressedIconBorderThicknessProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonPressedIconBorderThickness), typeof(double), typeof(OutlineView), 0d);

        private static readonly BindableProperty OutlineCloseButtonIconForegroundColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonIconForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty OutlineCloseButtonHoverIconForegroundColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonHoverIconForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty OutlineCloseButtonPressedIconForegroundColorProperty = BindableProperty.Create(
            nameof(OutlineCloseButtonPressedIconForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));


        private static readonly BindableProperty BookmarkMoreIconNormalForegroundColorProperty = BindableProperty.Create(
            nameof(BookmarkMoreIconNormalForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty BookmarkMoreIconHoverForegroundColorProperty = BindableProperty.Create(
            nameof(BookmarkMoreIconHoverForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty BookmarkMoreIconPressedForegroundColorProperty = BindableProperty.Create(
            nameof(BookmarkMoreIconPressedForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty BookmarkMoreIconNormalBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkMoreIconNormalBackgroundColor), typeof(Color), typeof(OutlineView), Colors.Transparent);

        private static readonly BindableProperty BookmarkMoreIconHoverBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkMoreIconHoverBackgroundColor), typeof(Color), typeof(OutlineView), Colors.Transparent);

        /// <summary>
        /// An eight-digit hex string carries an alpha pair, so unlike the transparent normal and
        /// hover backgrounds this pressed color is a translucent tint.
        /// </summary>
        private static readonly BindableProperty BookmarkMoreIconPressedBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkMoreIconPressedBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1F49454F"));

        private static readonly BindableProperty BookmarkEditMenuItemBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkEditMenuItemBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#EEE8F4"));

        private static readonly BindableProperty BookmarkEditMenuItemIconColorProperty = BindableProperty.Create(
            nameof(BookmarkEditMenuItemIconColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1C1B1F"));

        private static readonly BindableProperty OutlineEditMenuItemHoverBackgroundColorProperty = BindableProperty.Create(
            nameof(OutlineEditMenuItemHoverBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1C1B1F14"));

        private static readonly BindableProperty BookmarkButtonBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkButtonBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#6750A4"));

        private static readonly BindableProperty BookmarkButtonForegroundColorProperty = BindableProperty.Create(
            nameof(BookmarkButtonForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#FFFFFF"));

        /// <summary>
        /// Alpha 10 of 255 gives about 4% opacity; the foreground below uses alpha 96, about 38%,
        /// so the disabled button reads as faded.
        /// </summary>
        private static readonly BindableProperty BookmarkButtonDisableBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkButtonDisableBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromRgba(28, 27, 31, 10));

        private static readonly BindableProperty BookmarkButtonDisableForegroundColorProperty = BindableProperty.Create(
            nameof(BookmarkButtonDisableForegroundColor), typeof(Color), typeof(OutlineView), Color.FromRgba(27, 31, 97, 96));

        private static readonly BindableProperty BookmarkEditMenuItemTextColorProperty = BindableProperty.Create(
            nameof(BookmarkEditMenuItemTextColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1C1B1F"));

        private static readonly BindableProperty OutlineNoOutLineNormalTextColorProperty = BindableProperty.Create(
            "OutlineNoOutlineTextColor", typeof(Color), typeof(OutlineView), Color.FromArgb("#611C1B1F"));

        private static readonly BindableProperty BookmarkRenameCloseIconNormalBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkRenameCloseIconNormalBackgroundColor), typeof(Color), typeof(OutlineView), Colors.Transparent);

        private static readonly BindableProperty BookmarkRenameCloseIconHoverBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkRenameCloseIconHoverBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromRgba(73, 69, 79, 20));

        private static readonly BindableProperty BookmarkRenameCloseIconPressedBackgroundColorProperty = BindableProperty.Create(
            nameof(BookmarkRenameCloseIconPressedBackgroundColor), typeof(Color), typeof(OutlineView), Color.FromRgba(73, 69, 79, 31));

        private static readonly BindableProperty BookmarkRenameCloseIconNormalForegroundColorProperty = BindableProperty.Create(
            nameof(BookmarkRenameCloseIconNormalForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1C1B1F"));

        private static readonly BindableProperty BookmarkRenameCloseIconHoverForegroundColorProperty = BindableProperty.Create(
            nameof(BookmarkRenameCloseIconHoverForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#1C1B1F"));

        private static readonly BindableProperty BookmarkRenameCloseIconPressedForegroundColorProperty = BindableProperty.Create(
            nameof(BookmarkRenameCloseIconPressedForegroundColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#49454F"));

        private static readonly BindableProperty BookmarkTextInputFocusedStrokeColorProperty = BindableProperty.Create(
            nameof(BookmarkTextInputFocusedStrokeColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#6750A4"));

        private static readonly BindableProperty OutlineHoverColorProperty = BindableProperty.Create(
           nameof(OutlineHoverColor), typeof(Color), typeof(OutlineView), Color.FromArgb("#141C1B1F"));

        /// <summary>
        /// Outline tab list, built once in CreateOutlineListView. Its ItemsSource is the flat
        /// currentListElements list, and DisposeItem sets this field to null.
        /// </summary>
        private Syncfusion.Maui.ListView.SfListView? listView;

        /// <summary>
        /// Flat list of the outline rows now shown, in display order. It starts with only the
        /// top-level entries, and each expand or collapse inserts or removes rows in place.
        /// PopulateInitialBookmarks replaces it with a new list.
        /// </summary>
        private ObservableCollection<BookmarkPaneBindingContext>? currentListElements;

        /// <summary>
        /// Wrappers for the bookmarks tab, one per entry of customBookmarksElements and in the same
        /// order. Both lists are indexed with selectedCutomBookmarkIndex, so
        /// CheckCustomBookmarkList keeps them parallel as bookmarks are appended at the end or
        /// removed.
        /// </summary>
        private ObservableCollection<CustomBookmarkBindingContext>? currentCustomBookmarBindingList;

        /// <summary>
        /// The caller's bookmark collection, assigned by AssignCustomBookmarkCollection and not
        /// created here. DisposeItem clears it through this reference, which empties the caller's
        /// collection as well.
        /// </summary>
        private ObservableCollection<Bookmark>? customBookmarksElements;

        /// <summary>
        /// Full-size grid used only on desktop and tablet. Its left star column holds a
        /// tap-to-close background and its right 350-wide column holds the panel.
        /// </summary>
        private Grid? overlayContainer;

        /// <summary>
        /// Panel grid: a 57-high title bar row above a star row holding the tab view container.
        /// Taps on it dismiss the edit menu and commit a pending rename.
        /// </summary>
        private Grid? outlineContainer;

        private Grid? tabViewContainer;

        /// <summary>
        /// Lazily created placeholders that take the place of a list as tab content when there is
        /// nothing to show; Unload and CheckCustomBookmarkList put the lists back.
        /// </summary>
        private Label? noBookmarksLabel;

        private Label? noCustomBookmarksLabel;

        /// <summary>
        /// Page number compared with each Bookmark.PageNumber in UpdateButtonState to decide
        /// whether the add button is shown.
        /// </summary>
        private int currentPageNumber { get; set; }

        private Syncfusion.Maui.ListView.SfListView? customBookmarkListView;

        private Syncfusion.Maui.TabView.SfTabView? tabView;

        /// <summary>
        /// Tab collection with exactly two items: index 0 is the outline tab and index 1 is the
        /// bookmarks tab. Code throughout addresses these indices directly.
        /// </summary>
        private TabItemCollection? tabItems;

        private Button? addCustomBookmarkButton;

        /// <summary>
        /// Rename/delete menu created once in CreateEditMenu. It is added to Children only while
        /// open, so Parent != null means it is showing.
        /// </summary>
        private Border? editMenu;

        /// <summary>
        /// Index into customBookmarksElements of the bookmark whose edit button was last clicked,
        /// or -1 when none is selected.
        /// </summary>
        private int selectedCutomBookmarkIndex = -1;

        /// <summary>
        /// Rename entry that last lost focus. A later tap on the panel commits its text through
        /// UpdateRenameText, and that call then clears this field.
        /// </summary>
        private CustomBookmarkEditEntry? currentRenameEntry;

        /// <summary>
        /// One instance of each converter is shared by every binding that uses it. Changing a flag
        /// on one, such as IsRTL or IsEnabled, therefore affects every bound element at once.
        /// </summary>
        private FlowDirectionToRotationConverter? flowDirectionToRotationConverter;

        private OutlineElementExpandIconConverter? outlineElementExpandIconConverter;

        private OutlineElementMarginConverter? outlineElementMarginConverter;

        private OutlineElementPaddingConverter? outlineElementPaddingConverter;

        private OutlineElementCustomBookmarkIconConverter? outlineElementCustomBookmarkIconConverter;

        /// <summary>
        /// Internal container of the bookmarks list, used only to read the vertical scroll bar
        /// value that EditOption_Clicked needs to place the edit menu.
        /// </summary>
        private VisualContainer? customBookmarkListViewVisualContainer;

        /// <summary>
        /// Edit button of the row whose menu is open. A second click on the same button closes the
        /// menu, and the stored button has its highlight reset when the menu closes.
        /// </summary>
        private MaterialIconButton? selectedMoreMenu = null;
        
        private Border? floatingButtonDisableState;

        /// <summary>
        /// ListViewItem style with Normal and PointerOver states, built on the first call to
        /// CreateOutlineListView and reused after that.
        /// </summary>
        private Style? listViewItemStyle;       

        /// <summary>
        /// Last vertical scroll offset of the bookmarks list, truncated to int; it is subtracted
        /// from the edit menu's y position.
        /// </summary>
        private int customBookmarkListViewScrollY { get; set; } = 0;
        
        private SfListView? editListItem;

        /// <summary>
        /// Raised after a bookmark is deleted, with an empty first argument and the deleted
        /// bookmark's name as the second.
        /// </summary>
        private EventHandler<OutlineEventArgs>? CustomBookmarkRemoved;

        /// <summary>
        /// Tooltip text for the add button; the literal is used when the localized lookup returns
        /// null.
        /// </summary>
        private string customBookmarkText = SfPdfViewerResources.GetLocalizedString("AddBookmark")??"Add bookmark";
        
        #endregion

        #region internalEvent
        /// <summary>
        /// Raised after Close with the tapped BookmarkPaneBindingContext as the sender rather than
        /// this view, so handlers must read the item from sender.
        /// </summary>
        internal event EventHandler<EventArgs>? OutlineListViewItemTapped;

        /// <summary>
        /// Raised after Close with the tapped CustomBookmarkBindingContext as the sender.
        /// </summary>
        internal event EventHandler<EventArgs>? CustomBookmarkItemTapped;

        /// <summary>
        /// Raised with the add button as sender, after the wrapper list has been synced and any
        /// open menu or rename field closed.
        /// </summary>
        internal event EventHandler<EventArgs>? AddCustomBookmarkPressed;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="OutlineView"/> class.
        /// </summary>
        internal OutlineView()
        {
            // Runs before any control is built, since the creation methods read the themed
            // properties and copy their values.
            ApplyDynamicStyles();
            // The converters are created before InitializeComponent because the creation methods
            // bind to them. In particular, the custom bookmark icon converter becomes the binding
            // context of both floating buttons, and it would be null if it were created later.
            this.flowDirectionToRotationConverter = new FlowDirectionToRotationConverter();
            this.outlineElementExpandIconConverter = new OutlineElementExpandIconConverter();
            this.outlineElementMarginConverter = new OutlineElementMarginConverter();
            this.outlineElementPaddingConverter = new OutlineElementPaddingConverter();
            this.outlineElementCustomBookmarkIconConverter = new OutlineElementCustomBookmarkIconConverter();

            // Builds the overlay, both lists, the tab view, the panel with its dismiss tap
            // recognizer, the edit menu (not yet attached) and both floating buttons. On desktop
            // and tablet the panel goes into the overlay's right column; on other idioms it fills
            // the view. The floating buttons are added after the panel, so they come later in the
            // child order.
            this.InitializeComponent();
        }
        #endregion

        #region Initialize Component
        /// <summary>
        /// Initialize the Outline view.
        /// </summary>
        void InitializeComponent()
        {
            this.PropertyChanged += this.OutlineView_PropertyChanged;
            this.overlayContainer = CreateOverlayContainer();
            this.listView = CreateOutlineListView();
            this.customBookmarkListView = CreateCustomBookmarkListView();

            this.tabViewContainer = CreateTabViewContainer(this.listView, this.customBookmarkListView);
            this.addCustomBookmarkButton = this.CreateCustomBookmarkButton();
            this.outlineContainer = CreateListViewContainer(tabViewContainer);
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += this.TapGestureRecognizer_Tapped;
            this.outlineContainer.GestureRecognizers.Add(tapGestureRecognizer);
            this.editMenu = CreateEditMenu();
            this.floatingButtonDisableState = this.CreateFloatingButtonDisableState();

            if (DeviceInfo.Current.Idiom == DeviceIdiom.Desktop || DeviceInfo.Current.Idiom == DeviceIdiom.Tablet)
            {
                this.outlineContainer.SetColumn(1);
                this.overlayContainer.Children.Add(outlineContainer);
                this.Children.Add(this.overlayContainer);
            }
            else
            {
                this.Children.Add(this.outlineContainer);
            }

            if (this.floatingButtonDisableState != null)
                this.Children.Add(this.floatingButtonDisableState);

            if (this.addCustomBookmarkButton != null)
                this.Children.Add(this.addCustomBookmarkButton);
        }
        
        /// <summary>
        /// Create the floating button disable state.
        /// </summary>
        /// <returns>The border instance.</returns>
        Border CreateFloatingButtonDisableState()
        {
            // The inverse converter makes this border visible exactly when the real add button is
            // hidden, so only one of the pair shows at a time.
            var inverseBooleanConverter = new InverseBooleanConverter();
            // Given the same 56 by 56 size, end alignment and 16 corner radius as the add button,
            // and moved by the same margin in OnSizeAllocated, so the two occupy one spot. It is a
            // Border with no gesture recognizer, so tapping it does nothing.
            var floatingButtonDisableState = new Border()
            {
                BackgroundColor = this.BookmarkButtonDisableBackgroundColor,
                HeightRequest = 56,
                WidthRequest = 56,
                HorizontalOptions = LayoutOptions.End,
                Stroke = Colors.Transparent,
                Content = new Label()
                {
                    Text = "\ue729",
                    FontFamily = "MauiMaterialAssets",
                    FontSize = 24,
                    TextColor = this.BookmarkButtonDisableForegroundColor,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                },
                StrokeShape = new RoundRectangle()
                {
                    CornerRadius = new CornerRadius(16)
                },
            };

            // Binds to IsEnabled on the shared converter instance rather than on the cell data, so
            // UpdateButtonState drives both floating buttons through one property.
            var visibilityBindding = BindingHelper.CreateBinding<OutlineElementCustomBookmarkIconConverter, bool>(
                "IsEnabled",
                outlineElementCustomBookmarkIconConverter => outlineElementCustomBookmarkIconConverter.IsEnabled,
                converter: inverseBooleanConverter,
                bindingContext: this.outlineElementCustomBookmarkIconConverter);
            // Button.IsVisibleProperty is the inherited VisualElement property, so it applies to
            // this Border just as it does to a button.
            floatingButtonDisableState.SetBinding(Button.IsVisibleProperty, visibilityBindding);
            return floatingButtonDisableState;
        }
        /// <summary>
        /// Handles the tap event.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void TapGestureRecognizer_Tapped(object? sender, TappedEventArgs e)
        {
           // Any tap on the panel first closes an open rename/delete menu.
           this.RemoveEditMenu();     
            // The highlight is reset here directly because RemoveEditMenu only resets it while the
            // menu is attached, and the menu may already have been removed.
            if (this.selectedMoreMenu != null)
            {
                this.selectedMoreMenu.NormalBackgroundColor = this.BookmarkMoreIconNormalBackgroundColor;
                this.selectedMoreMenu = null;
            }
            // Commits a rename whose entry lost focus before this tap. An empty entry is stored as
            // "Untitled", and the rename field is then hidden.
            if(this.currentRenameEntry != null)
                this.UpdateRenameText(this.currentRenameEntry.Text);

        }
        /// <summary>
        /// Create the edit menu.
        /// </summary>
        /// <returns>The border instance.</returns>
        Border CreateEditMenu()
        {
            // The fixed 133 by 96 size is also used in EditOption_Clicked: the width shifts the
            // menu left of the edit button and the height limits how far down it may sit, so
            // changing these sizes moves the menu.
            var editMenu = new Border
            {
                WidthRequest = 133,
                HeightRequest = 96,
                Stroke = Colors.Transparent,
                BackgroundColor = this.BookmarkEditMenuItemBackgroundColor,
            };

            // EditListItem_ItemTapped matches these names against the same localized strings, so
            // both places must use the same resource keys.
            ObservableCollection<ContextMenuItem> editMenuItems =
                [
                    new ContextMenuItem(SfPdfViewerResources.GetLocalizedString("Rename"), "\ue756"),
                    new ContextMenuItem(SfPdfViewerResources.GetLocalizedString("Delete"), "\ue70f")
                ];

            editMenu.StrokeShape = new RoundRectangle()
            {
                CornerRadius = new CornerRadius(5)
            };

            // A black shadow at 30% opacity, offset 1 right and 3 down, separates the menu from
            // the rows behind it.
            editMenu.Shadow = new Shadow
            {
                Brush = new SolidColorBrush(Microsoft.Maui.Graphics.Color.FromArgb("#000000")),
                Offset = new Point(1, 3),
                Radius = 5,
                Opacity = 0.3f
            };
            // A transparent selection background keeps the tapped row from staying highlighted
            // after the menu is reopened.
            this.editListItem = new Syncfusion.Maui.ListView.SfListView
            {
                AutoFitMode = Syncfusion.Maui.ListView.AutoFitMode.DynamicHeight,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                SelectionBackground = new SolidColorBrush(Colors.Transparent),
                ItemsSource = editMenuItems,
            };

            // This handler is detached again in DisposeItem.
            this.editListItem.ItemTapped += this.EditListItem_ItemTapped;

            // Called for each menu item to build its row: an icon label and a caption label, both
            // bound to the ContextMenuItem.
            this.editListItem.ItemTemplate = new DataTemplate(() =>
            {
                var viewCell = new ViewCell();
                // Each row is 40 high, so the two rows fit inside the 96-high menu.
                var horizontalStackLayout = new HorizontalStackLayout()
                {
                    Spacing = 12,
                    HeightRequest = 40,
                };

                // Auto scaling is off so the row keeps its 40 height whatever system font scale is
                // in use.
                Label icon = new Label()
                {
                    FontFamily = "MauiMaterialAssets",
                    FontSize = 18,
                    FontAutoScalingEnabled = false,
                    TextColor = this.BookmarkEditMenuItemIconColor,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Padding = new Thickness(14, 11,0,11),
                };
                // The icon glyph comes from the item's Icon, drawn with the icon font set above.
                icon.SetBinding(Label.TextProperty, BindingHelper.CreateBinding<ContextMenuItem, string>("Icon", item => item.Icon));
                horizontalStackLayout.Children.Add(icon);

                Label label = new Label()
                {
                    FontSize = 14,
                    FontAutoScalingEnabled = false,
                    TextColor = this.BookmarkEditMenuItemTextColor,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Padding = new Thickness(0, 10, 0, 10),
                };
                // The caption comes from the item's Name, the same text compared in
                // EditListItem_ItemTapped.
                label.SetBinding(Label.TextProperty, BindingHelper.CreateBinding<ContextMenuItem, string>("Name", item => item.Name));
                horizontalStackLayout.Children.Add(label);
                // Gives the row its hover behavior; without it the row would keep a transparent
                // background under the pointer.
                this.EditMenuItemStyle(horizontalStackLayout);
                viewCell.View = horizontalStackLayout;
                return viewCell;
            });
            editMenu.Content = this.editListItem;
            return editMenu;
        }

        /// <summary>
        /// Style for the edit menu item.
        /// </summary>
        /// <param name="menuItem">The menu item instance.</param>
        void EditMenuItemStyle(HorizontalStackLayout menuItem)
        {
            // Builds a CommonStates group whose Normal state sets a transparent background and
            // whose PointerOver state sets the hover color; VisualStateManager switches between
            // them as the pointer enters and leaves.
            var stateGroups = new VisualStateGroupList();
           
            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            var normalState = new VisualState { Name = "Normal" };
            
            var normalBackgroundSetters = new Setter
            {
                Property = HorizontalStackLayout.BackgroundColorProperty,
                Value = Colors.Transparent
            };
            normalState.Setters.Add(normalBackgroundSetters);

            // PointerOver is the state name VisualStateManager uses for pointer hover.
            var hoverState = new VisualState { Name = "PointerOver" };
            var pointerOverBackgroundSetters = new Setter
            {
                Property = HorizontalStackLayout.BackgroundColorProperty,
                Value = this.OutlineEditMenuItemHoverBackgroundColor
            };
            hoverState.Setters.Add(pointerOverBackgroundSetters);

            commonStates.States.Add(normalState);
            commonStates.States.Add(hoverState);         
            stateGroups.Add(commonStates);

            var style = new Style(typeof(HorizontalStackLayout));
            var setter = new Setter
            {
                Property = VisualStateManager.VisualStateGroupsProperty,
                Value = stateGroups
            };
            style.Setters.Add(setter);
            this.Resources = new ResourceDictionary {style};
            // The style is assigned directly to this row, so the row gets the states without
            // looking up a resource.
            menuItem.Style = style;
        }

        /// <summary>
        /// Handles the tap event of the edit menu.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void EditListItem_ItemTapped(object? sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
        {
            // Items that are not ContextMenuItem, or whose name matches neither caption, skip both
            // actions but still close the menu below.
            if(e.DataItem is ContextMenuItem editMenuItem)
            {
                if(editMenuItem.Name == SfPdfViewerResources.GetLocalizedString("Rename"))
                {
                    this.RenameCustomBookmarkItem();
                }
                else if(editMenuItem.Name == SfPdfViewerResources.GetLocalizedString("Delete"))
                {
                    this.DeleteCustomBookmarkItem();
                }
            }
            // Runs after the chosen action, so the menu closes whichever row was tapped.
            this.RemoveEditMenu();
        }

        /// <summary>
        /// Renames the selected custom bookmark item.
        /// </summary>
        void RenameCustomBookmarkItem()
        {
            // Does nothing until PopulateCustomBookmarks has built the wrapper list.
            if (this.currentCustomBookmarBindingList == null)
                return;
            
            // IsAllowEdit drives the bound visibility of the row's rename input layout, which
            // spans both columns and covers the name and edit button.
            if (this.selectedCutomBookmarkIndex > -1 && this.currentCustomBookmarBindingList.Count() > selectedCutomBookmarkIndex)
                this.currentCustomBookmarBindingList[this.selectedCutomBookmarkIndex].IsAllowEdit = true;

            // Clears every other row so that at most one rename field is open; for example, with
            // index 2 selected among 4 rows, rows 0, 1 and 3 are set to false.
            for (int i = 0; i < currentCustomBookmarBindingList.Count; i++)
            {
                if (i != selectedCutomBookmarkIndex)
                {
                    this.currentCustomBookmarBindingList[i].IsAllowEdit = false;
                }
            }
        }

        /// <summary>
        /// Handles the event when the edit entry name is changed.
        /// </summary>
        /// <param name="renamedText">The changed text instance.</param>
        void UpdateRenameText(string? renamedText)
        {
            // The index is checked against the bookmark collection itself, so an index of -1 or a
            // stale index skips the rename but still closes the field below.
            if (customBookmarksElements != null && this.selectedCutomBookmarkIndex > -1 && this.selectedCutomBookmarkIndex < customBookmarksElements.Count)
            {
                // An empty entry stores the name "Untitled" instead of an empty string: clearing
                // the text with the clear button and pressing Enter renames the bookmark to
                // "Untitled".
                if (renamedText == "")
                {
                    this.customBookmarksElements[this.selectedCutomBookmarkIndex].Name = "Untitled";
                }
                else
                {
                    this.customBookmarksElements[this.selectedCutomBookmarkIndex].Name = renamedText;
                }
            }

            // Resets the pending entry so a later panel tap does not commit it a second time.
            this.currentRenameEntry = null;
            this.CloseRenameEntry();
        }

        /// <summary>
        /// Deletes the selected custom bookmark item.
        /// </summary>
        void DeleteCustomBookmarkItem()
        {
            if (this.customBookmarksElements != null)
            {
                // Reads the name and removes the entry at the index chosen by
                // AssignSelectedCustomIndex when the row's edit button was clicked.
                string bookmarkNameToDelete = this.customBookmarksElements[this.selectedCutomBookmarkIndex].Name;
                // RemoveAt raises CollectionChanged, whose handler removes the matching wrapper or
                // shows the placeholder, and updates the add button.
                this.customBookmarksElements.RemoveAt(this.selectedCutomBookmarkIndex);
                // Clears the selection so later rename or close calls do not act on a shifted
                // index.
                this.selectedCutomBookmarkIndex = -1;
                OutlineEventArgs outlineEventArgs = new OutlineEventArgs(string.Empty, bookmarkNameToDelete);
                // Subscribers get the removed name in the second argument of the event args.
                this.CustomBookmarkRemoved?.Invoke(this, outlineEventArgs);
                this.selectedMoreMenu = null;
            }
        }

        /// <summary>
        /// Handles the custom bookmark elements changed event.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void CustomBookmarksElements_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Runs on every change to the caller's collection, whether the change comes from here
            // or from the caller.
            if (this.customBookmarksElements != null)
            {
                // An emptied collection swaps in the placeholder label, drops every wrapper and
                // clears the selection.
                if (this.customBookmarksElements.Count == 0)
                {
                    this.CreateAndAddNoBookmarkLabel();
                    this.currentCustomBookmarBindingList?.Clear();
                    this.selectedCutomBookmarkIndex = -1;
                }
                else
                {
                    // Any other change syncs the wrapper list one step; see
                    // CheckCustomBookmarkList for how adds and removals are matched.
                    this.CheckCustomBookmarkList();
                }
            }
            // Closes any open menu, since its row may have moved or gone.
            this.RemoveEditMenu();
            // A bookmark added or removed on the current page changes whether the add button
            // should show.
            this.UpdateButtonState();
        }

        /// <summary>
        /// Updates the outline view page number.
        /// </summary>
        /// <param name="value">The updated page number.</param>
        internal void UpdateOutlineViewPageNumber(int value)
        {
            // Stores the page and re-checks whether a bookmark already exists on it.
            this.currentPageNumber = value;
            this.UpdateButtonState();
        }

        void UpdateButtonState()
        {
            // IsEnabled is false when any bookmark's PageNumber equals the current page. With
            // bookmarks on pages 3 and 7, page 7 hides the add button and shows its disabled
            // border, and page 4 does the reverse. Nothing changes before a collection has been
            // assigned.
            if (this.outlineElementCustomBookmarkIconConverter != null && this.customBookmarksElements != null)
                this.outlineElementCustomBookmarkIconConverter.IsEnabled = !this.customBookmarksElements.Any(bookmark => bookmark.PageNumber == this.currentPageNumber);
        }
        /// <summary>
        /// Create custom bookmark creation button.
        /// </summary>
        /// <returns>The button instance.</returns>
        Button CreateCustomBookmarkButton()
        {
                // 56 by 56 floating button with corner radius 16, aligned to the end edge;
                // OnSizeAllocated gives it its vertical position.
                var customBookmarkCreationButton= new Button
                {
                    Text = "\ue729",
                    FontFamily = "MauiMaterialAssets",
                    HeightRequest = 56,
                    WidthRequest = 56,
                    BackgroundColor = BookmarkButtonBackgroundColor,
                    TextColor = BookmarkButtonForegroundColor,
                    FontSize = 24,
                    FontAutoScalingEnabled = false,
                    HorizontalOptions = LayoutOptions.End,
                    CornerRadius = 16,
                    Shadow = new Shadow()
                    {
                        Offset = new Point(-1, 8),
                        Brush = Color.FromRgba("#000000"),
                        Radius = 8,
                        Opacity = 0.3f,
                    }
                };

                ToolTipProperties.SetText(customBookmarkCreationButton, this.customBookmarkText);
                // Bound to the shared converter's IsEnabled without inversion, the opposite of the
                // disabled border's binding.
                var visibilityBindding = BindingHelper.CreateBinding <OutlineElementCustomBookmarkIconConverter, bool>(
                    "IsEnabled",
                    outlineElementCustomBookmarkIconConverter => outlineElementCustomBookmarkIconConverter.IsEnabled,
                    bindingContext: this.outlineElementCustomBookmarkIconConverter);
            customBookmarkCreationButton.SetBinding(Button.IsVisibleProperty, visibilityBindding);
           customBookmarkCreationButton.SetAccessibility("Add Custom Bookmark", "", SemanticHeadingLevel.None); 
            // A click syncs the wrapper list, raises AddCustomBookmarkPressed and switches to the
            // bookmarks tab.
            customBookmarkCreationButton.Clicked += this.CustomBookmarkButton_Clicked;
      
            return customBookmarkCreationButton;
        }

        /// <summary>
        /// Sets the margin of the add custom bookmark button.
        /// </summary>
        /// <param name="width">The width instance.</param>
        /// <param name="height">The height instance.</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            // Places both floating buttons with a top margin of height minus 120 and a right
            // margin of 25. For a height of 800 the top edge is at 680 and the 56-high button ends
            // at 736, 64 above the bottom.
            base.OnSizeAllocated(width, height);
            if (this.addCustomBookmarkButton != null)
                this.addCustomBookmarkButton.Margin = new Thickness(0, height - 120, 25, 0);            
            if (this.floatingButtonDisableState != null)
                this.floatingButtonDisableState.Margin = new Thickness(0, height - 120, 25, 0);
        }

        /// <inheritdoc/>
        protected override void OnParentChanged()
        {
            base.OnParentChanged();

            // When the view is detached, the menu and any open rename field are closed so they do
            // not reappear when the view is attached again.
            if (this.Parent == null)
            {
                this.RemoveEditMenu();
                this.CloseRenameEntry();
            }
        }

        /// <summary>
        /// Click event for the custom bookmark button.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The click event arguments.</param>
        private void CustomBookmarkButton_Clicked(object? sender, EventArgs e)
        {
            // Syncs the wrappers with the collection as it is before the handlers below run, and
            // restores the list view if the placeholder is showing.
            this.CheckCustomBookmarkList();
            this.RemoveEditMenu();
            this.CloseRenameEntry();
            // Subscribers add the bookmark in response. The resulting CollectionChanged event
            // syncs the wrapper list again and updates the button state.
            this.AddCustomBookmarkPressed?.Invoke(sender, e);

            // Switches to the bookmarks tab so the added entry can be seen.
            if (this.tabView != null && this.tabView.SelectedIndex != 1)
                this.tabView.SelectedIndex = 1;
        }

        /// <summary>
        /// Check the custom bookmark list and bookmark binding collection list.
        /// </summary>
        private void CheckCustomBookmarkList()
        {
            // Both lists must exist; before PopulateCustomBookmarks there is no wrapper list and
            // only the tab content check below runs.
            if (this.customBookmarksElements != null && this.currentCustomBookmarBindingList != null)
            {
                // More bookmarks than wrappers is taken as one addition at the end, and only the
                // last bookmark gets a wrapper. With 3 bookmarks and 2 wrappers, a wrapper for the
                // third is appended; each call closes a gap of one.
                if (this.customBookmarksElements.Count() > this.currentCustomBookmarBindingList.Count())
                {
                    var newBookmark = new CustomBookmarkBindingContext(this.customBookmarksElements.Last());
                    this.currentCustomBookmarBindingList.Add(newBookmark);
                }
                else if (this.customBookmarksElements.Count == 0)
                {
                    this.currentCustomBookmarBindingList.Clear();
                }
                else
                {

                    // Otherwise the first wrapper whose bookmark is no longer in the collection is
                    // removed, one per call. If bookmark B is deleted from [A, B, C], the wrapper
                    // for B goes and [A, C] remains.
                    var firstMissingItem = this.currentCustomBookmarBindingList.FirstOrDefault(bookmark => bookmark.Bookmark != null && !this.customBookmarksElements.Contains(bookmark.Bookmark));
                    if (firstMissingItem != null)
                    {
                        this.currentCustomBookmarBindingList.Remove(firstMissingItem);
                    }
                }
            }

            // Applies when the bookmarks tab shows something other than the list, such as the
            // placeholder label after the collection had emptied.
            if (this.tabItems != null && this.tabItems[1].Content != this.customBookmarkListView && this.customBookmarkListView != null)
            {
                // The wrapper list is assigned as the source when none is set yet or when the
                // collection is empty.
                if (this.customBookmarkListView.ItemsSource == null || (this.customBookmarksElements != null && this.customBookmarksElements.Count == 0))
                    this.customBookmarkListView.ItemsSource = this.currentCustomBookmarBindingList;
                // The tab content swap is queued on the dispatcher instead of being done inside
                // the current call.
                this.Dispatcher.Dispatch(() =>
                {
                    this.tabItems[1].Content = this.customBookmarkListView;
                });
            }
        }

        /// <summary>
        /// Assigns the custom bookmark collection collection.
        /// </summary>
        /// <param name="customBookmarks">The custom bookmark instance.</param>
        internal void AssignCustomBookmarkCollection(ObservableCollection<Bookmark>? customBookmarks)
        {
            // Keeps the caller's collection by reference and subscribes to it, so every later add
            // or removal runs CustomBookmarksElements_CollectionChanged.
            this.customBookmarksElements = customBookmarks;
            this.customBookmarksElements.CollectionChanged += CustomBookmarksElements_CollectionChanged;
        }

        /// <summary>
        /// Create the tab view container.
        /// </summary>
        /// <param name="outlineListView">The outline list view instance.</param>
        /// <param name="customBookmarkListView">The custom bookmark list view instance.</param>
        /// <returns>The grid instance.</returns>
        Grid CreateTabViewContainer(SfListView outlineListView, SfListView customBookmarkListView)
        {
            var tabGridContainer = new Grid
            {
                Background = this.OutlineTabViewContainerBackground,
                RowSpacing = 0,
            };

            // Swiping is off, so tabs change only through header taps or by setting SelectedIndex
            // in code, as CustomBookmarkButton_Clicked does.
            this.tabView = new Syncfusion.Maui.TabView.SfTabView();
            this.tabView.EnableSwiping = false;
            this.tabView.HeaderHorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center;
            this.tabView.IndicatorWidthMode = IndicatorWidthMode.Stretch;

            // The order here fixes the indices used elsewhere: index 0 is the outline tab and
            // index 1 is the bookmarks tab.
            this.tabItems = new Syncfusion.Maui.TabView.TabItemCollection()
            {
                new Syncfusion.Maui.TabView.SfTabItem
                {
                    Header = "\ue793",
                    FontFamily = "MauiMaterialAssets",
                    FontSize = 20,
                    Content = outlineListView
                },
                new Syncfusion.Maui.TabView.SfTabItem
                {
                    Header = "\ue794",
                    FontFamily ="MauiMaterialAssets",
                    FontSize = 20,
                    Content = customBookmarkListView
                }
            };

            this.tabView.Items = this.tabItems;
            // Leaving the bookmarks tab closes any open menu or rename field.
            this.tabView.SelectionChanged += this.TabView_SelectionChanged;
            tabGridContainer.Children.Add(this.tabView);
            return tabGridContainer;
        }

        /// <summary>
        /// Handles the tab view selection changeds.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The selection chaned event arguments.</param>
        void TabView_SelectionChanged(object? sender, Syncfusion.Maui.TabView.TabSelectionChangedEventArgs e)
        {
            // Index 0 is the outline tab, where the bookmarks tab's menu and rename field do not
            // belong.
            if (e.NewIndex == 0)
            {
                this.RemoveEditMenu();
                this.CloseRenameEntry();
            }
        }
        /// <summary>
        /// Handles the property changed event for FlowDirection.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void OutlineView_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A FlowDirection change sets the shared expand icon converter's IsRTL and refreshes
            // the outline list so every row re-evaluates its expander glyph.
            if (e.PropertyName == "FlowDirection")
            {
                if (this.listView != null && outlineElementExpandIconConverter != null)
                {
                    outlineElementExpandIconConverter.IsRTL = FlowDirection == Microsoft.Maui.FlowDirection.RightToLeft;
                    this.listView.RefreshItem(-1, -1, true);
                }
            }
        }

        /// <summary>
        /// Handles the ItemTapped event of the SfListView.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void SfListView_ItemTapped(object? sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
        {
            // The panel is closed before subscribers hear of the tap, with the tapped row as
            // sender.
            Close();
            this.OutlineListViewItemTapped?.Invoke(e.DataItem, EventArgs.Empty);
        }

        /// <summary>
        /// Handles the ItemTapped event of the CustomBookmark ListView.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void CustomBookmarkListView_ItemTapped(object? sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
        {
            // Same order as for outline rows: close first, then raise with the tapped wrapper.
            Close();
            this.CustomBookmarkItemTapped?.Invoke(e.DataItem, EventArgs.Empty);
        }

        /// <summary>
        /// Populates the initial bookmarks in the outline view.
        /// </summary>
        /// <param name="bookmarkBase">The bookmarkBase instance.</param>
        internal void PopulateInitialBookmarks(PdfBookmarkBase bookmarkBase)
        {
            if (this.listView != null)
            {
                // A new flat list is started with only the top-level entries; deeper entries enter
                // it only when a row is expanded.
                this.currentListElements = [];
                if (bookmarkBase.Count > 0)
                {
                    for (int i = 0; i < bookmarkBase.Count; i++)
                    {
                        var bookmark = bookmarkBase[i];
                        var newBookmark = new BookmarkPaneBindingContext(bookmark);
                        this.currentListElements?.Add(newBookmark);
                    }
                    // The source is assigned only when there are entries. An empty outline leaves
                    // the source as it was and shows the placeholder below.
                    this.listView.ItemsSource = this.currentListElements;
                }
                else
                {
                    // The placeholder is created once and reused on later calls.
                    if (this.noBookmarksLabel == null)
                    {
                        this.noBookmarksLabel = new Label
                        {
                            FontAttributes = FontAttributes.Bold,
                            Text = SfPdfViewerResources.GetLocalizedString("NoOutline"),
                            FontSize = 16,
                            FontAutoScalingEnabled = false,
                            TextColor = this.OutlineNoOutlineNormalTextColor,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center
                        };
                    }

                    // Replaces the outline list as the tab content; Unload puts the list back.
                    if (this.tabItems != null)
                        this.tabItems[0].Content = this.noBookmarksLabel;
                }
            }
        }

        /// <summary>
        /// Populates the custom bookmarks in the outline view.
        /// </summary>
        internal void PopulateCustomBookmarks()
        {
            if (this.customBookmarkListView != null)
            {
                if (this.customBookmarksElements != null)
                {
                    // Rebuilds the wrappers in collection order, so wrapper i wraps bookmark i.
                    this.currentCustomBookmarBindingList = [];
                    if (this.customBookmarksElements.Count > 0)
                    {
                        for (int i = 0; i < this.customBookmarksElements.Count; i++)
                        {
                            var bookmark = this.customBookmarksElements[i];
                            var newBookmark = new CustomBookmarkBindingContext(bookmark);
                            this.currentCustomBookmarBindingList?.Add(newBookmark);
                        }
                        this.customBookmarkListView.ItemsSource = this.currentCustomBookmarBindingList;
                    }
                    else
                    {
                        // An empty collection gets the placeholder in place of the list; the
                        // wrapper list stays empty but is ready for CheckCustomBookmarkList to
                        // fill.
                        this.CreateAndAddNoBookmarkLabel();
                    }
                }
            }
        }

        /// <summary>
        /// Create and add the no bookmarks found label.
        /// </summary>
        private void CreateAndAddNoBookmarkLabel()
        {
            // Skipped when the placeholder is already the tab content, so repeated empty events
            // queue no further swaps.
            if (this.tabItems != null && this.tabItems[1].Content != this.noCustomBookmarksLabel)
            {
                if (this.noCustomBookmarksLabel == null)
                {
                    this.noCustomBookmarksLabel = new Label
                    {
                        FontAttributes = FontAttributes.Bold,
                        Text = SfPdfViewerResources.GetLocalizedString("NoBookmarks"),
                        FontSize = 16,
                        FontAutoScalingEnabled = false,
                        TextColor = this.OutlineNoBookMarkTextColor,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                    };
                }
                // Like the opposite swap in CheckCustomBookmarkList, the content change is queued
                // on the dispatcher.
                this.Dispatcher.Dispatch(() =>
                {
                    if (this.tabItems != null)
                        this.tabItems[1].Content = this.noCustomBookmarksLabel;
                });
            }
        }

        /// <summary>
        /// Create the back button.
        /// </summary>
        /// <returns>The button instance.</returns>
        Button CreateBackButton()
        {
            // Styled from the close button properties; the font size set here is overridden with
            // 18 in both idiom branches below.
            Button backButton = new MaterialIconButton
            {
                FontSize = this.OutlineCloseButtonFontSize,
                FontAttributes = FontAttributes.Bold,
                NormalTextColor = this.OutlineCloseButtonIconForegroundColor,
                HoverTextColor = this.OutlineCloseButtonHoverIconForegroundColor,
                PressedTextColor = this.OutlineCloseButtonPressedIconForegroundColor,
                NormalBorderColor = this.OutlineCloseButtonIconBorderColor,
                HoverBorderColor = this.OutlineCloseButtonHoverIconBorderColor,
                PressedBorderColor = this.OutlineCloseButtonPressedIconBorderColor,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                NormalBackgroundColor = this.OutlineCloseButtonBackgroundColor,
                HoverBackgroundColor = this.OutlineCloseButtonHoverBackgroundColor,
                PressedBackgroundColor = this.OutlineCloseButtonPressedBackgroundColor,
                NormalBorderThickness = this.OutlineCloseButtonIconBorderThickness,
                HoverBorderThickness = this.OutlineCloseButtonHoverIconBorderThickness,
                PressedBorderThickness = this.OutlineCloseButtonPressedIconBorderThickness
            };

            // Rotation follows the view's FlowDirection through its own converter instance,
            // separate from the shared field used by the outline rows.
            var rotationBinding = BindingHelper.CreateBinding<OutlineView, Microsoft.Maui.FlowDirection>(
            "FlowDirection",
            item => item.FlowDirection,
            converter: new FlowDirectionToRotationConverter(),
            bindingContext: this);
            backButton.SetBinding(Button.RotationProperty, rotationBinding);
            backButton.Clicked += this.CloseButton_Clicked;

            // Desktop and tablet get a close glyph named "Close" with the margin on its right
            // side; other idioms get a back glyph named "Back" with the margin on its left.
            // CreateTitleBar puts the button in the matching column.
            if (DeviceInfo.Current.Idiom == DeviceIdiom.Desktop || DeviceInfo.Current.Idiom == DeviceIdiom.Tablet)
            {
                backButton.Margin = new Thickness(0, 8, 8, 8);
                backButton.Text = "\ue70b";
                backButton.FontSize = 18;
                backButton.FontAutoScalingEnabled = false;
                backButton.SetAccessibility("Close", "", SemanticHeadingLevel.None);
                backButton.HorizontalOptions = LayoutOptions.Center;
            }
            else
            {
                backButton.Margin = new Thickness(8, 8, 0, 8);
                backButton.Text = "\ue72D";
                backButton.FontSize = 18;
                backButton.FontAutoScalingEnabled = false;
                backButton.SetAccessibility("Back", "", SemanticHeadingLevel.None);
                backButton.VerticalOptions = LayoutOptions.Center;
                backButton.HorizontalOptions = LayoutOptions.Center;
            }

            return backButton;
        }

        /// <summary>
        /// Create the title label.
        /// </summary>
        /// <returns>The label instance.</returns>
        Label CreateTitleLabel()
        {
            // Single-line title whose text is cut off at the end once it reaches the toolbar
            // constant width.
            Label titleLabel = new Label
            {
              FontAttributes = FontAttributes.Bold,
                Text = SfPdfViewerResources.GetLocalizedString("Outline"),
                WidthRequest = ToolbarConstants.OutlineLabelWidthRequest,
                FontSize = this.OutlineTitleFontSize,
                FontAutoScalingEnabled = false,
                TextColor = this.OutlineTitleTextColor,
                Background = Colors.Transparent,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            return titleLabel;
        }

        /// <summary>
        /// Create the title bar.
        /// </summary>
        /// <returns>The grid instance.</returns>
        Grid CreateTitleBar()
        {
            var backButton = CreateBackButton();
            var titleLabel = CreateTitleLabel();
            titleLabel.SetAccessibility("","",SemanticHeadingLevel.None);
            // One-pixel line spanning both columns in the second row under the title.
            var separatorLine = new Line
            {
                HeightRequest = 1,
                BackgroundColor = this.OutlineSeparatorBackgroundColor,
                Fill = new SolidColorBrush(Colors.Transparent),
            };
            Grid titleContainer = new Grid
            {
                Background = Colors.Transparent,
            };

            Grid.SetColumn(separatorLine, 0);
            Grid.SetColumnSpan(separatorLine, 2);
            Grid.SetRow(separatorLine, 1);
            Grid.SetRow(backButton, 0);
            Grid.SetRow(titleLabel, 0);

            // On desktop and tablet the title fills a star column with the 48-wide button column
            // on the right; on other idioms the 48-wide button column comes first.
            if (DeviceInfo.Current.Idiom == DeviceIdiom.Desktop || DeviceInfo.Current.Idiom == DeviceIdiom.Tablet)
            {
                titleContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                titleContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });
                Grid.SetColumn(backButton, 1);
                Grid.SetColumn(titleLabel, 0);
                titleLabel.Margin = new Thickness(16, 16, 0, 16);
            }
            else
            {
                titleContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });
                titleContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                Grid.SetColumn(backButton, 0);
                Grid.SetColumn(titleLabel, 1);
                titleLabel.Margin = new Thickness(8, 16, 0, 16);
            }

            // Rows of 56 and 1 add up to 57, the height of the title bar row in
            // CreateListViewContainer.
            titleContainer.RowDefinitions.Add(new RowDefinition { Height = new GridLength(56) });
            titleContainer.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            titleContainer.Children.Add(backButton);
            titleContainer.Children.Add(titleLabel);
            titleContainer.Children.Add(separatorLine);
            return titleContainer;
        }

        /// <summary>
        /// Create the SfListView for displaying the outline items.
        /// </summary>
        /// <returns>The SfListView instance.</returns>
        private Syncfusion.Maui.ListView.SfListView CreateOutlineListView()
        {

            // The hover style is built only once, on the first list created.
            if (this.listViewItemStyle == null)
            {
                var stateGroups = new VisualStateGroupList();
                var ContentCommonStates = new VisualStateGroup();

                var normalState = new VisualState { Name = "Normal" };
                normalState.Setters.Add(new Setter { Property = VisualElement.BackgroundProperty, Value = Colors.Transparent });
                ContentCommonStates.States.Add(normalState);


                var hoverState = new VisualState { Name = "PointerOver" };
                // Uses the themed hover color read at the time the style is built.
                hoverState.Setters.Add(new Setter { Property = VisualElement.BackgroundProperty, Value = this.OutlineHoverColor });
                ContentCommonStates.States.Add(hoverState);

                // Add visual states to the state group
                stateGroups.Add(ContentCommonStates);

                // Create the item style
                listViewItemStyle = new Style(typeof(Syncfusion.Maui.ListView.ListViewItem))
                {
                    Setters =
                    {
                        new Setter
                        {
                            // Setting VisualStateGroups through a style gives each ListViewItem
                            // the Normal and PointerOver states.
                            Property = VisualStateManager.VisualStateGroupsProperty,
                            Value = stateGroups
                        }
                    }
                };

                // Added to Resources without a key, so it acts as an implicit style for
                // ListViewItem elements within this view.
                this.Resources?.Add(this.listViewItemStyle);
            }

            // Rows size to their content; the top margin of 10 sits between the tab strip and the
            // first row.
            var tempListView = new Syncfusion.Maui.ListView.SfListView
            {
                AutoFitMode = Syncfusion.Maui.ListView.AutoFitMode.DynamicHeight,
                Margin = new Thickness(0, 10, 0, 0)
            };

            tempListView.ItemTapped += SfListView_ItemTapped;

            // Each row is built by GetListViewItemTemplate, which binds it to a
            // BookmarkPaneBindingContext.
            tempListView.ItemTemplate = new DataTemplate(() => { return GetListViewItemTemplate(); });

            return tempListView;
        }

        /// <summary>
        /// Create the custom bookmark Syncfusion ListView.
        /// </summary>
        private Syncfusion.Maui.ListView.SfListView CreateCustomBookmarkListView()
        {
            var tempListView = new Syncfusion.Maui.ListView.SfListView
            {
                AutoFitMode = Syncfusion.Maui.ListView.AutoFitMode.DynamicHeight,
                Margin = new Thickness(0, 10, 0, 0)
            };

            // Taps close the panel and raise CustomBookmarkItemTapped; scroll changes record the
            // offset and close the edit menu.
            tempListView.ItemTapped += this.CustomBookmarkListView_ItemTapped;
            tempListView.ScrollStateChanged += this.CustomBookmarkListView_ScrollStateChanged;
            tempListView.ItemTemplate = new DataTemplate(() => { return GetCustomBookmarkListViewItemTemplate(); });

            // Read once here, so the scroll offset can later come from the container's ScrollRows.
            this.customBookmarkListViewVisualContainer = Syncfusion.Maui.ListView.Helpers.SfListViewHelper.GetVisualContainer(tempListView);

            return tempListView;
        }

        /// <summary>
        /// Handles the SfListView scroll state changed event.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        private void CustomBookmarkListView_ScrollStateChanged(object? sender, Syncfusion.Maui.ListView.ScrollStateChangedEventArgs e)
        {
            // The container's scroll bar value is stored because EditOption_Clicked subtracts it
            // when placing the menu. The menu is closed because its position no longer matches its
            // row.
            if (this.customBookmarkListViewVisualContainer != null && this.customBookmarkListViewVisualContainer.ScrollRows != null)
                this.customBookmarkListViewScrollY = (int)this.customBookmarkListViewVisualContainer.ScrollRows.ScrollBar.Value;
            this.RemoveEditMenu();
        }

        /// <summary>
        /// Gets the custom bookmark cell template for list view.
        /// </summary>
        /// <returns>The viewcell instance.</returns>
        ViewCell GetCustomBookmarkListViewItemTemplate()
        {
            var viewCell = new ViewCell();

            // Two columns: the name fills the star column, and the edit button takes an auto-width
            // column at the end.
            Grid contentContainer = new Grid
            {
                Background = Colors.Transparent,
            };
            contentContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            contentContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

            // A button is used to show the name but is input transparent, so taps pass through to
            // the row and raise ItemTapped.
            var textLabel = new Button
            {
                FontSize = 14,
                FontAutoScalingEnabled = false,
                TextColor = this.OutlineTitleLabelTextColor,
                Background = Colors.Transparent,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 10, 0, 10),
                Margin = new Thickness(8, 0, 0, 0),
                InputTransparent = true,
                BorderWidth = 0,
            };

            // Bound two-way to the wrapper's BookmarkName, so the shown name follows later changes
            // to that property.
            textLabel.SetBinding(Button.TextProperty, BindingHelper.CreateBinding<CustomBookmarkBindingContext, string>("BookmarkName", item => item.BookmarkName, null, BindingMode.TwoWay));
            textLabel.SetAccessibility("","",SemanticHeadingLevel.None);
            Grid.SetColumn(textLabel, 0);
            contentContainer.Children.Add(textLabel);

            // The edit button opens the rename/delete menu for this row through
            // EditOption_Clicked. Its BindingContext is the row's wrapper, which sets the selected
            // index.
            Button moreMenu = new MaterialIconButton
            {
                Text = "\ue759",
                FontSize = 14,
                FontAutoScalingEnabled = false,
                FontFamily = "MauiMaterialAssets",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                CornerRadius = 20,
                NormalBackgroundColor = this.BookmarkMoreIconNormalBackgroundColor,
                HoverBackgroundColor = this.BookmarkMoreIconHoverBackgroundColor,
                PressedBackgroundColor = this.BookmarkMoreIconPressedBackgroundColor,
                NormalTextColor = this.BookmarkMoreIconNormalForegroundColor,
                HoverTextColor = this.BookmarkMoreIconHoverForegroundColor,
                PressedTextColor = this.BookmarkMoreIconPressedForegroundColor,
                BorderColor = Colors.Transparent
            };

            Grid.SetColumn(moreMenu, 1);
            moreMenu.SetAccessibility("Edit", "", SemanticHeadingLevel.None);
            moreMenu.Clicked += this.EditOption_Clicked;
            contentContainer.Children.Add(moreMenu);

            // Filled input layout that stays hidden until the wrapper's IsAllowEdit is true; the
            // binding is below.
            SfTextInputLayout entryLayout = new SfTextInputLayout
            {
                HeightRequest = 40,
                ShowHint = false,
                BackgroundColor = this.OutlineContainerBackgroundColor,
                FocusedStrokeThickness = 2,
                Stroke = this.BookmarkTextInputFocusedStrokeColor,
                ContainerType = Syncfusion.Maui.Core.ContainerType.Filled,
                ReserveSpaceForAssistiveLabels = false,
                InputViewPadding = new Thickness(8,0,0,0),
                UnfocusedStrokeThickness = 1,
            };

            // Watches visibility changes so the keyboard can be dismissed as the field hides.
            entryLayout.PropertyChanging += TextInputLayout_PropertyChanging;

            // Rename entry. Enter commits through CustomEntry_Completed, and losing focus records
            // it so the next panel tap commits it.
            var customEntry = new CustomBookmarkEditEntry
            {
                FontSize = 14,
                FontAutoScalingEnabled = false,
                Margin = new Thickness(12, 0, 0, 0),
                WidthRequest = 380,
                TextColor = this.OutlineTitleLabelTextColor,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Microsoft.Maui.Graphics.Color.FromArgb("#F3EDF7"),
            };
            customEntry.Completed += this.CustomEntry_Completed;
            customEntry.Unfocused += this.CustomizedEntry_Unfocused;
            entryLayout.Content = customEntry;

            // 32 by 32 trailing button inside the input layout that empties the entry.
            Button clearButton = new MaterialIconButton
            {
                Text = "\ue70b",
                FontAutoScalingEnabled = false,
                FontFamily = "MauiMaterialAssets",
                TextColor = this.OutlineTitleLabelTextColor,
                NormalBackgroundColor = this.BookmarkRenameCloseIconNormalBackgroundColor,
                HoverBackgroundColor = this.BookmarkRenameCloseIconHoverBackgroundColor,
                PressedBackgroundColor = this.BookmarkRenameCloseIconPressedBackgroundColor,
                NormalTextColor = this.BookmarkRenameCloseIconNormalForegroundColor,
                HoverTextColor = this.BookmarkRenameCloseIconHoverForegroundColor,
                PressedTextColor = this.BookmarkRenameCloseIconPressedForegroundColor,
                BorderColor = Colors.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 32,
                HeightRequest = 32,
                Padding = new Thickness(2),
                FontSize = 18,
                Margin = new Thickness(0,0,0,2)
            };

            entryLayout.TrailingView = clearButton;
            // Only the entry text is cleared; the bookmark keeps its name until the rename is
            // committed.
            clearButton.Clicked += (s, e) => customEntry.Text = string.Empty;
            // One-way binding from Bookmark.Name: typing does not write back, and the new name
            // reaches the bookmark only through UpdateRenameText.
            customEntry.SetBinding(Entry.TextProperty, BindingHelper.CreateBinding<CustomBookmarkBindingContext, string>("Bookmark.Name", item => item.Bookmark?.Name, null, BindingMode.OneWay, bindingContext: null));

            // Visibility follows IsAllowEdit, which RenameCustomBookmarkItem and CloseRenameEntry
            // set.
            var bindingVisibleMode = BindingHelper.CreateBinding <CustomBookmarkBindingContext, bool>("IsAllowEdit", item => item.IsAllowEdit, bindingContext: null);
            entryLayout.SetBinding(VisualElement.IsVisibleProperty, bindingVisibleMode);
            // Spanning both columns lets the input layout cover the name and the edit button while
            // renaming.
            Grid.SetColumnSpan(entryLayout, 2);
            contentContainer.Children.Add(entryLayout);

            viewCell.View = contentContainer;
            return viewCell;
        }

        /// <summary>
        /// Handles the input layout visibility changing.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void TextInputLayout_PropertyChanging(object? sender, Microsoft.Maui.Controls.PropertyChangingEventArgs e)
        {
            // PropertyChanging fires before the new value is applied, so IsVisible still holds the
            // old value. Seeing true means the field is about to hide, and the keyboard is
            // dismissed at that point.
            if (e.PropertyName == "IsVisible" && sender is SfTextInputLayout entryLayout && entryLayout.IsVisible)
            {
                (entryLayout.Content as CustomBookmarkEditEntry)?.HideKeyboard();
            }
        }

        /// <summary>
        /// Closes the rename entry of the selected custom bookmark.
        /// </summary>
        internal void CloseRenameEntry()
        {
            // Hides the selected row's rename field only when the index is valid for the wrapper
            // list; otherwise nothing changes.
            if (this.selectedCutomBookmarkIndex > -1 && this.currentCustomBookmarBindingList != null && this.currentCustomBookmarBindingList.Count() > this.selectedCutomBookmarkIndex)
                this.currentCustomBookmarBindingList[this.selectedCutomBookmarkIndex].IsAllowEdit = false;
        }

        /// <summary>
        /// Handles the completed event of the customized entry.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void CustomEntry_Completed(object? sender, EventArgs e)
        {
            // Enter commits the typed text, with an empty entry stored as "Untitled".
            if (sender is Entry entry)
                this.UpdateRenameText(entry.Text);
            // Clears the record of the open edit button so the next click on it opens the menu
            // again.
            this.selectedMoreMenu = null;
        }

        /// <summary>
        /// Handles the unfocused event of the customized entry.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void CustomizedEntry_Unfocused(object? sender, FocusEventArgs e)
        {
            // Only records the entry; the commit waits for a tap on the panel.
            this.currentRenameEntry = sender as CustomBookmarkEditEntry;
        }

        /// <summary>
        /// Handles the click event of the edit option.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void EditOption_Clicked(object? sender, EventArgs e)
        {
            // Any open menu or rename field is closed before this click is handled.
            this.RemoveEditMenu();
            this.CloseRenameEntry();

            if (this.editMenu != null && this.outlineContainer != null && this.customBookmarkListView != null && this.tabViewContainer != null && sender is Microsoft.Maui.Controls.Button button)
            {
                // Puts the menu's right part under the button: the panel's X, plus the button's X
                // within its row, minus the 133 menu width, plus 12. With the panel at 450 and the
                // button at 300, x is 450 + 300 - 133 + 12 = 629.
                double xPosition = this.outlineContainer.X + (button.X - this.editMenu.WidthRequest) + 12;
                // Starting point: the top of the tab container plus the list's offset inside it.
                var yPosition = this.tabViewContainer.Y + this.customBookmarkListView.Y;
                // Attached before positioning; RemoveEditMenu later detects that it is open
                // through its Parent.
                this.Children.Add(this.editMenu);

                // Reads the scroll offset at this moment so the position is correct even if no
                // scroll event has fired yet.
                if (this.customBookmarkListViewVisualContainer != null && this.customBookmarkListViewVisualContainer.ScrollRows != null)
                    this.customBookmarkListViewScrollY = (int)this.customBookmarkListViewVisualContainer.ScrollRows.ScrollBar.Value;

                // Sets selectedCutomBookmarkIndex from this row's wrapper before the loop below
                // uses it.
                this.AssignSelectedCustomIndex(button.BindingContext);

                // Adds the clicked row's height once for each row up to and including the selected
                // one, which takes all rows to be that height. For index 2 with 40-high rows this
                // adds 120.
                for (int index = 0; index <= this.selectedCutomBookmarkIndex; index++)
                {
                    if (button.Parent is Grid parent)
                        yPosition += parent.Height;
                }

                yPosition -= this.customBookmarkListViewScrollY;
                // If the menu plus a 48 offset would pass the bottom, it is pinned to the bottom
                // edge; otherwise it drops 48 below. With a start of 67 + 120 = 187, no scroll,
                // and a view height of 800: 187 + 96 + 48 = 331, which is less than 800, so y
                // becomes 235.
                if ((yPosition + this.editMenu.HeightRequest + 48) > this.Height)
                {
                    yPosition = this.Height - this.editMenu.HeightRequest;
                }
                else
                {
                    yPosition += 48;
                }

                // The bounds use the fixed menu size and the computed top-left point.
                AbsoluteLayout.SetLayoutBounds(this.editMenu, new Rect(xPosition, yPosition, this.editMenu.WidthRequest, this.editMenu.HeightRequest));
            }

            if (sender is MaterialIconButton moreMenu)
            {
                // A second click on the same edit button closes the menu that the block above had
                // just reopened, so the button toggles.
                if (this.selectedMoreMenu == moreMenu)
                {
                    this.RemoveEditMenu();
                    this.selectedMoreMenu = null;
                }
                else
                {
                    this.selectedMoreMenu = moreMenu;
                    // The pressed color is put into NormalBackgroundColor so the button stays
                    // highlighted while its menu is open.
                    moreMenu.NormalBackgroundColor = this.BookmarkMoreIconPressedBackgroundColor;
                }
            }
        }

        /// <summary>
        /// Removes the edit menu from the view.
        /// </summary>
        void RemoveEditMenu()
        {
            // Acts only while the menu is attached, so extra calls do nothing.
            if (this.editMenu != null && this.editMenu.Parent != null)
            {
                var dataTemplate = (this.editMenu.Content as SfListView)?.ItemTemplate;
                if (dataTemplate != null)
                {
                    var viewCell = (ViewCell)dataTemplate.CreateContent();
                    var horizontalStackLayout = viewCell.View as HorizontalStackLayout;
                    if (horizontalStackLayout != null)
                    {
                        horizontalStackLayout.BackgroundColor = Colors.Transparent;
                    }
                }


                // Restores the edit button's normal background but keeps the reference, so a click
                // on the same button still counts as a second click.
                if (selectedMoreMenu != null)
                {
                    selectedMoreMenu.NormalBackgroundColor = this.BookmarkMoreIconNormalBackgroundColor;
                }
                this.Children.Remove(this.editMenu);
            }
        }

        /// <summary>
        /// Assigns the selected custom index.
        /// </summary>
        /// <param name="edit">The bindingcontext instance.</param>
        void AssignSelectedCustomIndex(object? edit)
        {
            if (this.customBookmarkListView != null && this.customBookmarksElements != null && edit is CustomBookmarkBindingContext customitem && customitem.Bookmark != null)
            {
                // IndexOf gives the position in the caller's collection, the index both lists are
                // addressed by; it is -1 when the bookmark is not found.
                this.selectedCutomBookmarkIndex = this.customBookmarksElements.IndexOf(customitem.Bookmark);
            }
        }

        /// <summary>
        /// Create the list view container.
        /// </summary>
        /// <param name="tabView">The tab view instance.</param>
        /// <returns>The grid instance.</returns>
        Grid CreateListViewContainer(Grid tabView)
        {
            var contentLayout = new Grid
            {
                Background = this.OutlineContainerBackgroundColor,
                RowSpacing = 0,
            };
            var titleBar = CreateTitleBar();
            // The 57 row fits the title bar's 56 plus 1 rows; the tab view takes the rest of the
            // height.
            contentLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(57) });
            contentLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            Grid.SetRow(titleBar, 0);
            Grid.SetRow(tabView, 1);
            contentLayout.Children.Add(titleBar);
            contentLayout.Children.Add(tabView);
            return contentLayout;
        }

        /// <summary>
        /// Create the overlay container.
        /// </summary>
        /// <returns>The grid instance.</returns>
        Grid CreateOverlayContainer()
        {
            var overlayContainer = new Grid
            {
                Background = Colors.Transparent,
            };

            overlayContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // The panel is 350 wide in the right column; the star column on the left takes the
            // rest of the width.
            overlayContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(350) });
            overlayContainer.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // Covers the left column; tapping it closes the panel like the close button.
            var backgroundView = new SemiTransparentBackgroundView();
            backgroundView.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    Close();
                }),
            });

            Grid.SetColumn(backgroundView, 0);
            overlayContainer.Children.Add(backgroundView);
            return overlayContainer;
        }

        /// <summary>
        /// Gets the cell template for list view.
        /// </summary>
        /// <returns>The viewcell instance.</returns>
        ViewCell GetListViewItemTemplate()
        {
            var viewCell = new ViewCell();

            Grid contentContainer = new Grid
            {
                Background = Colors.Transparent,
            };
            // A 48-wide column holds the expander, and the title fills the rest.
            contentContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(48) });
            contentContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // Expander button styled by the Expander property group; it is shown only for rows
            // with children.
            var rotateButton = new MaterialIconButton
            {
                FontSize = this.OutlineExpanderFontSize,
                FontFamily = "MauiMaterialAssets",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                CornerRadius = (int)this.OutlineExpanderCornerRadius,
                NormalBackgroundColor = this.OutlineExpanderBackgroundColor,
                HoverBackgroundColor = this.OutlineExpanderHoverBackgroundColor,
                PressedBackgroundColor = this.OutlineExpanderPressedBackgroundColor,
                NormalTextColor = this.OutlineExpanderIconForegroundColor,
                HoverTextColor = this.OutlineExpanderHoverIconForegroundColor,
                PressedTextColor = this.OutlineExpanderPressedIconForegroundColor,
                NormalBorderColor = this.OutlineExpanderIconBorderColor,
                HoverBorderColor = this.OutlineExpanderHoverIconBorderColor,
                PressedBorderColor = this.OutlineExpanderPressedIconBorderColor,
                NormalBorderThickness = this.OutlineExpanderIconBorderThickness,
                HoverBorderThickness = this.OutlineExpanderHoverIconBorderThickness,
                PressedBorderThickness = this.OutlineExpanderPressedIconBorderThickness
            };
            rotateButton.SetAccessibility("Expand", "", SemanticHeadingLevel.None);
            // Rotation follows the view's FlowDirection through the shared converter.
            var rotationBinding = BindingHelper.CreateBinding<OutlineView, Microsoft.Maui.FlowDirection>("FlowDirection", view => view.FlowDirection, converter: this.flowDirectionToRotationConverter, bindingContext: this);
            rotateButton.SetBinding(Button.RotationProperty, rotationBinding);
            // The glyph is chosen from IsExpanded by the shared expand icon converter, which also
            // reads its IsRTL flag.
            var textBinding = BindingHelper.CreateBinding<BookmarkPaneBindingContext, bool>("IsExpanded", view => view.IsExpanded, converter: this.outlineElementExpandIconConverter);
            rotateButton.SetBinding(Button.TextProperty, textBinding);
            // Binds the row's own binding context to CommandParameter, which is how
            // ExpandButton_Clicked gets the row's BookmarkPaneBindingContext.
            var btnParameterBinding = BindingHelper.CreateBinding<object, object>("Self", item => item, (item, value) => { });
            rotateButton.SetBinding(Button.CommandParameterProperty, btnParameterBinding);
            var isExpandableIconBinding = BindingHelper.CreateBinding<BookmarkPaneBindingContext, bool>("HasChildren", viewModel => viewModel.HasChildren);
            rotateButton.SetBinding(Button.IsVisibleProperty, isExpandableIconBinding);
            Grid.SetColumn(rotateButton, 0);
            // Clicking expands or collapses the row's children in the flat list.
            rotateButton.Clicked += this.ExpandButton_Clicked;
            contentContainer.Children.Add(rotateButton);

            // Input transparent, so taps go to the row and open the entry rather than to this
            // button.
            var textLabel = new Button
            {
                FontSize = OutlineTitleLabelFontSize,
                FontAutoScalingEnabled = false,
                TextColor = this.OutlineTitleLabelTextColor,
                Background = Colors.Transparent,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 10, 0, 10),
                InputTransparent = true,
                BorderWidth = 0,
            };
            textLabel.SetBinding(Button.TextProperty, BindingHelper.CreateBinding<BookmarkPaneBindingContext, string>("Title", item => item.Title));
            textLabel.SetAccessibility("","",SemanticHeadingLevel.None);
            // The left margin grows 12 per nesting level in UpdateItemsOnExpand, and the converter
            // turns it into the row's Margin, which indents child rows.
            var marginBinding = BindingHelper.CreateBinding<BookmarkPaneBindingContext, int>("LeftMargin", item => item.LeftMargin, converter: this.outlineElementMarginConverter);
            contentContainer.SetBinding(View.MarginProperty, marginBinding);
            // Padding depends on whether the row has children, through the padding converter.
            var paddingBinding = BindingHelper.CreateBinding<BookmarkPaneBindingContext, bool>("HasChildren", item => item.HasChildren, converter: this.outlineElementPaddingConverter);
            contentContainer.SetBinding(Layout.PaddingProperty, paddingBinding);
            Grid.SetColumn(textLabel, 1);
            contentContainer.Children.Add(textLabel);

            viewCell.View = contentContainer;
            return viewCell;
        }

        /// <summary>
        /// Handles the Click event of the expand button.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        private void ExpandButton_Clicked(object? sender, EventArgs e)
        {
            Microsoft.Maui.Controls.Button? button = (Microsoft.Maui.Controls.Button?)sender;
            var viewModel = button?.CommandParameter as BookmarkPaneBindingContext;
            // Acts only when the clicked button carries a row context and the flat list exists.
            if (button != null && viewModel != null && this.currentListElements != null)
            {
                // The position just after the clicked row; the row there, if any, is the one the
                // children are inserted before.
                int currentIndex = this.currentListElements.IndexOf(viewModel) + 1;
                BookmarkPaneBindingContext? item = null;
                if (currentIndex < this.currentListElements.Count)
                {
                    item = this.currentListElements[currentIndex];
                }

                // A collapsed row has its children inserted ahead of the next row, or at the end
                // when it is the last row.
                if (!viewModel.IsExpanded)
                {
                    this.UpdateItemsOnExpand(viewModel, item);
                }
                else
                {
                    // An expanded row removes every following row deeper than itself until it
                    // reaches a row at the same or lower depth, or the end of the list. With [A 0,
                    // a1 12, a11 24, B 0], collapsing A removes a1 and a11 and stops at B.
                    var childrenItem = this.currentListElements[currentIndex];
                    while (childrenItem.LeftMargin > viewModel.LeftMargin && currentIndex < this.currentListElements.Count)
                    {
                        this.currentListElements.Remove(childrenItem);
                        // After a removal the next row moves into currentIndex. Once the list ends
                        // at that index, the loop condition stops on the count check.
                        if (currentIndex < this.currentListElements.Count)
                            childrenItem = this.currentListElements[currentIndex];
                    }
                }
                // Flipped last, so the checks above see the state before the click.
                viewModel.IsExpanded = !viewModel.IsExpanded;
            }
        }

        /// <summary>
        /// Update the items on expanded or collapsed 
        /// </summary>
        /// <param name="viewModel">The viewModel instance.</param>
        /// <param name="nextItem">TheNext item instance.</param>
        void UpdateItemsOnExpand(BookmarkPaneBindingContext? viewModel, BookmarkPaneBindingContext? nextItem)
        {
            // Does nothing for a row without children or before the flat list exists.
            if (this.currentListElements != null && viewModel?.Children != null)
            {
                foreach (BookmarkPaneBindingContext children in viewModel.Children)
                {
                    // Each child is inserted just before nextItem, whose index grows by one with
                    // each insert, so children keep their order. With [A, B] and children a1 and
                    // a2: a1 goes in at 1, giving [A, a1, B], and a2 goes in at 2, giving [A, a1,
                    // a2, B].
                    int insertIndex = this.currentListElements.Count;
                    if (nextItem != null)
                    {
                        insertIndex = this.currentListElements.IndexOf(nextItem);
                    }

                    // Each level adds 12 to the margin; a top-level row at 0 gives its children 12
                    // and its grandchildren 24.
                    children.LeftMargin = viewModel.LeftMargin + 12;
                    this.currentListElements.Insert(insertIndex, children);
                    // A child still marked expanded from an earlier expand gets its own children
                    // inserted right after it, before the same nextItem. Collapsing leaves deeper
                    // IsExpanded flags alone, so re-expanding restores the deeper levels.
                    if (children.HasChildren && children.IsExpanded)
                    {
                        this.UpdateItemsOnExpand(children, nextItem);
                    }
                }
            }
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Handles the Click event of the back button.
        /// </summary>
        /// <param name="sender">The sender instance.</param>
        /// <param name="e">The event arguments.</param>
        void CloseButton_Clicked(object? sender, EventArgs e)
        {
            // Closes the panel and forgets the open edit button.
            this.Close();
            this.selectedMoreMenu = null;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Clears the current selected items
        /// </summary>
        internal void ClearSelection()
        {
            // Clears selections in both lists.
            this.listView?.SelectedItems?.Clear();
            this.customBookmarkListView?.SelectedItems?.Clear();
        }

        /// <summary>
        /// Closes the outline view.
        /// </summary>
        internal void Close()
        {
            // Acts only while the view is a child of SfPdfViewer; otherwise nothing happens.
            if (this.Parent is SfPdfViewer pdfViewer)
            {
                // Sets the viewer's visibility flag to false first; the child removal is queued
                // through DispatcherUtils and happens after this call returns.
                pdfViewer.SetValue(SfPdfViewer.IsOutlineViewVisibleProperty, false);
                DispatcherUtils.Dispatch(this, () =>
                {
                    pdfViewer.Children.Remove(this);
                });
            }
        }


        /// <summary>
        /// Unloads this instance and clears resources.
        /// </summary>
        internal void Unload()
        {
            // When the outline tab showed its placeholder (empty row list and label created), both
            // tabs get their lists back, so a later PopulateInitialBookmarks starts from the
            // normal layout.
            if (this.outlineContainer != null && this.listView != null && this.noBookmarksLabel != null && this.currentListElements?.Count == 0)
            {
                if (this.tabItems != null && this.tabItems[0].Content != this.listView)
                {
                    this.tabItems[0].Content = this.listView;
                }

                if (this.tabItems != null && this.tabItems[1].Content != this.customBookmarkListView)
                {
                    this.tabItems[1].Content = this.customBookmarkListView;
                }
            }
            // Empties the outline rows and detaches the panel from the viewer.
            this.currentListElements?.Clear();
            this.Close();
        }
        #endregion

        #region Theme

        /// <summary>
        /// Called when the control's theme changes.
        /// </summary>
        /// <param name="oldTheme">The old theme.</param>
        /// <param name="newTheme">The new theme.</param>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Each call links one bindable property to a theme resource key, so the property takes
            // the theme's value for that key. Controls that already copied the old value keep it.
            this.SetDynamicResource(OutlineHoverColorProperty, "SfPdfViewerNormalContextMenuHoverColor");
            this.SetDynamicResource(OutlineTitleFontSizeProperty, "SfPdfViewerNormalOutlineTitleFontSize");
            this.SetDynamicResource(OutlineTitleTextColorProperty, "SfPdfViewerNormalOutlineTitleTextColor");
            this.SetDynamicResource(OutlineTabViewContainerBackgroundProperty, "SfPdfViewerOutlineTabViewContainerBackgroundColor");
            this.SetDynamicResource(OutlineNoBookMarkTextColorProperty, "SfPdfViewerOutlineNoBookMarkTextColor");

            // Expander size and corner radius; the radius is truncated to int when a row is built.
            this.SetDynamicResource(OutlineExpanderFontSizeProperty, "SfPdfViewerNormalOutlineExpanderFontSize");
            this.SetDynamicResource(OutlineExpanderCornerRadiusProperty, "SfPdfViewerNormalOutlineExpanderCornerRadius");

            // Expander color and thickness groups, each with Normal, Hover and Pressed keys.
            this.SetDynamicResource(OutlineExpanderBackgroundColorProperty, "SfPdfViewerNormalOutlineExpanderBackgroundColor");
            this.SetDynamicResource(OutlineExpanderHoverBackgroundColorProperty, "SfPdfViewerHoverOutlineExpanderBackgroundColor");
            this.SetDynamicResource(OutlineExpanderPressedBackgroundColorProperty, "SfPdfViewerPressedOutlineExpanderBackgroundColor");

            this.SetDynamicResource(OutlineExpanderIconBorderColorProperty, "SfPdfViewerNormalOutlineExpanderButtonIconBorderColor");
            this.SetDynamicResource(OutlineExpanderHoverIconBorderColorProperty, "SfPdfViewerHoverOutlineExpanderButtonIconBorderColor");
            this.SetDynamicResource(OutlineExpanderPressedIconBorderColorProperty, "SfPdfViewerPressedOutlineExpanderButtonIconBorderColor");

            this.SetDynamicResource(OutlineExpanderIconBorderThicknessProperty, "SfPdfViewerNormalOutlineExpanderButtonIconBorderThickness");
            this.SetDynamicResource(OutlineExpanderHoverIconBorderThicknessProperty, "SfPdfViewerHoverOutlineExpanderButtonIconBorderThickness");
            this.SetDynamicResource(OutlineExpanderPressedIconBorderThicknessProperty, "SfPdfViewerPressedOutlineExpanderButtonIconBorderThickness");

            this.SetDynamicResource(OutlineExpanderIconForegroundColorProperty, "SfPdfViewerNormalOutlineExpanderButtonIconForegroundColor");
            this.SetDynamicResource(OutlineExpanderHoverIconForegroundColorProperty, "SfPdfViewerHoverOutlineExpanderButtonIconForegroundColor");
            this.SetDynamicResource(OutlineExpanderPressedIconForegroundColorProperty, "SfPdfViewerPressedOutlineExpanderButtonIconForegroundColor");

            this.SetDynamicResource(OutlineSeparatorBackgroundColorProperty, "SfPdfViewerNormalOutlineSeparatorBackgroundColor");
            this.SetDynamicResource(OutlineContainerBackgroundColorProperty, "SfPdfViewerNormalOutlineContainerBackgroundColor");

            this.SetDynamicResource(OutlineTitleLabelFontSizeProperty, "SfPdfViewerNormalOutlineTitleLabelFontSize");
            this.SetDynamicResource(OutlineTitleLabelTextColorProperty, "SfPdfViewerNormalOutlineTitleLabelTextColor");

            // Close button groups, with the same Normal, Hover and Pressed pattern.
            this.SetDynamicResource(OutlineCloseButtonBackgroundColorProperty, "SfPdfViewerNormalOutlineCloseButtonBackgroundColor");
            this.SetDynamicResource(OutlineCloseButtonHoverBackgroundColorProperty, "SfPdfViewerHoverOutlineCloseButtonBackgroundColor");
            this.SetDynamicResource(OutlineCloseButtonPressedBackgroundColorProperty, "SfPdfViewerPressedOutlineCloseButtonBackgroundColor");

            this.SetDynamicResource(OutlineCloseButtonFontSizeProperty, "SfPdfViewerNormalOutlineCloseButtonFontSize");

            this.SetDynamicResource(OutlineCloseButtonIconBorderColorProperty, "SfPdfViewerNormalOutlineCloseButtonIconBorderColor");
            this.SetDynamicResource(OutlineCloseButtonHoverIconBorderColorProperty, "SfPdfViewerHoverOutlineCloseButtonIconBorderColor");
            this.SetDynamicResource(OutlineCloseButtonPressedIconBorderColorProperty, "SfPdfViewerPressedOutlineCloseButtonIconBorderColor");

            this.SetDynamicResource(OutlineCloseButtonIconBorderThicknessProperty, "SfPdfViewerNormalOutlineCloseButtonIconBorderThickness");
            this.SetDynamicResource(OutlineCloseButtonHoverIconBorderThicknessProperty, "SfPdfViewerHoverOutlineCloseButtonIconBorderThickness");
            this.SetDynamicResource(OutlineCloseButtonPressedIconBorderThicknessProperty, "SfPdfViewerPressedOutlineCloseButtonIconBorderThickness");

            this.SetDynamicResource(OutlineCloseButtonIconForegroundColorProperty, "SfPdfViewerNormalOutlineCloseButtonIconForegroundColor");
            this.SetDynamicResource(OutlineCloseButtonHoverIconForegroundColorProperty, "SfPdfViewerHoverOutlineCloseButtonIconForegroundColor");
            this.SetDynamicResource(OutlineCloseButtonPressedIconForegroundColorProperty, "SfPdfViewerPressedOutlineCloseButtonIconForegroundColor");

            // Keys for the edit button in each custom bookmark row; the pressed background is also
            // the open-menu highlight.
            this.SetDynamicResource(BookmarkMoreIconNormalBackgroundColorProperty, "SfPdfViewerNormalBookmarkMoreIconBackgroundColor");
            this.SetDynamicResource(BookmarkMoreIconHoverBackgroundColorProperty, "SfPdfViewerHoverBookmarkMoreIconBackgroundColor");
            this.SetDynamicResource(BookmarkMoreIconPressedBackgroundColorProperty, "SfPdfViewerPressedBookmarkMoreIconBackgroundColor");

            this.SetDynamicResource(BookmarkMoreIconNormalForegroundColorProperty, "SfPdfViewerNormalBookmarkMoreIconForegroundColor");
            this.SetDynamicResource(BookmarkMoreIconHoverForegroundColorProperty, "SfPdfViewerHoverBookmarkMoreIconForegroundColor");
            this.SetDynamicResource(BookmarkMoreIconPressedForegroundColorProperty, "SfPdfViewerPressedBookmarkMoreIconForegroundColor");

            this.SetDynamicResource(BookmarkEditMenuItemBackgroundColorProperty, "SfPdfViewerNormalBookmarkEditMenuItemBackgroundColor");
            this.SetDynamicResource(BookmarkEditMenuItemIconColorProperty, "SfPdfViewerNormalBookmarkEditMenuItemIconColor");

            this.SetDynamicResource(OutlineEditMenuItemHoverBackgroundColorProperty, "SfPdfViewerNormalOutlineMenuItemHoverBackgroundColor");

            // Floating add button colors for its enabled and disabled states.
            this.SetDynamicResource(BookmarkButtonDisableBackgroundColorProperty, "SfPdfViewerDisableBookmarkButtonBackgroundColor");
            this.SetDynamicResource(BookmarkButtonDisableForegroundColorProperty, "SfPdfViewerDisableBookmarkButtonForegroundColor");
            this.SetDynamicResource(BookmarkButtonBackgroundColorProperty, "SfPdfViewerNormalBookmarkButtonBackgroundColor");
            this.SetDynamicResource(BookmarkButtonForegroundColorProperty, "SfPdfViewerNormalBookmarkButtonForegroundColor");

            this.SetDynamicResource(BookmarkEditMenuItemTextColorProperty, "SfPdfViewerNormalBookmarkEditMenuItemTextColor");
            this.SetDynamicResource(OutlineNoOutLineNormalTextColorProperty, "SfPdfViewerOutlineNoOutlineNormalTextColor");

            // Rename clear button colors, followed by the rename field's stroke.
            this.SetDynamicResource(BookmarkRenameCloseIconNormalBackgroundColorProperty, "SfPdfViewerNormalBookmarkRenameCloseIconBackgroundColor");
            this.SetDynamicResource(BookmarkRenameCloseIconHoverBackgroundColorProperty, "SfPdfViewerHoverBookmarkRenameCloseIconBackgroundColor");
            this.SetDynamicResource(BookmarkRenameCloseIconPressedBackgroundColorProperty, "SfPdfViewerPressedBookmarkRenameCloseIconBackgroundColor");

            this.SetDynamicResource(BookmarkRenameCloseIconNormalForegroundColorProperty, "SfPdfViewerNormalBookmarkRenameCloseIconForegroundColor");
            this.SetDynamicResource(BookmarkRenameCloseIconHoverForegroundColorProperty, "SfPdfViewerHoverBookmarkRenameCloseIconForegroundColor");
            this.SetDynamicResource(BookmarkRenameCloseIconPressedForegroundColorProperty, "SfPdfViewerPressedBookmarkRenameCloseIconForegroundColor");

            this.SetDynamicResource(BookmarkTextInputFocusedStrokeColorProperty, "SfPdfViewerBookmarkTextInputFocusedStrokeColor");
        }


        /// <summary>
        /// Applies the dynamic styles.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            // Runs from the constructor before any control is built.
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        /// <summary>
        /// Called when the common theme changes.
        /// </summary>
        /// <param name="oldTheme">The old theme.</param>
        /// <param name="newTheme">The new theme.</param>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
            // No work is done for common theme changes; only control theme changes re-link
            // resources.
            return;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Detaches handlers and templates and clears the lists. The outline list, tab items, tab
        /// view and edit menu list are set to null; the bookmarks list keeps its reference with its
        /// handler and template removed.
        /// </summary>
        internal void DisposeItem()
        {
            if (this.editListItem != null)
            {
                // Clears and unhooks the edit menu list.
                this.editListItem?.Clear();
                this.editListItem.ItemTapped -= this.EditListItem_ItemTapped;
                this.editListItem.ItemTemplate = null!;
                this.editListItem = null;
            }
            // Clears the outline rows and the wrappers and drops the references.
            this.currentListElements?.Clear();
            this.currentListElements = null;
            this.currentCustomBookmarBindingList?.Clear();
            this.currentCustomBookmarBindingList = null;
            // Clears the caller's bookmark collection through the shared reference, so the owner
            // sees it emptied too.
            this.customBookmarksElements?.Clear();
            this.customBookmarksElements = null;
            
            if(this.customBookmarkListView != null)
            { 
                // Unhooks the bookmarks list's tap and scroll handlers, removes its template and
                // detaches its platform handler before clearing it.
                this.customBookmarkListView.ItemTapped -= this.CustomBookmarkListView_ItemTapped;
                this.customBookmarkListView.ScrollStateChanged -= this.CustomBookmarkListView_ScrollStateChanged;
                this.customBookmarkListView.ItemTemplate = null!;
                this.customBookmarkListView.Handler = null;
                this.customBookmarkListView.Clear();
            }
            
            if(this.listView != null)
            {
                // The outline list gets the same teardown and then its field is set to null.
                this.listView.ItemTapped -= this.SfListView_ItemTapped;
                this.listView.ItemTemplate = null!;
                this.listView?.Clear();
                this.listView.Handler = null;
                this.listView = null;
            }
            if (this.tabItems != null)
            {
                // Clears both tabs and unhooks the tab view's selection handler, detaching its
                // handler as well.
                this.tabItems.Clear();
                this.tabItems = null;
            }
            if (this.tabView != null)
            { 
                this.tabView.SelectionChanged -= TabView_SelectionChanged;
                this.tabView.Handler = null;
                this.tabView = null;
            }
            // Finally empties the container that hosted the tab view.
            this.tabViewContainer?.Clear();
        }
        #endregion
    }
}
