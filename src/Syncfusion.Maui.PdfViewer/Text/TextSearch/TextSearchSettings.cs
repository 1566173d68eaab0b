using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the text search settings.
    /// </summary>
    public class TextSearchSettings
    {
        #region Fields
        /// <summary>
        /// Alpha is on a 0 to 255 scale. The current match uses 80 and other matches use 50, so the
        /// current match draws more opaque.
        /// </summary>
        private Color m_currentMatchHighlightColor = Color.FromRgba(249, 125, 0, 80);

        private Color m_otherMatchesHighlightColor = Color.FromRgba(255, 255, 0, 50);

        #endregion

        #region Properties
        /// <summary>
        /// Gets the highlight color for the current match in a search.
        /// </summary>
        public Color CurrentMatchHighlightColor => m_currentMatchHighlightColor;

        /// <summary>
        /// Gets the highlight color for all matches excluding the current match in a search.
        /// </summary>
        public Color OtherMatchesHighlightColor => m_otherMatchesHighlightColor;
        #endregion
    }
}
