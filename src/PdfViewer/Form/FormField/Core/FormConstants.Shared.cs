/*
 * Shared static defaults for form rendering: a partly transparent background color, item height,
 * check mark size and combo box list heights.
 */
namespace Syncfusion.Maui.PdfViewer
{
    internal class FormConstants
    {
        internal static Color DefaultBackgroundColor = Color.FromRgba(204, 215, 255, 200);
        internal static double DefaultItemHeight = 14;
        internal static float DefaultCheckBoxCheckSize = 2;
        internal static int MaxComboBoxListViewHeight = 160;
        internal static int MiniComboBoxListViewHeight = 80;
    }
}
