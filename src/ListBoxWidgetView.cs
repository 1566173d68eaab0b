/*
 * Shows a list box form field as a vertical stack of labels inside a scroll view, highlighting the
 * selected items. The child views are built lazily on the first OnSizeAllocated, one label per
 * item in field order, so label i matches Items[i]; SetSelectedItems relies on that match.
 * Selection changes, whether to the collection's contents or to the SelectedItems property itself,
 * are posted through DispatcherUtils to SetSelectedItems. That method recolours the labels and
 * scrolls the first selected item into view.
 */
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    internal class ListBoxWidgetView : FormWidgetView
    {
        Microsoft.Maui.Controls.ScrollView? scrollView;
        Microsoft.Maui.Controls.VerticalStackLayout? stackLayout;
        Color selectedItemColor = Color.FromArgb("#7ba5e1");

        internal bool IsInEditMode
        {
            // Write-only: a change is pushed to the field's own IsInEditMode before
            // SetScrollViewState runs, and setting the same value does nothing.
            set
            {
                if (this.isInEditMode != value)
                {
                    this.isInEditMode = value;
                    if (this.Widget.Field is ListBoxFormField listBox)
                        listBox.IsInEditMode = value;
                    this.SetScrollViewState();
                }
            }
        }
        bool isInEditMode;

        void SetScrollViewState()
        {
        }

        ListBoxFormField? GetListBoxField()
        {
            return this.Widget.Field as ListBoxFormField;
        }

        internal ListBoxWidgetView(Widget e) : base(e)
        {
            stackLayout = new Microsoft.Maui.Controls.VerticalStackLayout();
            scrollView = new Microsoft.Maui.Controls.ScrollView();
        }

        void Initialize()
        {
            // OnSizeAllocated runs on every resize, and the scroll view being a child marks that
            // the build has already happened, so the labels and subscriptions are created once.
            if (this.Children.Contains(this.scrollView!))
                return;
            // The scroll view ignores input, and the padding insets the items by the scaled border
            // width, doubled on the right.
            this.scrollView!.InputTransparent = true;
            var borderWidth = (float)this.Widget.BorderWidth * AnnotationConstants.PageSizeMultiplier;
            this.Widget.PropertyChanged += Widget_PropertyChanged;
            this.scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            this.stackLayout!.Padding = new Microsoft.Maui.Thickness(borderWidth, borderWidth, 2 * borderWidth, borderWidth);
            this.stackLayout!.Spacing = 0;
            ListBoxFormField? listBox = GetListBoxField();
            if (listBox != null)
            {
                listBox.SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
                for (int index = 0; index < listBox.Items.Count; index++)
                {
                    Microsoft.Maui.Controls.Label label = new();
                    label.LineBreakMode = LineBreakMode.NoWrap;
                    // Each item gets a leading space and a fixed height of DefaultItemHeight
                    // scaled by PageSizeMultiplier, with the font at 75% of that height.
                    var str = " " + listBox.Items[index];
                    label.Text = str;
                    label.HeightRequest = FormConstants.DefaultItemHeight * AnnotationConstants.PageSizeMultiplier;
                    label.VerticalOptions = LayoutOptions.Center;
                    label.VerticalTextAlignment = TextAlignment.Center;
                    label.FontSize = label.HeightRequest * 0.75;
                    if (listBox.SelectedItems.Contains(listBox.Items[index]))
                        label.BackgroundColor = selectedItemColor;
                    label.BindingContext = (this.Widget);
                    label.SetBinding(Microsoft.Maui.Controls.Label.TextColorProperty, BindingHelper.CreateBinding<Widget, Color>("ForegroundColor", (widget) => widget.ForegroundColor));                   
                    this.stackLayout!.Add(label);
                }
            }
            this.scrollView.Content = this.stackLayout;
            this.Children.Add(this.scrollView);
        }

        private void Widget_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.BackgroundColor = this.Widget.BackgroundColor;
        }

        private void SelectedItems_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            DispatcherUtils.Dispatch(this, () => {
                this.SetSelectedItems();
            });
        }

        internal override void OnFieldPropertyChanged(string e)
        {
            base.OnFieldPropertyChanged(e);
            // When the SelectedItems property itself changes, the handler is attached to the
            // current collection before the labels are refreshed.
            if (e == nameof(ListBoxFormField.SelectedItems))
            {
                if (this.Widget.Field is ListBoxFormField listBox)
                    listBox.SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
                DispatcherUtils.Dispatch(this, () => {
                    this.SetSelectedItems();
                });
            }
        }

        private void SetSelectedItems()
        {
            ListBoxFormField? listBox = GetListBoxField();
            bool isScrolled = false;
            // Only the first selected label can cause a scroll, since isScrolled is set as soon as
            // any selected label is met.
            for (int i = 0; i < this.stackLayout!.Children.Count; i++)
            {
                if (this.stackLayout.Children[i] is Microsoft.Maui.Controls.Label label && listBox != null)
                {
                    var str = listBox.Items[i];
                    if (listBox.SelectedItems.Contains(str))
                    {
                        label.BackgroundColor = Color.FromArgb("#7ba5e1");
                        // Offsets assume equal label heights. With 20-unit labels, item 5 sits at
                        // 100; if ScrollY is 0 and the view is 60 tall, it lies outside the
                        // visible range and the view scrolls to 100 without animation.
                        double labelOffsetY = i * label.Height;
                        if ((labelOffsetY < this.scrollView!.ScrollY || (labelOffsetY + label.Height > this.scrollView!.ScrollY + this.Height)) && !isScrolled)
                        {
                            double labelOffsetX = this.scrollView!.ScrollX;
                            this.scrollView!.ScrollToAsync(labelOffsetX, labelOffsetY,false);
                        }
                        isScrolled = true;
                    }
                    else
                    {
                        label.BackgroundColor = Colors.Transparent;
                    }
                }
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            this.Initialize();
        }

    }
}
