using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This class renders the button item view.
    /// </summary>
    internal class ButtonItemView : FormWidgetView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonItemView" /> class.
        /// </summary>
        /// <param name="widget">The widget associated with the view.</param>
        public ButtonItemView(Widget widget) : base(widget)
        {
            BindingContext = Widget;
            this.SetBinding(BackgroundColorProperty, BindingHelper.CreateBinding<Widget, Color>("BackgroundColor", widget => widget.BackgroundColor, (widget, value) => widget.BackgroundColor = value));
            if (Widget.Field is ButtonFormField buttonFormField)
            {
                Label label = new() { Text = buttonFormField.Text, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, VerticalTextAlignment = TextAlignment.Center };
                label.SetBinding(Label.TextColorProperty, BindingHelper.CreateBinding<Widget, Color>("ForegroundColor", widget => widget.ForegroundColor));
                Children.Add(label);
            }
        }

        /// <summary>
        /// Dispose the button item view.
        /// </summary>
        internal void Dispose()
        {
            Children.Clear();
            Clear();
            base.Dispose();
        }

        /// <summary>
        /// Called when the size is allocated.
        /// </summary>
        /// <param name="width">The width value.</param>
        /// <param name="height">The height value.</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (Children != null && Children.Count > 0 && Children[0] is Label label)
            {
                label.FontSize = height * 0.50;

#if ANDROID
                if (label.Handler is Microsoft.Maui.IElementHandler handler && handler.PlatformView is Android.Widget.TextView platformView)
                    platformView.SetTextSize(Android.Util.ComplexUnitType.Dip, (float)label.FontSize);
#endif

            }
        }
    }
}
