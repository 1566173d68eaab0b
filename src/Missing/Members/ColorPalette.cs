/*
 * Applies the color and opacity chosen in a palette to the PDF viewer, and reads the palette's
 * theme colors from bindable properties. A color pick first goes to the secondary toolbar's view
 * model. It then goes to the selected annotation if there is one, or else to the default settings
 * of the current annotation mode, taking the alpha from the target's current opacity. The slider
 * handler only stores the value in SelectedOpacity. DisposeItem releases the child views and
 * clears the viewer reference, after which color picks are ignored.
 */
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="ColorPalette"/> that its other part uses.
    /// </summary>
    internal partial class ColorPalette
    {
        #region Theme colors

        /// <summary>
        /// Each theme color is read from its bindable property on every access and cast to Color.
        /// </summary>
        internal Color ColorPaletteBackgroundColor => (Color)GetValue(ColorPaletteBackgroundColorProperty);
        internal Color ColorPaletteTextColor => (Color)GetValue(ColorPaletteTextColorProperty);
        internal Color ColorPaletteLineColor => (Color)GetValue(ColorPaletteLineColorProperty);
        internal Color ColorPaletteSliderTrackStyleActiveFillColor => (Color)GetValue(ColorPaletteSliderTrackStyleActiveFillColorProperty);
        internal Color ColorPaletteSliderTrackStyleInActiveFillColor => (Color)GetValue(ColorPaletteSliderTrackStyleInActiveFillColorProperty);
        internal Color ColorPaletteSliderThumbStyleColor => (Color)GetValue(ColorPaletteSliderThumbStyleColorProperty);
        internal Color ColorPaletteSliderThumbOverlayStyleColor => (Color)GetValue(ColorPaletteSliderThumbOverlayStyleColorProperty);

        #endregion

        #region Methods

        /// <summary>
        /// Applies the color chosen in the palette to the selected annotation, or else to the settings of the current annotation mode.
        /// </summary>
        /// <param name="parameter">The chosen <see cref="Color"/>.</param>
        private void ColorChangedEvent(object? parameter)
        {
            // Ignores the call when the palette has been released (pdfViewer cleared) or the
            // parameter is not a Color, for example null.
            if (pdfViewer == null || parameter is not Color color)
                return;

            pdfViewer.SecondaryAnnotationToolbarViewModel.Color = color;
            if (pdfViewer.SelectedAnnotation != null)
            {
                // WithAlpha replaces the picked color's alpha with the annotation's opacity:
                // opaque red picked with Opacity 0.5 is stored as red at alpha 0.5. The return
                // leaves the mode defaults untouched while an annotation is selected.
                pdfViewer.SelectedAnnotation.Color = color.WithAlpha(pdfViewer.SelectedAnnotation.Opacity);
                return;
            }

            AnnotationSettings settings = pdfViewer.AnnotationSettings;
            // A mode with no case below leaves the settings unchanged; only the toolbar view model
            // keeps the new color.
            switch (pdfViewer.AnnotationMode)
            {
                case AnnotationMode.Square: settings.Square.Color = color.WithAlpha(settings.Square.Opacity); break;
                case AnnotationMode.Circle: settings.Circle.Color = color.WithAlpha(settings.Circle.Opacity); break;
                case AnnotationMode.Line: settings.Line.Color = color.WithAlpha(settings.Line.Opacity); break;
                case AnnotationMode.Arrow: settings.Arrow.Color = color.WithAlpha(settings.Arrow.Opacity); break;
                case AnnotationMode.Polygon: settings.Polygon.Color = color.WithAlpha(settings.Polygon.Opacity); break;
                case AnnotationMode.Polyline: settings.Polyline.Color = color.WithAlpha(settings.Polyline.Opacity); break;
                case AnnotationMode.Ink: settings.Ink.Color = color.WithAlpha(settings.Ink.Opacity); break;
                case AnnotationMode.FreeText: settings.FreeText.Color = color.WithAlpha(settings.FreeText.Opacity); break;
                case AnnotationMode.Highlight: settings.Highlight.Color = color.WithAlpha(settings.Highlight.Opacity); break;
                case AnnotationMode.Underline: settings.Underline.Color = color.WithAlpha(settings.Underline.Opacity); break;
                case AnnotationMode.StrikeOut: settings.StrikeOut.Color = color.WithAlpha(settings.StrikeOut.Opacity); break;
                case AnnotationMode.Squiggly: settings.Squiggly.Color = color.WithAlpha(settings.Squiggly.Opacity); break;
                case AnnotationMode.StickyNote: settings.StickyNote.Color = color.WithAlpha(settings.StickyNote.Opacity); break;
            }
        }

        /// <summary>
        /// Takes the opacity set with the palette's slider.
        /// </summary>
        /// <param name="parameter">The slider value, from 0 to 1.</param>
        private void OpacityValueChanged(object? parameter)
        {
            // IConvertible takes a float or double from the slider. The invariant culture matters
            // only for text, so "0.5" reads the same in every locale. Other values are ignored.
            if (parameter is IConvertible value)
                SelectedOpacity = value.ToSingle(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Releases the views of the palette.
        /// </summary>
        internal void DisposeItem()
        {
            // Each child is disposed and then its field is cleared, so a second call skips them
            // through the null-conditional calls.
            colorGrid?.Dispose();
            colorGrid = null;
            opacitySlider?.Dispose();
            opacitySlider = null;
            colorPaletteBorder?.Dispose();
            colorPaletteBorder = null;
            colorPaletteGrid?.Children.Clear();
            colorPaletteGrid = null;
            // With the viewer reference gone, ColorChangedEvent returns at its first check.
            pdfViewer = null;
        }

        #endregion
    }
}
