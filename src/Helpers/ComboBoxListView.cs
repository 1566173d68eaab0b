using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Core;
using System.Data.Common;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the combo box list view.
    /// </summary>
    internal class ComboBoxListView : SfView
    {
        #region Fields

        /// <summary>
        /// These three fields have no initializer, so they start as null, and any code reading them
        /// has to allow for that.
        /// </summary>
        private VerticalStackLayout? stackLayout;
        private ScrollView? scrollView;
        private Border? listBorder;
        private ComboBoxFormField comboBoxField;
        private ComboBoxWidgetView comboBoxWidgetView;
        private bool isInEditMode;

        /// <summary>
        /// Specifies as item height.
        /// </summary>
        internal const int ItemHeight = 25;
        #endregion
        #region Method
        #endregion
    }
}
