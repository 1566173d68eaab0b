/*
 * Builds a dialog on a semi-transparent backdrop: a rounded Border sits inside a ScrollView and
 * holds a Grid whose row 0 is a header with title and close button, row 1 a body and row 2 a
 * footer of buttons. The constructor builds the whole tree once, and CreateBackground calls the
 * virtual CreateDialog, so overrides run during base construction, before any derived constructor
 * body. Subclasses fill rows through AddBody and AddFooterOptions, each replacing whatever that
 * row already held. Closing runs the OnClose hook and then raises CloseRequested, and IsOpen is
 * true only while the view has a parent.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core.Internals;
using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer
{
    internal class DialogBase : SemiTransparentBackgroundView, IKeyboardListener
    {
        #region Fields

        internal event EventHandler<EventArgs> CloseRequested;

        private string m_title = "Title";

        private Color m_normalBackgroundColor = Color.FromArgb("#F3EDF7");

        /// <summary>
        /// Read only inside CreateBackground during construction, so changing it afterwards does
        /// not reshape the existing border.
        /// </summary>
        private CornerRadius CornerRadius = new CornerRadius(28);

        #endregion

        internal DialogBase()
        {
            // BackgroundContent must be assigned first, because CreateScrollView places it as the
            // scroll view's content; swapping these lines would leave the scroll view with null
            // content.
            BackgroundContent = CreateBackground();
            MainContent = CreateScrollView();
            Content = MainContent;
            // Registers the dialog as its own keyboard listener; both key handlers below are
            // empty.
            this.AddKeyboardListener(this);
        }

        protected override void OnParentChanged()
        {
            base.OnParentChanged();

            // Focus is requested each time the dialog gets a parent, not when it is detached.
            if (Parent != null)
            {
                Focus();
            }
        }

        private ScrollView CreateScrollView()
        {
            // Scrolling both ways with hidden bars lets a dialog larger than the available space
            // still be panned into view.
            ScrollView scrollView = new ScrollView
            {
                Orientation = ScrollOrientation.Both,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };
            scrollView.Content = BackgroundContent;
            return scrollView;
        }

        private Microsoft.Maui.Controls.Border CreateBackground()
        {
            Microsoft.Maui.Controls.Border backgroundBorder = new Microsoft.Maui.Controls.Border()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
                {
                    CornerRadius = CornerRadius
                },
                BackgroundColor = NormalBackgroundColor
            };

            // CreateDialog adds one Auto row for the header; the two rows added here make three
            // rows, indexed 0 to 2 for header, body and footer. If an override leaves Dialog null,
            // both additions are skipped and the border gets null content.
            CreateDialog();
            Dialog?.AddRowDefinition(new RowDefinition { Height = GridLength.Auto });
            Dialog?.AddRowDefinition(new RowDefinition { Height = GridLength.Auto });
            backgroundBorder.Content = Dialog;
            return backgroundBorder;
        }

        internal virtual void CreateDialog()
        {
            Dialog = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = 24,
                BackgroundColor = NormalBackgroundColor,
            };
            Dialog?.AddRowDefinition(new RowDefinition { Height = GridLength.Auto });
            Grid header = CreateHeader();
            Grid.SetRow(header, 0);
            Dialog?.Children.Add(header);
        }

        private Grid CreateHeader()
        {
            // The negative top margin pulls the header up into the Grid's 24-unit padding; the
            // close button's -8 right margin does the same on the right.
            Grid topbar = new Grid()
            {
                Margin = new Thickness(0, -10, 0, 0)
            };

            CreateTitle();
            // Label and button share the header's single cell; Start and End alignment keep them
            // at opposite sides, and tail truncation keeps a long title on one line.
            topbar.Children.Add(TitleLabel);
            CloseButton = CreateCloseButton();
            CloseButton.Clicked += CloseButton_Clicked;
            CloseButton.Margin = new Thickness(0, 0, -8, 0);
            CloseButton.SetAccessibility("Close");
            topbar.Children.Add(CloseButton);
            return topbar;
        }

        private void CloseButton_Clicked(object sender, EventArgs e)
        {
            // Resets the pressed button's style before closing, so it does not keep its pressed
            // look when shown again.
            ResetButtonStyleOnClose(sender);
            Close();
        }

        private void CreateTitle()
        {
            // Takes Title's value at creation; later changes reach the label through the Title
            // setter.
            TitleLabel = new Label
            {
                Text = Title,
                FontAutoScalingEnabled = false,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 24,
                TextColor =  Color.FromArgb("#1C1B1F"),
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
            };
        }

        private Button CreateCloseButton()
        {
            Button closeButton = new MaterialIconButton
            {
                Text = "\ue70b",
                FontAutoScalingEnabled = false,
                HorizontalOptions = LayoutOptions.End,
                FontSize = 24,
                TextColor = Color.FromArgb("#49454F")
            };
            closeButton.SetAccessibility("Close");
            return closeButton;
        }

        internal Label TitleLabel { get; set; }

        /// <summary>
        /// Removes only the first child found in the row. The break also stops enumeration right
        /// after the collection changes, which would otherwise invalidate the foreach.
        /// </summary>
        internal void RemoveChildAtRow(int row)
        {
            if (Dialog != null)
            {
                foreach (View child in Dialog.Children)
                {
                    if (Grid.GetRow(child) == row)
                    {
                        Dialog.Remove(child);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A null child is ignored and the current body stays; otherwise the old row-1 child is
        /// replaced and the new one gets a 10-unit top and 4-unit bottom margin.
        /// </summary>
        internal virtual void AddBody(View child)
        {
            if (child != null)
            {
                child.Margin = new Thickness(0, 10, 0, 4);
                if (Dialog != null)
                {
                    RemoveChildAtRow(1);
                    Grid.SetRow(child, 1);
                    Dialog.Children.Add(child);
                }
            }
        }

        /// <summary>
        /// Padding is added to a base margin of (0, 24, 0, 0); for example, padding (4, 2, 4, 0)
        /// gives (4, 26, 4, 0). Buttons appear right-aligned in list order, 8 units apart.
        /// </summary>
        internal virtual void AddFooterOptions(List<Microsoft.Maui.Controls.Button> buttons, Thickness padding = default)
        {
            HorizontalStackLayout horizontalStack = new HorizontalStackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0 + padding.Left, 24 + padding.Top, 0 + padding.Right, 0 + padding.Bottom),
                Spacing = 8
            };

            for (int i = 0; i < buttons.Count; i++)
            {
                horizontalStack.Children.Add(buttons[i]);
            }

            if (Dialog != null)
            {
                RemoveChildAtRow(2);
                Grid.SetRow(horizontalStack, 2);
                Dialog.Children.Add(horizontalStack);
            }
        }

        protected void ResetButtonStyleOnClose(object sender)
        {
            if (sender is MaterialButton button)
                button.ResetStyleOnDisappearing();
        }

        /// <summary>
        /// Hook for subclasses, always run before CloseRequested is raised.
        /// </summary>
        protected virtual void OnClose() { }

        protected internal void Close()
        {
            OnClose();
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        internal Grid Dialog { get; set; }

        internal Button CreateTextButton(string text)
        {
            Button footerButton = new MaterialTextButton
            {
                Text = text,
                FontSize = 14,
                FontFamily = "Roboto"
            };
            footerButton.SetAccessibility("");
            return footerButton;
        }

        internal bool IsOpen
        {
            get
            {
                return Parent != null;
            }
        }

        /// <summary>
        /// Static, so one flag is shared by every dialog instance; this class only declares it.
        /// </summary>
        internal static bool IsAnyDialogOpen { get; set; } = false;

        internal Color NormalBackgroundColor
        {
            get { return m_normalBackgroundColor; }
        }

        internal string Title
        {
            get => m_title;
            // The value is always stored, even before TitleLabel exists, because CreateTitle reads
            // it when the label is built.
            set
            {
                m_title = value;
                if (TitleLabel != null)
                {
                    TitleLabel.Text = value;
                    TitleLabel.SetAccessibility();
                }
            }
        }

        internal Microsoft.Maui.Controls.Border BackgroundContent { get; set; }

        internal ScrollView MainContent { get; set; }

        internal Button CloseButton { get; set; }

        /// <summary>
        /// Key events reach the dialog but are not handled here.
        /// </summary>
        public void OnKeyDown(KeyEventArgs args)
        {

        }

        public void OnKeyUp(KeyEventArgs args)
        {

        }
    }
}
