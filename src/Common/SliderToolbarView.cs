/*
 * Builds and drives the single slider in the PDF viewer's mobile toolbar, which edits thickness,
 * opacity or free-text font size. The constructor places one SfSlider and a thin BoxView in a Grid
 * exposed as FixedToolbarView. When that grid's IsVisible changes, SetSliderValues reloads the
 * slider's range, step, tooltip format and value. It reads them from the selected annotation or,
 * when nothing is selected, from the AnnotationSettings entry for the current AnnotationMode.
 * Visibility flags set elsewhere choose what the slider edits, and Slider_ValueChangeEnd uses the
 * same flags to write the finished value back to the same target.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Sliders;
using System;
using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view for the slider toolbar.
    /// </summary>
    internal class SliderToolbarView
    {
        #region Fields

        /// <summary>
        /// Gets or sets the thickness toolbar view.
        /// </summary>
        internal bool IsThicknessToolbarVisible { get; set; }

        /// <summary>
        /// Gets or sets the fill opacity toolbar view.
        /// </summary>
        internal bool IsFillOpacityToolbarVisible { get; set; }

        /// <summary>
        /// Gets or sets the stroke opacity toolbar view.
        /// </summary>
        internal bool IsStrokeOpacityToolbarVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the FreetextFill is in the color modification process.
        /// </summary>
        internal bool IsFreetextFillColorChanging { get; set; }

        internal bool IsFreetextStrokeColorChanging => isFreetextTextColorChanging;

        /// <summary>
        /// Selects the free-text opacity branch in SetSliderValues and routes the finished value to
        /// OnOpacityChanges.
        /// </summary>
        internal bool IsFreeTextFontColorPalatteVisible { get; set; }

        /// <summary>
        /// Gets or sets the text size toolbar view.
        /// </summary>
        internal bool IsTextSizeToolbarVisible { get; set; }

        /// <summary>
        /// Gets or sets the added in view.
        /// </summary>
        internal bool IsAddedInView { get; set; }

        /// <summary>
        /// Viewer whose SelectedAnnotation, AnnotationMode and AnnotationSettings are both read to
        /// fill the slider and written when the user releases it.
        /// </summary>
        SfPdfViewer pdfViewer;

        /// <summary>
        /// Range used for border widths, applied in the constructor and whenever the thickness
        /// toolbar shows outside InkEraser mode.
        /// </summary>
        float minimumThickness = 1;
        float maximumThickness = 20;
        /// <summary>
        /// Range used only when the thickness toolbar shows in InkEraser mode.
        /// </summary>
        float minimumEraserThickness = 10;
        float maximumEraserThickness = 100;
        /// <summary>
        /// Range for every opacity mode: 0 to 1 with a 0.1 step.
        /// </summary>
        float minimumOpacity = 0;
        float maximumOpacity = 1;
        /// <summary>
        /// Read by IsFreetextStrokeColorChanging and included in the opacity routing of
        /// Slider_ValueChangeEnd.
        /// </summary>
        private bool isFreetextTextColorChanging;
        private SfSlider slider;

        /// <summary>
        /// Gets or sets the fixed toolbar view.
        /// </summary>
        internal Microsoft.Maui.Controls.Grid FixedToolbarView { get; set; }
        #endregion

        #region Constructor       
        /// <summary>
        /// Builds the slider and its container once; SetSliderValues later overwrites the range,
        /// step and tooltip format for each mode.
        /// </summary>
        public SliderToolbarView(SfPdfViewer e)
        {
            pdfViewer = e;          
            slider = new();
            slider.VerticalOptions = LayoutOptions.End;
            slider.HorizontalOptions = LayoutOptions.End;           
            // Starts in the 1–20 thickness range until SetSliderValues picks the range for the
            // active flag.
            slider.Minimum = minimumThickness;
            slider.Maximum = maximumThickness;            
            slider.Interval = 1;
            slider.ThumbOverlayStyle.Radius = 24;
            slider.ThumbStyle.Fill = pdfViewer.MobileToolbarSliderThumbStyleColor;
            slider.TrackStyle.ActiveFill = pdfViewer.MobileToolbarSliderActiveFillColor;
            slider.TrackStyle.InactiveFill = pdfViewer.MobileToolbarSliderInActiveFillColor;
            // The tooltip is always shown to the left of the thumb; its "0.0" format is replaced
            // with "0" for thickness and font size.
            slider.Tooltip = new() { ShowAlways = true, Position = SliderTooltipPosition.Left, FontSize = 12, NumberFormat = "0.0", Fill = pdfViewer.MobileToolbarSliderThumbStyleColor, };
            slider.Margin = new Thickness(0, 0, 0, 5);
            // Only the end of a drag writes back to the viewer, so each gesture produces one
            // settings change rather than one per intermediate value.
            slider.ValueChangeEnd += Slider_ValueChangeEnd;
            // A one-unit-high line aligned to the bottom of the grid beneath the slider.
            BoxView thicknessBoxView = new();
            thicknessBoxView.HeightRequest = 1;
            thicknessBoxView.Color = Color.FromArgb("#CAC4D0");
            thicknessBoxView.VerticalOptions = LayoutOptions.End;
            FixedToolbarView = new();
            FixedToolbarView.BackgroundColor = pdfViewer.MobileToolbarBackgroundColor;
            FixedToolbarView.Children.Add(slider);
            FixedToolbarView.Children.Add(thicknessBoxView);
            // Listens on the container grid, not the slider, so showing or hiding the toolbar
            // triggers a reload of the slider state.
            FixedToolbarView.PropertyChanged += Toolbar_PropertyChanged;
        }

        /// <summary>
        /// Filters the grid's property notifications down to IsVisible and ignores all others.
        /// </summary>
        private void Toolbar_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Reloads only while the slider itself is visible, so its value reflects the
                // current selection or mode at the moment the toolbar appears.
                case "IsVisible":
                    if (slider.IsVisible)
                        SetSliderValues();
                    break;
                default:
                    break;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Sets the value for the slider.
        /// </summary>
        internal void SetSliderValues()
        {
            // Defaults used when neither a selected annotation nor the current mode supplies a
            // value; for example, the fill toolbar in Ink mode shows 0.1 because the Ink case
            // never sets shapeFillOpacity.
            float fontSize = 12;
            float fillOpacity = 0.1f;
            float strokeOpacity = 0.1f;
            float shapeFillOpacity = 0.1f;
            float freetextfillOpacity = 0.1f;
            // A selected annotation takes precedence over the per-mode defaults in
            // AnnotationSettings.
            if (pdfViewer.SelectedAnnotation != null)
            {
                fillOpacity = pdfViewer.SelectedAnnotation.Opacity;
                if (pdfViewer.SelectedAnnotation is ShapeAnnotation annotation)
                {
                    // strokeOpacity carries the border width here; the thickness branch below
                    // reads it as the slider value.
                    strokeOpacity = annotation.BorderWidth;
                    shapeFillOpacity = annotation.Opacity;
                }
                else if (pdfViewer.SelectedAnnotation is InkAnnotation shapeAnnotation)
                {
                    // For ink, fillOpacity is reassigned with the same Opacity already read above,
                    // and BorderWidth feeds the thickness slider.
                    fillOpacity = shapeAnnotation.Opacity;
                    strokeOpacity = shapeAnnotation.BorderWidth;
                }
                else if (pdfViewer.SelectedAnnotation is FreeTextAnnotation handWrittenSignature)
                {
                    // Free text is the only selected type that supplies a font size and fills all
                    // four opacity locals from its Opacity.
                    fillOpacity = handWrittenSignature.Opacity;
                    strokeOpacity = handWrittenSignature.BorderWidth;
                    fontSize = (float)handWrittenSignature.FontSize;
                    shapeFillOpacity = handWrittenSignature.Opacity;
                    freetextfillOpacity = handWrittenSignature.Opacity;
                }
                else if (pdfViewer.SelectedAnnotation is UnderlineAnnotation textMarkupAnnotation)
                {
                    // Text markup, sticky note and stamp annotations supply only shapeFillOpacity;
                    // the other locals keep the values set above.
                    shapeFillOpacity = textMarkupAnnotation.Opacity;
                }
                else if (pdfViewer.SelectedAnnotation is StrikeOutAnnotation strikeoutAnnotation)
                {
                    shapeFillOpacity = strikeoutAnnotation.Opacity;
                }
                else if (pdfViewer.SelectedAnnotation is HighlightAnnotation highlightAnnotation)
                {
                    shapeFillOpacity = highlightAnnotation.Opacity;
                }
                else if (pdfViewer.SelectedAnnotation is SquigglyAnnotation squiggleAnnotation)
                {
                    shapeFillOpacity = squiggleAnnotation.Opacity;
                }
                else if (pdfViewer.SelectedAnnotation is StickyNoteAnnotation stickynoteAnnotation)
                {
                    shapeFillOpacity = stickynoteAnnotation.Opacity;
                }
                else if (pdfViewer.SelectedAnnotation is StampAnnotation stampAnnotation)
                {
                    shapeFillOpacity = stampAnnotation.Opacity;
                }
            }
            else
            {
                // With no selection, values come from the settings used for the next annotation
                // drawn in the current mode; modes without a case keep the defaults.
                switch (pdfViewer.AnnotationMode)
                {
                    case AnnotationMode.Square:
                        strokeOpacity = pdfViewer.AnnotationSettings.Square.BorderWidth;
                        fillOpacity = pdfViewer.AnnotationSettings.Square.Opacity;
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Square.Opacity;
                        break;
                    case AnnotationMode.Circle:
                        strokeOpacity = pdfViewer.AnnotationSettings.Circle.BorderWidth;
                        fillOpacity = pdfViewer.AnnotationSettings.Circle.Opacity;
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Circle.Opacity;
                        break;
                    case AnnotationMode.Line:
                        strokeOpacity = pdfViewer.AnnotationSettings.Line.BorderWidth;
                        fillOpacity = pdfViewer.AnnotationSettings.Line.Opacity;
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Line.Opacity;
                        break;
                    case AnnotationMode.Polyline:
                        strokeOpacity = pdfViewer.AnnotationSettings.Polyline.BorderWidth;
                        fillOpacity = pdfViewer.AnnotationSettings.Polyline.Opacity;
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Polyline.Opacity;
                        break;
                    case AnnotationMode.Polygon:
                        strokeOpacity = pdfViewer.AnnotationSettings.Polygon.BorderWidth;
                        fillOpacity = pdfViewer.AnnotationSettings.Polygon.Opacity;
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Polygon.Opacity;
                        break;
                    case AnnotationMode.Arrow:
                        strokeOpacity = pdfViewer.AnnotationSettings.Arrow.BorderWidth;
                        fillOpacity = pdfViewer.AnnotationSettings.Arrow.Opacity;
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Arrow.Opacity;
                        break;
                    case AnnotationMode.Ink:
                        strokeOpacity = pdfViewer.AnnotationSettings.Ink.BorderWidth;
                        fillOpacity = pdfViewer.AnnotationSettings.Ink.Opacity;
                        break;
                    // For the eraser, strokeOpacity holds the eraser Thickness, which lies in a
                    // different range from border widths.
                    case AnnotationMode.InkEraser:
                        strokeOpacity = pdfViewer.AnnotationSettings.InkEraser.Thickness;
                        break;
                    case AnnotationMode.Highlight:
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Highlight.Opacity;
                        break;
                    case AnnotationMode.Underline:
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Underline.Opacity;
                        break;
                    case AnnotationMode.StrikeOut:
                        shapeFillOpacity = pdfViewer.AnnotationSettings.StrikeOut.Opacity;
                        break;
                    case AnnotationMode.Squiggly:
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Squiggly.Opacity;
                        break;
                    case AnnotationMode.FreeText:
                        // FreeText fills every local, so any of the five toolbars can show a
                        // FreeText setting.
                        freetextfillOpacity = pdfViewer.AnnotationSettings.FreeText.Opacity;
                        shapeFillOpacity = pdfViewer.AnnotationSettings.FreeText.Opacity;
                        strokeOpacity = pdfViewer.AnnotationSettings.FreeText.BorderWidth;
                        fontSize = (float)pdfViewer.AnnotationSettings.FreeText.FontSize;
                        fillOpacity = pdfViewer.AnnotationSettings.FreeText.Opacity;
                        break;
                    case AnnotationMode.StickyNote:
                        shapeFillOpacity = pdfViewer.AnnotationSettings.StickyNote.Opacity;
                        break;
                    case AnnotationMode.Stamp:
                        shapeFillOpacity = pdfViewer.AnnotationSettings.Stamp.Opacity;
                        break;
                }
            }

            // The flags are tested in a fixed order, so if more than one is set, the earliest
            // branch decides the range and value.
            if (IsThicknessToolbarVisible)
            {
                slider.Interval = 1;
                slider.Tooltip.NumberFormat = "0";
                // Example: in InkEraser mode the range becomes 10–100 and the value is
                // InkEraser.Thickness; in any other mode it is 1–20 with the border width, for
                // example 3.
                if (pdfViewer.AnnotationMode == AnnotationMode.InkEraser)
                {
                    slider.Minimum = minimumEraserThickness;
                    slider.Maximum = maximumEraserThickness;
                }
                else
                {
                    slider.Minimum = minimumThickness;
                    slider.Maximum = maximumThickness;
                }
                // Range and Interval are set before Value so the value is applied against the
                // range of the current mode.
                slider.Value = strokeOpacity;
            }
            else if (IsFillOpacityToolbarVisible || IsFreetextFillColorChanging)
            {
                slider.Interval = 0.1;
                slider.Tooltip.NumberFormat = "0.0";
                slider.Minimum = minimumOpacity;
                slider.Maximum = maximumOpacity;               
                slider.Value = shapeFillOpacity;
            }
            else if (IsStrokeOpacityToolbarVisible)
            {
                slider.Interval = 0.1;
                slider.Tooltip.NumberFormat = "0.0";
                slider.Minimum = minimumOpacity;
                slider.Maximum = maximumOpacity;
                // The stroke-opacity toolbar shows fillOpacity, which holds the Opacity of the
                // selection or mode.
                slider.Value = fillOpacity;
            }
            else if (IsFreeTextFontColorPalatteVisible)
            {
                slider.Interval = 0.1;
                slider.Tooltip.NumberFormat = "0.0";
                slider.Minimum = minimumOpacity;
                slider.Maximum = maximumOpacity;
                // Example: in FreeText mode with settings Opacity 0.5, the slider shows 0.5 within
                // 0–1.
                slider.Value = freetextfillOpacity;
            }
            else if (IsTextSizeToolbarVisible)
            {
                // Font sizes use whole steps from 2 to 16; with nothing selected outside FreeText
                // mode, the slider shows the default of 12.
                slider.Interval = 1;
                slider.Tooltip.NumberFormat = "0";
                slider.Minimum = 2;
                slider.Maximum = 16;
                slider.Value = fontSize;
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Dispatches on the flags in the order thickness, any opacity flag, then text size; when
        /// no flag is set, the drag changes nothing.
        /// </summary>
        private void Slider_ValueChangeEnd(object sender, EventArgs e)
        {
            if (IsThicknessToolbarVisible)
            {
                this.OnThicknessChanges(slider.Value);
            }
            else if (IsFillOpacityToolbarVisible || IsStrokeOpacityToolbarVisible || isFreetextTextColorChanging|| IsFreeTextFontColorPalatteVisible || IsFreetextFillColorChanging)
            {
                // The cast to float matters because OnOpacityChanges only acts when its argument
                // is a boxed float; a boxed double would fail that pattern and change nothing.
                this.OnOpacityChanges((float)slider.Value);
            }
            else if (IsTextSizeToolbarVisible)
            {
                this.OnTextSizeChanges(slider.Value);
            }
        }
        /// <summary>
        /// Applies the font size to a selected free-text annotation or, with no selection, to the
        /// FreeText defaults.
        /// </summary>
        void OnTextSizeChanges(double e)
        {

            // If a non-free-text annotation is selected, nothing changes, because the else branch
            // runs only when the selection is null.
            if (pdfViewer.SelectedAnnotation != null)
            {
                if (pdfViewer.SelectedAnnotation is FreeTextAnnotation itemMode)
                {
                    // The double slider value is narrowed to float before it is assigned.
                    itemMode.FontSize = (float)e;
                }
            }
            else
                pdfViewer.AnnotationSettings.FreeText.FontSize = (float)e;

        }

        /// <summary>
        /// Receives slider.Value boxed as a double; any other runtime type skips the whole body.
        /// </summary>
        void OnThicknessChanges(object? e)
        {
            if (e is double value)
            {
                float thicknessValue = (float)value;
                if (pdfViewer.SelectedAnnotation is not null)
                {
                    // Only shape, ink and free-text annotations carry a border width here; other
                    // selected types are left unchanged.
                    if (pdfViewer.SelectedAnnotation is ShapeAnnotation annotation)
                    {
                        annotation.BorderWidth = thicknessValue;
                    }
                    else if (pdfViewer.SelectedAnnotation is InkAnnotation inkAnnotation)
                    {
                        inkAnnotation.BorderWidth = thicknessValue;
                    }
                    else if (pdfViewer.SelectedAnnotation is FreeTextAnnotation handWrittenSignature)
                    {
                        handWrittenSignature.BorderWidth = thicknessValue;
                    }
                    // The slider is set back to the float-rounded value after the write.
                    slider.Value = thicknessValue;
                }
                else
                {
                    // Modes without a case, such as Highlight or Stamp, leave every setting
                    // unchanged.
                    switch (pdfViewer.AnnotationMode)
                    {
                        case AnnotationMode.Square:
                            pdfViewer.AnnotationSettings.Square.BorderWidth = thicknessValue;
                            break;
                        case AnnotationMode.Circle:
                            pdfViewer.AnnotationSettings.Circle.BorderWidth = thicknessValue;
                            break;
                        case AnnotationMode.Line:
                            pdfViewer.AnnotationSettings.Line.BorderWidth = thicknessValue;
                            break;
                        case AnnotationMode.Arrow:
                            pdfViewer.AnnotationSettings.Arrow.BorderWidth = thicknessValue;
                            break;
                        case AnnotationMode.Polyline:
                            pdfViewer.AnnotationSettings.Polyline.BorderWidth = thicknessValue;
                            break;
                        case AnnotationMode.Polygon:
                            pdfViewer.AnnotationSettings.Polygon.BorderWidth = thicknessValue;
                            break;
                        case AnnotationMode.Ink:
                            pdfViewer.AnnotationSettings.Ink.BorderWidth = thicknessValue;
                            break;
                        case AnnotationMode.InkEraser:
                            // The eraser stores its size in Thickness rather than BorderWidth,
                            // matching the 10–100 range chosen in SetSliderValues.
                            pdfViewer.AnnotationSettings.InkEraser.Thickness = thicknessValue;
                            break;
                        case AnnotationMode.FreeText:
                            pdfViewer.AnnotationSettings.FreeText.BorderWidth = thicknessValue;
                            break;
                    }
                    slider.Value = thicknessValue;
                }
            }
        }

        /// <summary>
        /// Shared by all opacity flags; the same value goes to Opacity whether the fill, stroke or
        /// free-text toolbar was active.
        /// </summary>
        void OnOpacityChanges(object? e)
        {
            // Acts only on a boxed float, which Slider_ValueChangeEnd provides through its cast.
            if (e is float value)
            {
                float thicknessValue = (float)value;

                if (pdfViewer.SelectedAnnotation is not null)
                {
                    // Opacity is set on the annotation without a type check, so any selected
                    // annotation type accepts the new value.
                    pdfViewer.SelectedAnnotation.Opacity = thicknessValue;
                }
                else
                {
                    // Without a selection, the value becomes the default opacity for the current
                    // mode; InkEraser and modes without a case are ignored.
                    switch (pdfViewer.AnnotationMode)
                    {
                        case AnnotationMode.Square:
                            pdfViewer.AnnotationSettings.Square.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Circle:
                            pdfViewer.AnnotationSettings.Circle.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Line:
                            pdfViewer.AnnotationSettings.Line.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Arrow:
                            pdfViewer.AnnotationSettings.Arrow.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Polygon:
                            pdfViewer.AnnotationSettings.Polygon.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Polyline:
                            pdfViewer.AnnotationSettings.Polyline.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Squiggly:
                            pdfViewer.AnnotationSettings.Squiggly.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.StrikeOut:
                            pdfViewer.AnnotationSettings.StrikeOut.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Highlight:
                            pdfViewer.AnnotationSettings.Highlight.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Underline:
                            pdfViewer.AnnotationSettings.Underline.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Ink:
                            pdfViewer.AnnotationSettings.Ink.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.FreeText:
                            pdfViewer.AnnotationSettings.FreeText.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.StickyNote:
                            pdfViewer.AnnotationSettings.StickyNote.Opacity = thicknessValue;
                            break;
                        case AnnotationMode.Stamp:
                            pdfViewer.AnnotationSettings.Stamp.Opacity = thicknessValue;
                            break;
                    }
                }
            }
        }
        #endregion
    }
}
