using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Platform;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Constant class that holds sizes, that are initialized in this PdfViewer.
    /// </summary>
    internal static class ToolbarConstants
    {
        /// <summary>
        /// Represents the height of the bottom toolbar.
        /// </summary>
        internal static double BottomToolbarHeight = 64;

        /// <summary>
        /// Represents the width of the more options toolbar.
        /// </summary>
        internal static double MoreOptionToolbarWidth = 177;

        /// <summary>
        /// Represents the top margin of the more options toolbar.
        /// </summary>
        internal static double MoreOptionToolbarTopMargin = 52;

        /// <summary>
        /// Represents the width of the StampListView toolbar.
        /// </summary>
        internal static double StampListViewToolbarWidth = 79 + 52 + 65;

        /// <summary>
        /// Represents the top margin of the list view toolbar.
        /// </summary>
        internal static double ListViewToolbarTopMargin = 105;

        /// <summary>
        /// Represents the height of the StampTabView on a mobile device.
        /// </summary>
        internal static double StampTabViewHeightMobile = 349;

        /// <summary>
        /// Represents the height of the StampTabView on a tablet.
        /// </summary>
        internal static double StampTabViewHeightTablet = 398;

        /// <summary>
        /// Represents the top margin of the StampTabView on a mobile device.
        /// </summary>
        internal static double StampTabViewTopMarginMobile = 21;

        /// <summary>
        /// Represents the top margin of the StampTabView on a tablet.
        /// </summary>
        internal static double StampTabViewTopMarginTablet = 30;

        /// <summary>
        /// Represents the height of the StampTabBar.
        /// </summary>
        internal static double StampTabBarHeight = 48;

        /// <summary>
        /// Represents the width of the match case MenuDialog.
        /// </summary>
        internal static double MatchCaseMenuWidth = 155;

        /// <summary>
        /// Represents the height of the match case MenuDialog.
        /// </summary>
        internal static double MatchCaseMenuHeight = 56;

        /// <summary>
        /// Represents the width of the search Dialog.
        /// </summary>
        internal static double SearchDialogWidth = 437;

        /// <summary>
        /// Represents the height of the top toolbar in desktop mode.
        /// </summary>
        internal static double TopToolbarDesktopHeight = 57;

        /// <summary>
        /// Represents the height and width of the StampTabView's ListView in desktop mode.
        /// </summary>
        internal static double StampListViewHeightDesktop = 196;

        /// <summary>
        /// Represents the height and width of the StampTabView's ListViewItem in desktop mode.
        /// </summary>
        internal static double StampListViewItemHeightDesktop = 196;

        /// <summary>
        /// Represents the width of the signature view in desktop mode.
        /// </summary>
        internal static double SignatureViewWidthDesktop = 230;

        /// <summary>
        /// Represents the width of the list view in desktop mode.
        /// </summary>
        internal static double ListViewWidthDesktop = 176;

        /// <summary>
        /// Represents the width of the color picker view in desktop mode.
        /// </summary>
        internal static double ColorPickerDesktop = 316;

        /// <summary>
        /// Represents the width of the font size list view.
        /// </summary>
        internal static double FontSizeListView = 88;

        /// <summary>
        /// Represents the height of the StampTabView's ListView in mobile portrait mode.
        /// </summary>
        internal static double StampListViewHeightMobilePortrait = 260;

        /// <summary>
        /// Represents the size of the sticky note icon list view.
        /// </summary>
        internal static double StickyNoteIconListView = 177;

        /// <summary>
        /// Represents the Outline label's widthrequest.
        /// </summary>
        internal static double OutlineLabelWidthRequest = 284;

        /// <summary>
        /// Represents the SearchDialog label's widthrequest.
        /// </summary>
        internal static double SearchDialogLabelWidthRequest = 304;

        /// <summary>
        /// Represents the SignaturePad dialog's width request.
        /// </summary>
        internal static double SignaturePadDialogWidthRequest = 280;

        /// <summary>
        /// Represents the Integrated SignatureView label's width request.
        /// </summary>
        internal static double IntegratedSignatureViewlabelWidthRequest = 270;

        /// <summary>
        /// Represents the SignatureSwipeView label's width request.
        /// </summary>
        internal static double SignatureSwipeViewLabelWidthRequest = 230;

        /// <summary>
        /// Represents the PageListView label items width request.
        /// </summary>
        internal static double PageListViewLabelItemsWidthRequest = 126;

        /// <summary>
        /// Represents the sticky note icon's list view label items width request.
        /// </summary>
        internal static double StickyNoteIconListViewLabelItemsWidthRequest = 127;

        /// <summary>
        /// Represents the ViewModeOptions label items width request.
        /// </summary>
        internal static double ViewModeOptionsLabelItemsWidthRequest = 147;

        /// <summary>
        /// Represents the ShapeAnnotation label items width request.
        /// </summary>
        internal static double ShapeAnnotationListViewLabelItemsWidthRequest = 225 + -105;

        /// <summary>
        /// Represents the TextMarkupAnnotation label items width request.
        /// </summary>
        internal static double TextMarkupAnnotationListViewLabelItemsWidthRequest = 52 * 2 + 16;

        /// <summary>
        /// Represents the ToolBarButtonIcon label width request
        /// </summary>
        internal static double ToolBarButtonIconLabelWidthRequest = 143;

        /// <summary>
        /// Represents the icon's size.
        /// </summary>
        internal static int IconSize = 40;
    }
}
