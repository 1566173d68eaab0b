/*
 * Carries the stamp's Border and Label from the custom stamp dialog to CustomStampCreated
 * handlers.
 */
using System;

namespace Syncfusion.Maui.PdfViewer;

    internal class CustomStampEventArgs : EventArgs
    {
        /// <summary>
        /// Nullable and settable, though the constructor takes non-nullable arguments.
        /// </summary>
        internal Microsoft.Maui.Controls.Border? StampView { get; set; }
        internal Microsoft.Maui.Controls.Label? CustomStampLabel { get; set; }

        internal CustomStampEventArgs(Microsoft.Maui.Controls.Border stampView, Microsoft.Maui.Controls.Label customStampLabel)
        {
            this.StampView = stampView;
            this.CustomStampLabel = customStampLabel;
        }
    }
