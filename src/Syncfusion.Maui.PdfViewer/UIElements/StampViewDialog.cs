/*
 * Builds a two-tab swipe-up picker for stamp annotations. One tab lists standard stamps; the other
 * lists custom stamps and has a floating button. Both lists are bound to a StampsData instance
 * that serves as the binding context. Tapping an item records the choice (StampType for a standard
 * stamp, CustomStampData plus the CustomStamp flag for a custom one), shows a toast and hides the
 * dialog. A long press on a custom stamp puts it into an edit state held in EditableStamp, which
 * highlights it and makes the next button click delete it; tapping the tab or an item instead
 * leaves that state. Outside edit mode the button hides this dialog and opens a tablet or mobile
 * custom stamp creation dialog, while colors come from bindable properties tied to named theme
 * resources.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view dialog for selecting a stamp annotation.
    /// </summary>
    internal class StampViewDialog : SwipeUpView, Syncfusion.Maui.Themes.IThemeElement
    {
        #region Fields

        /// <summary>
        /// Specifies the instance of tab view
        /// </summary>
        Syncfusion.Maui.TabView.SfTabView? tabView;

        /// <summary>
        /// Specifies the instance of standard stamp list view
        /// </summary>
        internal Syncfusion.Maui.ListView.SfListView? StandardStampListView { get; set; }

        /// <summary>
        /// Specifies the instance of custom stamp list view
        /// </summary>
        internal Syncfusion.Maui.ListView.SfListView? CustomStampListView { get; set; }

        /// <summary>
        /// Specifies the the instance of stamp data.
        /// </summary>
        internal StampsData? StampsData { get; set; }

        /// <summary>
        /// Specifies the instance of custom stamp
        /// </summary>
        internal StandardStamps? EditableStamp { get; set; }

        /// <summary>
        /// Specifies the instance of create stamp button
        /// </summary>
        Button? createStampButton;

        /// <summary>
        /// Specifies the value whether the current stamp view is added to the PdfViewer.
        /// </summary>
        internal bool IsAddedInView { get; set; }

        /// <summary>
        /// Specifies the text of standard stamps.
        /// </summary>
        string? standardStampText = SfPdfViewerResources.GetLocalizedString("StandardStamps") ?? "Standard Stamps";

        /// <summary>
        /// Specifies the text of custom stamps.
        /// </summary>
        string customStampText= SfPdfViewerResources.GetLocalizedString("CustomStamps") ?? "Custom Stamps";
        #endregion

        /// <summary>
        /// Specifies the instance of PDF Viewer.
        /// </summary>
        SfPdfViewer? pdfViewer;

        /// <summary>
        /// Specifies the instance of stamp type.
        /// </summary>
        internal StampType StampType { get; set; }

        /// <summary>
        /// The custom stamp picked by the last tap on the custom list outside edit mode;
        /// DisposeItem clears it.
        /// </summary>
        internal StandardStamps? CustomStampData { get; set; }

        /// <summary>
        /// Set to true when a custom stamp is picked; nothing in this class sets it back to false.
        /// </summary>
        internal bool CustomStamp { get; set; }

        /// <summary>
        /// Outer selection frames built by the custom item template, one per created cell. An entry
        /// is dropped on ItemDisappearing when its binding context is the disappearing item, and
        /// the custom tab's SizeChanged handler walks this list to re-fit each frame.
        /// </summary>
        private List<Border> customStampBorders = new List<Border>();

        /// <summary>
        /// Specifies the constructor of the <see cref="StampViewDialog"/> class.
        /// </summary>
        internal StampViewDialog(SfPdfViewer e)
        {
            // Theme resources are initialized first because CreateStampViewDialog reads the theme
            // color properties once and copies their values into the tab view and the button.
            ApplyDynamicStyles();
            StampsData = new StampsData();
            // StampsData becomes the binding context, so the ItemsSource bindings of both list
            // views resolve to its StandardStampItems and CustomStampItems collections.
            BindingContext = StampsData;
            pdfViewer = e;
            CreateStampViewDialog();
            PropertyChanged += StampViewDialog_PropertyChanged;
        }

        /// <summary>
        /// Invoked when stamp view dialog property changed.
        /// </summary>
        /// <param name="sender">the object</param>
        /// <param name="e">The property changed argument.</param>
        private void StampViewDialog_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only IsVisible changes are handled; every other property change falls through with
            // no effect.
            switch (e.PropertyName)
            {
                case "IsVisible":
                    // While the dialog is shown, the viewer's start and end scroll indicators are
                    // hidden; both must exist before either one is touched.
                    if (IsVisible)
                    {
                        if (pdfViewer?.ScrollableIndicatorStart != null && pdfViewer.ScrollableIndicatorEnd != null)
                        {
                            pdfViewer.ScrollableIndicatorStart.IsVisible = false;
                            pdfViewer.ScrollableIndicatorEnd.IsVisible = false;
                        }
                    }
                    else
                    {
                        // On hiding, both indicators are shown again, but only when both exist and
                        // either the start indicator is visible or the end indicator is hidden.
                        if (pdfViewer?.ScrollableIndicatorStart != null && pdfViewer.ScrollableIndicatorEnd != null && (pdfViewer.ScrollableIndicatorStart.IsVisible || !pdfViewer.ScrollableIndicatorEnd.IsVisible))
                        {
                            pdfViewer.ScrollableIndicatorStart.IsVisible = true;
                            pdfViewer.ScrollableIndicatorEnd.IsVisible = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Specifies the create stamp view dialog.
        /// </summary>
        void CreateStampViewDialog()
        {
            // TabView
            tabView = new Syncfusion.Maui.TabView.SfTabView();
            // The background is copied from the themed property at this moment rather than bound.
            // Swiping is off, so the user changes tabs only by tapping a header.
            tabView.BackgroundColor = StampViewDialogBackgroundColor;
            tabView.TabBarHeight = ToolbarConstants.StampTabBarHeight;
            tabView.EnableSwiping = false;

            // Style for SfTabItem header label
            Microsoft.Maui.Controls.Style sfTabItemStyle = new Microsoft.Maui.Controls.Style(typeof(Syncfusion.Maui.TabView.SfTabItem));
            // The Selected and Normal visual states switch the header text between the two themed
            // tab text colors; this one style object is shared by both tab items.
            VisualState selectedState = new VisualState { Name = "Selected" };
            selectedState.Setters.Add(new Microsoft.Maui.Controls.Setter
            {
                Property = Syncfusion.Maui.TabView.SfTabItem.TextColorProperty,
                Value = (Microsoft.Maui.Graphics.Color)StampViewTabViewSelectedTabTextColor
            });
            VisualState normalState = new VisualState { Name = "Normal" };
            normalState.Setters.Add(new Microsoft.Maui.Controls.Setter
            {
                Property = Syncfusion.Maui.TabView.SfTabItem.TextColorProperty,
                Value = (Microsoft.Maui.Graphics.Color)StampViewTabViewNormalTabTextColor
            });

            VisualStateGroup visualStateGroup = new VisualStateGroup();
            visualStateGroup.States.Add(selectedState);
            visualStateGroup.States.Add(normalState);

            // The visual state group is delivered through the style's VisualStateGroups setter, so
            // each tab item picks the states up from its Style.
            sfTabItemStyle.Setters.Add(new Microsoft.Maui.Controls.Setter
            {
                Property = VisualStateManager.VisualStateGroupsProperty,
                Value = new VisualStateGroupList
            {
                    visualStateGroup
                }
            });


            // First Tab Item (Standard Stamp)
            Syncfusion.Maui.TabView.SfTabItem standardStampTabItem = new Syncfusion.Maui.TabView.SfTabItem();
            // The header uses the localized text or falls back to a fixed English string when no
            // resource is found.
            standardStampTabItem.Header = standardStampText;
            StandardStampListView = new Syncfusion.Maui.ListView.SfListView();
            // Both list views share the same fixed height of 295 and an item size of 40.
            StandardStampListView.HeightRequest = 295;
            StandardStampListView.ItemSize = 40;
            // The standard list binds to a List, so later changes to its contents do not notify
            // the view; the custom list below binds to an ObservableCollection instead.
            StandardStampListView.SetBinding(Syncfusion.Maui.ListView.SfListView.ItemsSourceProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StampsData,List<StandardStamps>>("StandardStampItems", viewModel => viewModel.StandardStampItems));
            StandardStampListView.ItemTapped += StandardStampsListView_ItemTapped;
            // SpanCount 2 lays the stamps out in two columns.
            StandardStampListView.ItemsLayout = new Syncfusion.Maui.ListView.GridLayout { SpanCount = 2 };
            StandardStampListView.ItemTemplate = new DataTemplate(() =>
            {
                // Each standard cell is a bordered label whose stroke, height, width, background,
                // text and text color all come from the bound StandardStamps item, so the item
                // model alone decides how it looks.
                var borderElement = new Microsoft.Maui.Controls.Border
                {
                    StrokeThickness = 2
                };
                borderElement.SetBinding(Microsoft.Maui.Controls.Border.StrokeProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,Microsoft.Maui.Graphics.Color>("BorderColor", viewModel => viewModel.BorderColor));
                borderElement.SetBinding(Microsoft.Maui.Controls.Border.HeightRequestProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,double?>("BorderHeight", viewModel => viewModel.BorderHeight));
                borderElement.SetBinding(Microsoft.Maui.Controls.Border.WidthRequestProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,double?>("BorderWidth", viewModel => viewModel.BorderWidth));
                borderElement.SetBinding(Microsoft.Maui.Controls.Border.BackgroundProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,Microsoft.Maui.Graphics.Color>("BorderBackground", viewModel => viewModel.BorderBackground));

                // Font auto scaling is off, so the label keeps its size regardless of the system
                // text scaling setting.
                var labelElement = new Microsoft.Maui.Controls.Label
                {
                    CharacterSpacing = 0.1,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
                    FontFamily = "Roboto",
                    FontAutoScalingEnabled = false
                };
                labelElement.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,string>("LabelText", viewModel => viewModel.LabelText));
                labelElement.SetBinding(Microsoft.Maui.Controls.Label.TextColorProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,Microsoft.Maui.Graphics.Color>("LabelTextColor", viewModel => viewModel.LabelTextColor));

                borderElement.Content = labelElement;

                StandardStampListView.SelectedItem = StampListViewSelectedItemBackgroundColor;

                // The border sits in a start-aligned StackLayout with 19 units of padding on each
                // side and 4 on top, and no spacing between children.
                return new ViewCell
                {
                    View = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.Start,
                        Padding = new Thickness(19, 4, 19, 0),
                        Spacing = 0,
                        Children =
                {
                    borderElement
                }
                    }
                };
            });

            standardStampTabItem.Content = StandardStampListView;
            standardStampTabItem.Style = sfTabItemStyle;

            // Second Tab Item (Custom Stamp)
            Syncfusion.Maui.TabView.SfTabItem customStampTabItem = new Syncfusion.Maui.TabView.SfTabItem();
            customStampTabItem.Header = customStampText;
            customStampTabItem.Style = sfTabItemStyle;

            // A tap on the custom tab item leaves edit mode; see TapGestureRecognizer_Tapped.
            var customStampPressAndHoldGesture = new TapGestureRecognizer();
            customStampPressAndHoldGesture.Tapped += TapGestureRecognizer_Tapped;
            customStampTabItem.GestureRecognizers.Add(customStampPressAndHoldGesture);
            // The Grid places the list and the floating button in the same cell, so the button is
            // drawn over the list.
            var customStampLayout = new Grid { Padding = new Thickness(0, 4, 0, 0) };
            CustomStampListView = new Syncfusion.Maui.ListView.SfListView();
            CustomStampListView.HeightRequest = 295;
            CustomStampListView.ItemSize = 40;
            // Custom items are an ObservableCollection, so the removal in Button_Clicked updates
            // the list on screen.
            CustomStampListView.SetBinding(Syncfusion.Maui.ListView.SfListView.ItemsSourceProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StampsData,ObservableCollection<StandardStamps>>("CustomStampItems", viewModel => viewModel.CustomStampItems));
            CustomStampListView.ItemTapped += CustomStampListView_ItemTapped;
            // Long press is wired only on the custom list, so only custom stamps can enter edit
            // mode and be deleted.
            CustomStampListView.ItemLongPress += CustomStampListView_ItemLongPress;
            CustomStampListView.ItemsLayout = new Syncfusion.Maui.ListView.GridLayout { SpanCount = 2 };
            CustomStampListView.ItemTemplate = new DataTemplate(() =>
            {
                // The inner border is start aligned so it keeps its bound width, and its vertical
                // margin of 4 spaces the rows.
                var borderElement = new Microsoft.Maui.Controls.Border
                {
                    StrokeThickness = 2,
                    HorizontalOptions = LayoutOptions.Start
                };
                borderElement.Margin = new Thickness(0, 4, 0, 4);
                borderElement.SetBinding(Microsoft.Maui.Controls.Border.StrokeProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,Microsoft.Maui.Graphics.Color>("BorderColor", viewModel => viewModel.BorderColor));
                borderElement.SetBinding(Microsoft.Maui.Controls.Border.HeightRequestProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,double?>("BorderHeight", viewModel => viewModel.BorderHeight));
                borderElement.SetBinding(Microsoft.Maui.Controls.Border.WidthRequestProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,double?>("BorderWidth", viewModel => viewModel.BorderWidth));
                borderElement.SetBinding(Microsoft.Maui.Controls.Border.BackgroundProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,Microsoft.Maui.Graphics.Color>("BorderBackground", viewModel => viewModel.BorderBackground));

                // Unlike the standard template, this label fills its border and truncates at the
                // tail. Long custom text is cut to fit once AdjustCustomStampSize narrows the
                // border.
                var labelElement = new Microsoft.Maui.Controls.Label
                {
                    CharacterSpacing = 0.1,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
                    HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill,
                    FontFamily = "Roboto",
                    LineBreakMode = Microsoft.Maui.LineBreakMode.TailTruncation
                };
                labelElement.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,string>("LabelText", viewModel => viewModel.LabelText));
                labelElement.SetBinding(Microsoft.Maui.Controls.Label.TextColorProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,Microsoft.Maui.Graphics.Color>("LabelTextColor", viewModel => viewModel.LabelTextColor));

                borderElement.Content = labelElement;
                // The outer border is the selection frame. It starts transparent with zero stroke
                // and has 5 units of side padding. Its stroke and width are bound to
                // SelectionBorderColor and SelectionStrokeWidth, so a long press can highlight the
                // item by changing the model.
                var selectionBorder = new Microsoft.Maui.Controls.Border
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    Stroke = Colors.Transparent,
                    StrokeThickness = 0,
                    Padding = new Thickness(5, 4, 5, 4),
                    Content = borderElement
                };

                // Each created cell registers its frame here so width fitting can be rerun for
                // every cell when the tab is resized.
                customStampBorders.Add(selectionBorder);

                // The frame is re-fitted whenever the inner border's size changes, for example
                // once its bound width is applied.
                borderElement.SizeChanged += delegate (object? s, EventArgs e)
                {
                    AdjustCustomStampSize(selectionBorder);
                };
                selectionBorder.SetBinding(Microsoft.Maui.Controls.Border.StrokeProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,Brush>("SelectionBorderColor", viewModel => viewModel.SelectionBorderColor));
                selectionBorder.SetBinding(Microsoft.Maui.Controls.Border.StrokeThicknessProperty, Syncfusion.Maui.Core.Internals.BindingHelper.CreateBinding<StandardStamps,double?>("SelectionStrokeWidth", viewModel => viewModel.SelectionStrokeWidth));

                
                 return new ViewCell { View = selectionBorder };
            });

            // Drops the tracked frame whose binding context is the disappearing item; at most the
            // first match is removed per event.
            CustomStampListView.ItemDisappearing += (s, e) =>
            {
                var deletedStamp = e.DataItem as StandardStamps;
                if (deletedStamp != null)
                {
                    var border = customStampBorders.FirstOrDefault(b => b.BindingContext == deletedStamp);
                    if (border != null)
                    {
                        customStampBorders.Remove(border);
                    }
                }
            };

            // The floating button shows a glyph from the MauiMaterialAssets font with auto scaling
            // off. It is 56 by 56 and anchored to the Grid's bottom-right with a 16-unit margin.
            // On iOS its corner radius is 28, half of 56, which makes it round; other platforms
            // use 100.
            createStampButton = new Button
            {
                Text = "\uE70D",
                TextColor = CreateStampButtonTextColor,
                Margin = new Thickness(0, 0, 16, 16),
                FontFamily = "MauiMaterialAssets",
                HeightRequest = 56,
                WidthRequest = 56,
                BackgroundColor= CreateStampButtonBackgroundColor,
                FontSize=24,
                FontAutoScalingEnabled=false,
                HorizontalOptions=LayoutOptions.End,
                VerticalOptions=LayoutOptions.End,
                CornerRadius= Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS ? 28 : 100
            };
            // A click either deletes the stamp in edit mode or opens the custom stamp creation
            // dialog; see Button_Clicked.
            createStampButton.Clicked += Button_Clicked;

            customStampLayout.Children.Add(CustomStampListView);
            customStampLayout.Children.Add(createStampButton);
            customStampTabItem.Content = customStampLayout;

            tabView.Items.Add(standardStampTabItem);
            tabView.Items.Add(customStampTabItem);

            // When the custom tab changes size, every tracked frame is re-fitted; null entries are
            // skipped.
            customStampTabItem.SizeChanged += (s, e) =>
            {
                foreach (var border in customStampBorders)
                {
                    if (border != null)
                    {
                        AdjustCustomStampSize(border);
                    }
                }
            };

            AddContent(tabView, this);
        }

        /// <summary>
        /// Caps a custom stamp's inner border at half the viewer width minus the frame padding. The
        /// method takes the outer frame and reads its inner border and label. When the inner border
        /// is wider than half the viewer width, it sets the border's WidthRequest to that half
        /// minus 5 per side, and the label's to that value minus twice the border stroke. For
        /// example, a viewer 400 wide gives a half of 200 and a target of 190; an inner border 250
        /// wide with stroke 2 gets 190 and its label 186. A border at or under the half is left
        /// unchanged, and the second parameter is not read.
        /// </summary>
        internal void AdjustCustomStampSize(Microsoft.Maui.Controls.Border item, bool _ =false)
        {
            // Without a viewer the width counts as 0.
            var totalHeight = pdfViewer?.Width ?? 0;
            var desiredItemWidth = totalHeight/2;
            // This 5 matches the left and right padding of 5 on the selection frame in the custom
            // item template.
            var borderPadding = 5d;
            var calculatedItemWidth = desiredItemWidth - (borderPadding * 2);

            var border = item?.Content as Microsoft.Maui.Controls.Border;
            // The method acts only when the frame holds a Border whose content is a Label, which
            // is the shape the custom template builds.
            if (border is not null && border.Width > desiredItemWidth && border.Content is Microsoft.Maui.Controls.Label label)
            {
                label.WidthRequest = calculatedItemWidth - border.StrokeThickness * 2;
                border.WidthRequest = calculatedItemWidth;
            }
        }

        /// <summary>
        /// Specifies the tap gesture of custom stamp tab item.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object? sender, TappedEventArgs e)
        {
            // While a stamp is in edit mode, a tap on the custom tab clears its highlight and
            // restores the button's create glyph and background. With nothing in edit mode, the
            // tap does nothing.
            if (EditableStamp != null && createStampButton != null)
            {
                EditableStamp.SelectionBorderColor = Colors.Transparent;
                EditableStamp.SelectionStrokeWidth = 0;
                EditableStamp = null;
                createStampButton.Text = "\uE70D";

                createStampButton.BackgroundColor = CreateStampButtonBackgroundColor;
            }
        }

        /// <summary>
        /// Specifies the long press gesture of custom stamp view dialog.
        /// </summary>
        private void CustomStampListView_ItemLongPress(object? sender, Syncfusion.Maui.ListView.ItemLongPressEventArgs e)
        {
            // Any earlier edit selection is cleared first, so at most one stamp is highlighted at
            // a time.
            if (EditableStamp != null)
            {
                EditableStamp.SelectionBorderColor = Colors.Transparent;
                EditableStamp.SelectionStrokeWidth = 0;
                EditableStamp = null;
            }
            if (e?.DataItem != null && createStampButton != null)
            {
                // The pressed item is looked up in CustomStampItems by reference, so only a stamp
                // still in that collection becomes editable.
                EditableStamp = StampsData?.CustomStampItems?.FirstOrDefault(i => i == e.DataItem as StandardStamps);
                if (EditableStamp != null)
                {
                    // The highlight uses the themed selection color and a 2-unit stroke, applied
                    // through the bound selection frame.
                    EditableStamp.SelectionBorderColor = (Microsoft.Maui.Controls.Brush)StampViewEditableStampSelectionBorderColor;
                    EditableStamp.SelectionStrokeWidth = 2;
                }
                // The button switches to its alternate glyph and its long-press background,
                // marking that the next click deletes the highlighted stamp.
                createStampButton.Text = "\uE70F";
                createStampButton.BackgroundColor = CreateStampButtonLongPressedBackgroundColor;
            }
        }

        /// <summary>
        /// Specifies the button tapped of custom stamp view dialog.
        /// </summary>
        /// <param name="sender">the object</param>
        /// <param name="e">The button tapped argument.</param>
        private void Button_Clicked(object? sender, EventArgs e)
        {
            // Without a viewer the click is ignored.
            if (pdfViewer == null)
            {
                return;
            }
            // In edit mode, the click removes the selected stamp from CustomStampItems, which also
            // removes it from the bound list. It then restores the button's create glyph, text
            // color and background.
            if (EditableStamp != null && createStampButton != null)
            {
                StampsData?.CustomStampItems?.Remove(EditableStamp);
                EditableStamp = null;
                createStampButton.Text = "\uE70D";
                createStampButton.TextColor = CreateStampButtonTextColor;
                createStampButton.BackgroundColor = CreateStampButtonBackgroundColor;
            }
            else
            {
                // This dialog is hidden before the creation dialog is opened.
                IsVisible = false;
                // The appearing event is raised with a null argument; a handler can set Cancel to
                // keep the built-in creation dialog from opening.
                AnnotationModalViewAppearingEventArgs args = new AnnotationModalViewAppearingEventArgs(null);
                pdfViewer.OnCustomStampModalViewAppearing(args);
                if (!args.Cancel)
                {
                    // Tablets use CustomStampViewDialog; on other devices, or when that dialog is
                    // null, the mobile variant is used.
                    if (pdfViewer.CustomStampViewDialog != null && Microsoft.Maui.Devices.DeviceInfo.Current.Idiom == Microsoft.Maui.Devices.DeviceIdiom.Tablet)
                    {
                        // The first open adds the dialog to the viewer's children and marks it
                        // added. Later clicks toggle its visibility instead of adding it a second
                        // time.
                        if (!pdfViewer.CustomStampViewDialog.IsAddedInView)
                        {
                            pdfViewer.CustomStampViewDialog.IsAddedInView = true;
                            pdfViewer.Children.Add(pdfViewer.CustomStampViewDialog);
                            pdfViewer.CustomStampViewDialog.IsVisible = true;
                        }
                        else
                        {
                            pdfViewer.CustomStampViewDialog.IsVisible = !pdfViewer.CustomStampViewDialog.IsVisible;
                        }
                    }
                    else if (pdfViewer.CustomStampViewDialogMobile != null)
                    {
                        if (!pdfViewer.CustomStampViewDialogMobile.IsAddedInView)
                        {
                            pdfViewer.CustomStampViewDialogMobile.IsAddedInView = true;
                            pdfViewer.Children.Add(pdfViewer.CustomStampViewDialogMobile);
                            // On mobile, the first open also moves focus to the entry of the
                            // creation dialog's layout.
                            pdfViewer.CustomStampViewDialogMobile?.customStampDialogLayout?.CustomEntry?.Focus();
                    }
                        else
                        {
                            pdfViewer.CustomStampViewDialogMobile.IsVisible = !pdfViewer.CustomStampViewDialogMobile.IsVisible;
                        }
                    }
                }
                else if (pdfViewer != null)
                {
                    // When the appearing event is cancelled, the viewer's annotation mode is reset
                    // to None.
                    pdfViewer.AnnotationMode = AnnotationMode.None;
                }
            }
        }

        /// <summary>
        /// Specifies the stamp image tapped.
        /// </summary>
        /// <param name="sender">the object</param>
        /// <param name="e">The item tapped argument.</param>
        void StandardStampsListView_ItemTapped(object? sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
        {
            // The list's selection background is made transparent so no selection tint stays on
            // the tapped item.
            var listView = sender as Syncfusion.Maui.ListView.SfListView;
            if (listView != null)
                listView.SelectionBackground = Colors.Transparent;
            var tappedStamp = e.DataItem as StandardStamps;
            // A tapped item that is not a StandardStamps, or has no label text, sets no stamp type
            // and shows no toast, but the dialog still hides.
            if (tappedStamp is not null && tappedStamp.LabelText is not null)
            {
                // The stamp type is derived from the label text by the item's own GetStampType.
                StampType = tappedStamp.GetStampType(tappedStamp.LabelText);

                // The toast falls back to fixed English text when no localized string exists.
                pdfViewer?.ShowToast(SfPdfViewerResources.GetLocalizedString("AddStampToastMessage") ?? "Tap to add the Stamp", Microsoft.Maui.Controls.LayoutOptions.Center);
            }
            IsVisible = false;

        }

        /// <summary>
        /// Specifies the custom stamp tapped.
        /// </summary>
        /// <param name="sender">the object</param>
        /// <param name="e">The item tapped argument.</param>
        void CustomStampListView_ItemTapped(object? sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
        {
            // As in the standard list, the selection background is cleared so the tapped cell
            // shows no tint.
            var listView = sender as Syncfusion.Maui.ListView.SfListView;
            if (listView != null)
                listView.SelectionBackground = Colors.Transparent;
            // A tap while a stamp is in edit mode only leaves edit mode; nothing is picked and the
            // dialog stays open.
            if (EditableStamp != null && createStampButton != null)
            {
                EditableStamp.SelectionBorderColor = Colors.Transparent;
                EditableStamp.SelectionStrokeWidth = 0;
                EditableStamp = null;
                createStampButton.Text = "\uE70D";
                createStampButton.TextColor = CreateStampButtonTextColor;
                createStampButton.BackgroundColor = CreateStampButtonBackgroundColor;
            }
            else
            {
                // Outside edit mode, the tapped item is stored as the picked custom stamp and
                // CustomStamp is set before the toast shows and the dialog hides.
                CustomStampData=(StandardStamps)e.DataItem;
                CustomStamp = true;
                pdfViewer?.ShowToast(SfPdfViewerResources.GetLocalizedString("AddStampToastMessage") ?? "Tap to add the Stamp", Microsoft.Maui.Controls.LayoutOptions.Center);
                IsVisible = false;
            }
        }

        /// <summary>
        /// Disposes the stamp view dialog items
        /// </summary>
        internal void DisposeItem()
        {
            // Each view is cleared, detached from its handler and dropped, so the dialog keeps no
            // references to them after disposal.
            if (tabView != null)
            {
                tabView.Items.Clear();
                tabView.ItemsSource?.Clear();
                tabView.ItemsSource = null;
                tabView.Handler = null;
                tabView = null;
            }
            if (StandardStampListView != null)
            {
                StandardStampListView.Clear();
                StandardStampListView.Handler = null;
                StandardStampListView = null;
            }
            if (CustomStampListView != null)
            {
                CustomStampListView.Clear();       
                CustomStampListView.Handler = null;
                CustomStampListView = null;
            }
            // Both item collections are set to null before StampsData itself is released.
            if (StampsData != null)
            {
                StampsData.StandardStampItems = null;
                StampsData.CustomStampItems = null;
                StampsData = null;
            }
            EditableStamp = null;
            createStampButton = null;
            pdfViewer = null;
            CustomStampData = null;
            // Children are removed from the end so the indices still to be visited stay valid
            // while items are removed.
            for (int i = this.Children.Count - 1; i >= 0; i--)
            {
                this.Children.RemoveAt(i);
            }
        }
        #region IThemeElement Properties

        /// <summary>
        /// Identifies the StampViewDialogBackgroundColor bindable property.
        /// </summary>
        static readonly BindableProperty StampViewDialogBackgroundColorProperty =
            BindableProperty.Create(nameof(StampViewDialogBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StampViewDialogText bindable property.
        /// </summary>
        static readonly BindableProperty StampViewDialogTextColorProperty=
            BindableProperty.Create("StampViewDialogTextColor", typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#49454F"), BindingMode.TwoWay);
        /// <summary>
        /// Identifies the StampViewTabViewSelectedTab bindable property.
        /// </summary>
        static readonly BindableProperty StampViewTabViewSelectedTabTextColorProperty =
            BindableProperty.Create(nameof(StampViewTabViewSelectedTabTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#6750A4"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StampViewTabViewNormalTabTextColorProperty bindable property.
        /// </summary>
        static readonly BindableProperty StampViewTabViewNormalTabTextColorProperty =
            BindableProperty.Create("StampViewTabViewNormalTabTextColorProperty", typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#49454F"), BindingMode.TwoWay);
        /// <summary>
        /// Identifies the CreateStampButtonBackgroundColor bindable property.
        /// </summary>
        static readonly BindableProperty CreateStampButtonBackgroundColorProperty =
            BindableProperty.Create(nameof(CreateStampButtonBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#6750A4"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the CreateStampButtonTextColor bindable property.
        /// </summary>
        static readonly BindableProperty CreateStampButtonTextColorProperty =
            BindableProperty.Create(nameof(CreateStampButtonTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#FFFFFF"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StampListViewSelectedItemBackgroundColor bindable property.
        /// </summary>
        static readonly BindableProperty StampListViewSelectedItemBackgroundColorProperty =
            BindableProperty.Create(nameof(StampListViewSelectedItemBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog),  Microsoft.Maui.Graphics.Color.FromArgb("#1C1B1F1F"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the CreateStampButtonLongPressedBackgroundColor bindable property.
        /// </summary>
        static readonly BindableProperty CreateStampButtonLongPressedBackgroundColorProperty =
            BindableProperty.Create(nameof(CreateStampButtonLongPressedBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#B3261E"), BindingMode.TwoWay);
        /// <summary>
        /// Identifies the StampViewEditableStampSelectionBorderColor bindable property.
        /// </summary>
        static readonly BindableProperty StampViewEditableStampSelectionBorderColorProperty =
            BindableProperty.Create(nameof(StampViewEditableStampSelectionBorderColor), typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#1C1B1F"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StampViewDialogBackgroundColor bindable property.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color StampViewDialogBackgroundColor => (Microsoft.Maui.Graphics.Color)GetValue(StampViewDialogBackgroundColorProperty);

        /// <summary>
        /// Identifies the CreateStampButtonBackgroundColor bindable property.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color CreateStampButtonBackgroundColor => (Microsoft.Maui.Graphics.Color)GetValue(CreateStampButtonBackgroundColorProperty);

        /// <summary>
        /// Identifies the CreateStampButtonTextColor bindable property.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color CreateStampButtonTextColor => (Microsoft.Maui.Graphics.Color)GetValue(CreateStampButtonTextColorProperty);

        /// <summary>
        /// Identifies the CreateStampButtonLongPressedBackgroundColor bindable property.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color CreateStampButtonLongPressedBackgroundColor => (Microsoft.Maui.Graphics.Color)GetValue(CreateStampButtonLongPressedBackgroundColorProperty);

        /// <summary>
        /// Identifies the StampListViewSelectedItemBackgroundColor bindable property.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color StampListViewSelectedItemBackgroundColor => (Microsoft.Maui.Graphics.Color)GetValue(StampListViewSelectedItemBackgroundColorProperty);

        /// <summary>
        /// Identifies the StampViewTabViewSelectedTabTextColor bindable property.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color StampViewTabViewSelectedTabTextColor => (Microsoft.Maui.Graphics.Color)GetValue(StampViewTabViewSelectedTabTextColorProperty);

        /// <summary>
        /// Identifies the StampViewTabViewNormalTabTextColor bindable property.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color StampViewTabViewNormalTabTextColor => (Microsoft.Maui.Graphics.Color)GetValue(StampViewTabViewNormalTabTextColorProperty);

        /// <summary>
        /// Identifies the StampViewEditableStampSelectionBorderColor bindable property.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color StampViewEditableStampSelectionBorderColor => (Microsoft.Maui.Graphics.Color)GetValue(StampViewEditableStampSelectionBorderColorProperty);

        #endregion

        #region IThemeElement

        /// <summary>
        /// Registers this element with the theme resources under the PDF viewer's theme key.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            Syncfusion.Maui.Themes.ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        /// <summary>
        /// Links each color property to its named theme resource through SetDynamicResource, so
        /// each property follows that resource when the theme dictionary changes. The tab view
        /// background and tab styles were copied at creation and are not updated here. The button
        /// colors are re-read from these properties whenever the edit-mode handlers reset them.
        /// </summary>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            this.SetDynamicResource(StampViewDialogBackgroundColorProperty, "SfPdfViewerStampListViewBackgroundColor");
            this.SetDynamicResource(StampViewDialogTextColorProperty, "SfPdfViewerStampListViewTextColor");
            this.SetDynamicResource(CreateStampButtonBackgroundColorProperty, "SfPdfViewerCreateStampButtonBackgroundColor");
            this.SetDynamicResource(CreateStampButtonTextColorProperty, "SfPdfViewerCreateStampButtonTextColor");
            this.SetDynamicResource(CreateStampButtonLongPressedBackgroundColorProperty, "SfPdfViewerCreateStampButtonLongPressedBackgroundColor");
            this.SetDynamicResource(StampListViewSelectedItemBackgroundColorProperty, "SfPdfViewerStampListViewSelectedItemBackgroundColor");
            this.SetDynamicResource(StampViewTabViewNormalTabTextColorProperty, "SfPdfViewerStampViewTabViewNormalTabTextColor");
            this.SetDynamicResource(StampViewTabViewSelectedTabTextColorProperty, "SfPdfViewerStampViewTabViewSelectedTabTextColor");
            this.SetDynamicResource(StampViewEditableStampSelectionBorderColorProperty, "SfPdfViewerStampViewEditableStampSelectionBorderColor");
        }

        /// <summary>
        /// Common theme changes need no work here; only control theme changes update the color
        /// properties.
        /// </summary>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {

        }

        #endregion

    }
}
