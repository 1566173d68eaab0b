using System.Collections.Generic;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Toolbar;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Handlers;
using System.ComponentModel;
using PropertyChangingEventArgs = Microsoft.Maui.Controls.PropertyChangingEventArgs;
#if __ANDROID__ || __IOS__
#endif
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the <see cref="SfPdfViewer"/> color tool bar view.
    /// </summary>
    internal class ColorToolbarView : Toolbar
    {
        #region Fields

        /// <summary>
        /// Represents the PDF viewer instance.
        /// </summary>
        private SfPdfViewer pdfViewer;

        /// <summary>
        /// Represents the view instance.
        /// </summary>
        private View? iconView;

#endregion

#region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar is visible for the fill color.
        /// </summary>
        internal bool IsFillColorToolbarVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar is visible for the stroke color.
        /// </summary>
        internal bool IsStrokeColorToolbarVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the free text font color is changing.
        /// </summary>
        internal bool IsFreetextFontColorChanging { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the free text fill color is changing.
        /// </summary>
        internal bool IsFreetextFillColorChanging { get; set; }
      
        /// <summary>
        /// Gets or sets the previous selected color icon.
        /// </summary>
        internal ToolbarColorIcon? PreviousSelectedColorIcon { get; set; }

#endregion

#region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorToolbarView" /> class.
        /// </summary>
        public ColorToolbarView(SfPdfViewer pdfViewer)
        {
            this.pdfViewer = pdfViewer;
            this.Name = "ColorPickerToolbar";
            Dictionary<string, (string, bool, Color?)> items = new Dictionary<string, (string, bool, Color?)>();
            items.Add("FillColor1", ("", false, Color.FromArgb("#FF0000")));
            items.Add("FillColor2", ("", false, Color.FromArgb("#FFA200")));
            items.Add("FillColor3", ("", false, Color.FromArgb("#F3F500")));
            items.Add("FillColor4", ("", false, Color.FromArgb("#03FF0F")));
            items.Add("FillColor5", ("", false, Color.FromArgb("#00FFEF")));
            items.Add("FillColor6", ("", false, Color.FromArgb("#1108FF")));
            items.Add("FillColor7", ("", false, Color.FromArgb("#B900FF")));
            items.Add("FillColor8", ("", false, Color.FromArgb("#996100")));
            items.Add("FillColor9", ("", false, Color.FromArgb("#989900")));
            items.Add("FillColor10", ("", false, Color.FromArgb("#009907")));
            items.Add("FillColor11", ("", false, Color.FromArgb("#00998F")));
            items.Add("FillColor12", ("", false, Color.FromArgb("#060099")));
            items.Add("FillColor13", ("", false, Color.FromArgb("#6F0099")));
            items.Add("FillColor14", ("", false, Color.FromArgb("#383737")));
            items.Add("BackIconSeparator", ("Separator", true, null));
            items.Add("Opacity", (ToolbarMaterialFontName.Opacity, true, null));
            this.AddItems(items, true);
            if (ScrollableToolbar != null)
            {
                ScrollableToolbar.Background = this.pdfViewer!.MobileToolbarBackgroundColor;
                ScrollableToolbar.Tapped += this.Toolbar_Tapped;
                ScrollableToolbar.ItemTouchInteraction += this.Toolbar_Touch;
                ScrollableToolbar.ItemLongPressed += this.Toolbar_LongPressed;
                ScrollableToolbar.HorizontalOptions = DeviceInfo.Current.Idiom == DeviceIdiom.Tablet ? LayoutOptions.End : LayoutOptions.Center;
            }

            if (FixedToolbar != null)
            {
                FixedToolbar.Background = this.pdfViewer!.MobileToolbarBackgroundColor;
                FixedToolbar.Tapped += this.Toolbar_Tapped;
                FixedToolbar.ItemTouchInteraction += this.Toolbar_Touch;
                FixedToolbar.ItemLongPressed += this.Toolbar_LongPressed;
                FixedToolbar.HorizontalOptions = DeviceInfo.Current.Idiom == DeviceIdiom.Tablet ? LayoutOptions.Start : LayoutOptions.Center;
            }
            Microsoft.Maui.Controls.Grid bottomView = new Microsoft.Maui.Controls.Grid();
            bottomView.ColumnDefinitions.Add(new Microsoft.Maui.Controls.ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star)});
            bottomView.ColumnDefinitions.Add(new Microsoft.Maui.Controls.ColumnDefinition() { Width = new GridLength(52)});
            Microsoft.Maui.Controls.Grid.SetColumn(ScrollableToolbar!, 0);
            Microsoft.Maui.Controls.Grid.SetColumn(FixedToolbar!, 1);
            bottomView.Children.Add(ScrollableToolbar);
            bottomView.Children.Add(FixedToolbar);
            BoxView borderHeight = new BoxView
            {
                HeightRequest = 1,
                Color = Color.FromArgb("#CAC4D0"),
                VerticalOptions = LayoutOptions.End
            };
            Microsoft.Maui.Controls.Grid.SetColumnSpan(borderHeight, 2);
            bottomView.Children.Add(borderHeight);
            bottomView.Padding = DeviceInfo.Current.Idiom == DeviceIdiom.Tablet ? new Thickness(16, 0, 16, 0) : new Thickness(6, 0, 6, 0);
            this.FixedToolbarView = bottomView;
            this.FixedToolbarView.Background = this.pdfViewer!.MobileToolbarBackgroundColor;
            this.FixedToolbarView.PropertyChanging += this.FixedToolbarView_PropertyChanging;
        }

#endregion

#region Methods

        /// <summary>
        /// Occurs when the toolbar becomes visible or invisible.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void FixedToolbarView_PropertyChanging(object? sender, PropertyChangingEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsVisible":
                    if (this.IsVisible && this.PreviousSelectedColorIcon?.Color != null && this.PreviousSelectedColorIcon.SelectionStroke != null && this.PreviousSelectedColorIcon.FillEllipse != null)
                    {
                        this.PreviousSelectedColorIcon.SelectionStroke.IsVisible = false;
                        this.PreviousSelectedColorIcon.FillEllipse.WidthRequest = 32;
                        this.PreviousSelectedColorIcon.FillEllipse.HeightRequest = 32;
                    }

                    break;
            }
        }

        /// <summary>
        /// Occur when the item is long pressed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void Toolbar_LongPressed(object? sender, Syncfusion.Maui.Toolbar.ToolbarItemLongPressedEventArgs e)
        {
            if (e.ToolbarItem?.View == null)
            {
                return;
            }
            if (e.ToolbarItem.Name == "Opacity")
            {
                this.ShowTooltip(e.ToolbarItem, e.ToolbarItem.Name);
            }
        }

        /// <summary>
        /// Shows the tooltip based on the context.
        /// </summary>
        /// <param name="sfToolbarItem">The selected toolbar item.</param>
        /// <param name="toolTipKey">The selected item key.</param>
        private void ShowTooltip(SfToolbarItem sfToolbarItem, string toolTipKey)
        {
            View? item = null;
            if (sfToolbarItem.View != null)
            {
                item = sfToolbarItem.View;
            }

            double x = 0;
            double y = 0;
            if (this.pdfViewer.ColorToolbarViewMobile != null && item != null && this.pdfViewer.BottomToolbarGridViewMobile != null && this.ScrollableToolbar != null)
            {
                y = this.pdfViewer.Height - this.pdfViewer.BottomToolbarGridViewMobile.Height - this.ScrollableToolbar.Height;
                x = this.ScrollableToolbar.Width - (item.Width / 2) + (item.Width);
            }

            string tooltipText = SfPdfViewerResources.GetLocalizedString(toolTipKey);

            if (string.IsNullOrEmpty(tooltipText))
            {
                tooltipText = toolTipKey;
            }

            bool isVerticalToolbar = this.ScrollableToolbar?.Orientation == ToolbarOrientation.Vertical;

            TooltipPosition tooltipPosition;
            Rect itemBounds;

            if (item != null)
            {
                itemBounds = new Rect
                {
                    X = x,
                    Y = y,
                    Width = item.Width,
                    Height = item.Height
                };

                if (this.pdfViewer.FlowDirection == FlowDirection.RightToLeft)
                {
                    itemBounds.X = this.pdfViewer.Width - (itemBounds.X + itemBounds.Width);
                }

                tooltipPosition = isVerticalToolbar ? TooltipPosition.Left : TooltipPosition.Top;

                this.pdfViewer.ShowToolTip(tooltipText, itemBounds, tooltipPosition);
            }
        }

        /// <summary>
        /// Toolbar touch event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void Toolbar_Touch(object? sender, ToolbarItemTouchInteractionEventArgs e)
        {
            if (this.iconView != null)
            {
                this.iconView.BackgroundColor = Colors.Transparent;
            }

            this.iconView = e?.ToolbarItem?.View == null ? null : e.ToolbarItem?.View;
            if (this.iconView != null && e?.PointerActions == ToolbarItemPointerActions.Down)
            {
                this.iconView.BackgroundColor = this.pdfViewer.MobileToolbarIconIsPressedColor;
            }
            else
            {
                if (this.iconView != null)
                {
                    this.iconView.BackgroundColor = Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Occurs when the toolbar is tapped.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void Toolbar_Tapped(object? sender, Syncfusion.Maui.Toolbar.ToolbarTappedEventArgs e)
        {
            string? key = e.NewToolbarItem?.Name;
            if (key == null)
            {
                return;
            }

            if (e?.NewToolbarItem?.View != null)
            {
                e.NewToolbarItem.View.SetAccessibility(key, "");
            }

            if (this.PreviousSelectedColorIcon?.SelectionStroke != null && this.PreviousSelectedColorIcon.FillEllipse != null && !key.Equals("Opacity"))
            {
                this.PreviousSelectedColorIcon.SelectionStroke.IsVisible = false;
                this.PreviousSelectedColorIcon.FillEllipse.WidthRequest = 32;
                this.PreviousSelectedColorIcon.FillEllipse.HeightRequest = 32;
            }

            ToolbarColorIcon? icon = e?.NewToolbarItem?.View as ToolbarColorIcon;
            if (icon != null && icon?.Color != null)
            {
                this.PreviousSelectedColorIcon = icon;
                this.OnColorClicked(icon.Color);
                if (icon?.SelectionStroke != null && icon.FillEllipse != null)
                {
                    icon.SelectionStroke.IsVisible = true;
                    icon.FillEllipse.WidthRequest = 24;
                    icon.FillEllipse.HeightRequest = 24;
                }
            }

            if (this.pdfViewer != null && this.pdfViewer.SliderToolbarViewMobile == null)
            {
                this.pdfViewer.SliderToolbarViewMobile = new SliderToolbarView(this.pdfViewer);
            }
            else if (this.pdfViewer?.SliderToolbarViewMobile?.FixedToolbarView != null)
            {
                this.pdfViewer.SliderToolbarViewMobile.IsFillOpacityToolbarVisible = this.IsFillColorToolbarVisible;
                this.pdfViewer.SliderToolbarViewMobile.IsStrokeOpacityToolbarVisible = this.IsStrokeColorToolbarVisible;
                this.pdfViewer.SliderToolbarViewMobile.IsFreetextFillColorChanging = this.IsFreetextFillColorChanging;
                this.pdfViewer.SliderToolbarViewMobile.IsFreeTextFontColorPalatteVisible = this.IsFreetextFontColorChanging;
                this.pdfViewer.SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                if (key.Equals("Opacity"))
                {
                    if (!this.pdfViewer.SliderToolbarViewMobile.IsAddedInView)
                    {
                        this.pdfViewer.SliderToolbarViewMobile.IsAddedInView = true;
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.VerticalOptions = LayoutOptions.End;
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.HeightRequest = 64;
                        Microsoft.Maui.Controls.Grid.SetRowSpan(this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView, 3);
                        this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView);
                        this.pdfViewer.SliderToolbarViewMobile.SetSliderValues();
                    }
                    else
                    {
                        this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = !this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible;
                        if (this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible)
                            this.pdfViewer.SliderToolbarViewMobile.SetSliderValues();
                    }
                    this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.Margin = new Thickness(0, 0, 0, 128);
                }
            }
        }

        /// <summary>
        /// Occurs when color is clicked.
        /// </summary>
        /// <param name="e">The current event.</param>
        private void OnColorClicked(object e)
        {
            Color? color = e as Color;
            if (color != null)
            {
                if (this.pdfViewer.SelectedAnnotation != null)
                {
                    if (this.IsFillColorToolbarVisible)
                    {
                        if (this.pdfViewer.SelectedAnnotation is ShapeAnnotation shape)
                        {
                            if (color == Colors.Transparent)
                            {
                                shape.FillColor = color;
                            }
                            else shape.FillColor = color.WithAlpha(this.pdfViewer.SelectedAnnotation.Opacity);
                        }
                        else if (this.pdfViewer.SelectedAnnotation is FreeTextAnnotation freeText)
                        {
                            freeText.FillColor = color.WithAlpha(this.pdfViewer.SelectedAnnotation.Opacity);
                        }
                        else if (this.pdfViewer.SelectedAnnotation is HighlightAnnotation || this.pdfViewer.SelectedAnnotation is StrikeOutAnnotation || this.pdfViewer.SelectedAnnotation is UnderlineAnnotation || this.pdfViewer.SelectedAnnotation is SquigglyAnnotation || this.pdfViewer.SelectedAnnotation is StickyNoteAnnotation)
                        {
                            this.pdfViewer.SelectedAnnotation.Color = color.WithAlpha(this.pdfViewer.SelectedAnnotation.Opacity);
                        }

                        this.pdfViewer.SecondaryAnnotationToolbarViewModel.FillColor = color;
                    }
                    else if (this.IsFreetextFontColorChanging || this.IsFreetextFillColorChanging)
                    {
                        if (this.pdfViewer.SelectedAnnotation is FreeTextAnnotation freeText)
                        {
                            if (this.IsFreetextFontColorChanging)
                            {
                                freeText.Color = color;
                                this.IsFreetextFontColorChanging = false;
                            }
                            else if (this.IsFreetextFillColorChanging)
                            {
                                freeText.FillColor = color.WithAlpha(color.Alpha);
                                this.IsFreetextFillColorChanging = false;
                            }
                        }
                    }
                    else if (this.IsStrokeColorToolbarVisible)
                    {
                        if (this.pdfViewer.SelectedAnnotation is FreeTextAnnotation freeText)
                        {
                            freeText.BorderColor = color.WithAlpha(this.pdfViewer.SelectedAnnotation.Opacity);
                        }
                        else
                        {
                            this.pdfViewer.SelectedAnnotation.Color = color.WithAlpha(this.pdfViewer.SelectedAnnotation.Opacity);
                        }

                        this.pdfViewer.SecondaryAnnotationToolbarViewModel.Color = color;
                    }
                }
                else
                {
                    if (this.IsFillColorToolbarVisible)
                    {
                        this.SetFillColor(color, this.pdfViewer!.AnnotationMode);
                    }
                    else if (this.IsFreetextFillColorChanging)
                    {
                        this.pdfViewer!.AnnotationSettings.FreeText.FillColor = color.WithAlpha(this.pdfViewer!.AnnotationSettings.FreeText.FillColor.Alpha);
                    }
                    else if (this.IsFreetextFontColorChanging)
                    {
                        this.pdfViewer!.AnnotationSettings.FreeText.Color = color.WithAlpha(this.pdfViewer!.AnnotationSettings.FreeText.Color.Alpha);
                    }
                    else if (this.IsStrokeColorToolbarVisible)
                    {
                        this.SetStrokeColor(color, this.pdfViewer!.AnnotationMode);
                    }
                }
            }
            if (this.pdfViewer.SliderToolbarViewMobile?.FixedToolbarView != null && this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible)
            {
                this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
            }

            //// change the toolbar visibility.
            if (this.pdfViewer.ColorToolbarViewMobile?.FixedToolbarView != null && this.pdfViewer.ColorToolbarViewMobile != null)
            {
                this.pdfViewer.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                this.pdfViewer.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                this.pdfViewer.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
            }
        }

        /// <summary>
        /// Sets the fill color for selected annotation.
        /// </summary>
        /// <param name="color">The color of the clicked item.</param>
        /// <param name="mode">The annotation mode.</param>
        private void SetFillColor(Color color, AnnotationMode mode)
        {
            this.pdfViewer.SecondaryAnnotationToolbarViewModel.FillColor = color;
            switch (mode)
            {
                case AnnotationMode.Square:
                    this.pdfViewer.AnnotationSettings.Square.FillColor = color.WithAlpha(this.pdfViewer.AnnotationSettings.Square.Opacity);
                    break;
                case AnnotationMode.Circle:
                    this.pdfViewer.AnnotationSettings.Circle.FillColor = color.WithAlpha(this.pdfViewer.AnnotationSettings.Circle.Opacity);
                    break;
                case AnnotationMode.Line:
                    this.pdfViewer.AnnotationSettings.Line.FillColor = color.WithAlpha(this.pdfViewer.AnnotationSettings.Line.Opacity);
                    break;
                case AnnotationMode.Arrow:
                    this.pdfViewer.AnnotationSettings.Arrow.FillColor = color.WithAlpha(this.pdfViewer.AnnotationSettings.Arrow.Opacity);
                    break;
                case AnnotationMode.Polygon:
                    this.pdfViewer.AnnotationSettings.Polygon.FillColor = color.WithAlpha(this.pdfViewer.AnnotationSettings.Polygon.Opacity);
                    break;
                case AnnotationMode.FreeText:
                    break;
                case AnnotationMode.Highlight:
                    this.pdfViewer.AnnotationSettings.Highlight.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Highlight.Opacity);
                    break;
                case AnnotationMode.Underline:
                    this.pdfViewer.AnnotationSettings.Underline.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Underline.Opacity);
                    break;
                case AnnotationMode.StrikeOut:
                    this.pdfViewer.AnnotationSettings.StrikeOut.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.StrikeOut.Opacity);
                    break;
                case AnnotationMode.Squiggly:
                    this.pdfViewer.AnnotationSettings.Squiggly.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Squiggly.Opacity);
                    break;
                case AnnotationMode.StickyNote:
                    this.pdfViewer.AnnotationSettings.StickyNote.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.StickyNote.Opacity);
                    break;
            }
        }

        /// <summary>
        /// Sets the stroke color for selected annotation.
        /// </summary>
        /// <param name="color">The color of the clicked item.</param>
        /// <param name="mode">The annotation mode.</param>
        private void SetStrokeColor(Color color, AnnotationMode mode)
        {
            this.pdfViewer.SecondaryAnnotationToolbarViewModel.Color = color;
            switch (mode)
            {
                case AnnotationMode.Square:
                    this.pdfViewer.AnnotationSettings.Square.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Square.Opacity);
                    break;
                case AnnotationMode.Circle:
                    this.pdfViewer.AnnotationSettings.Circle.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Circle.Opacity);
                    break;
                case AnnotationMode.Line:
                    this.pdfViewer.AnnotationSettings.Line.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Line.Opacity);
                    break;
                case AnnotationMode.Arrow:
                    this.pdfViewer.AnnotationSettings.Arrow.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Arrow.Opacity);
                    break;
                case AnnotationMode.Polyline:
                    this.pdfViewer.AnnotationSettings.Polyline.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Polyline.Opacity);
                    break;
                case AnnotationMode.Polygon:
                    this.pdfViewer.AnnotationSettings.Polygon.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Polygon.Opacity);
                    break;
                case AnnotationMode.Highlight:
                    this.pdfViewer.AnnotationSettings.Highlight.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Highlight.Opacity);
                    break;
                case AnnotationMode.Underline:
                    this.pdfViewer.AnnotationSettings.Underline.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Underline.Opacity);
                    break;
                case AnnotationMode.StrikeOut:
                    this.pdfViewer.AnnotationSettings.StrikeOut.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.StrikeOut.Opacity);
                    break;
                case AnnotationMode.Squiggly:
                    this.pdfViewer.AnnotationSettings.Squiggly.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Squiggly.Opacity);
                    break;
                case AnnotationMode.Ink:
                    this.pdfViewer.AnnotationSettings.Ink.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.Ink.Opacity);
                    break;
                case AnnotationMode.FreeText:
                    this.pdfViewer.AnnotationSettings.FreeText.BorderColor = color.WithAlpha(this.pdfViewer.AnnotationSettings.FreeText.Opacity);
                    break;
                case AnnotationMode.StickyNote:
                    this.pdfViewer.AnnotationSettings.StickyNote.Color = color.WithAlpha(this.pdfViewer.AnnotationSettings.StickyNote.Opacity);
                    break;
            }
        }

        /// <summary>
        /// Adds the toolbar items to the toolbar.
        /// </summary>
        /// <param name="items">The toolbar items that need to be added in the toolbar.</param>
        /// <param name="isDefault">Indicates whether the given items is default items or not.</param>
        internal void AddItems(Dictionary<string, (string, bool, Color?)> items, bool isDefault)
        {
            foreach (KeyValuePair<string, (string, bool, Color?)> item in items)
            {
                View iconView;
                if (item.Value.Item1.Equals("Separator"))
                {
                    iconView = new Syncfusion.Maui.Core.Internals.SeparatorView(true);
                    iconView.Background = this.pdfViewer.MobileSeparatorColor;
                    iconView.Margin = new Thickness(8, 20.5, 8, 20.5);
                }
                else if (item.Key.Equals("Opacity"))
                {
                    iconView = new ToolbarButtonIcon(item.Value.Item1, item.Value.Item3);
                    iconView.Margin = new Thickness(0, 16, 8, 16);
                }
                else
                {
                    iconView = new ToolbarColorIcon(item.Value.Item3);
                }

                if (!item.Value.Item2)
                {
                    this.ScrollableToolbar?.Items?.Add(new SfToolbarItem()
                    {
                        View = iconView,
                        Name = item.Key
                    });
                }
                else
                {
                    if (FixedToolbar?.Items is { } orderedItems)
                    {
                        orderedItems.Add(new SfToolbarItem()
                        {
                            View = iconView,
                            Alignment = ToolbarItemAlignment.Start,
                            Name = item.Key
                        });
                    }
                }

                ToolbarItem? toolbarItem = new ToolbarItem(iconView, item.Key);
                this.Items?.AddExistingItem(toolbarItem);
            }
        }

        /// <summary>
        /// Change the visibility of the toolbar.
        /// </summary>
        /// <param name="isVisible">Indicates whether the toolbar is visible or not.</param>
        internal override void ChangeVisibility(bool isVisible)
        {
        }

#endregion
    }
}
