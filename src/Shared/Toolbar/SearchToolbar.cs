using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Toolbar;
using System.ComponentModel;
#if !__UWP__
using TextChangedEventArgs = Microsoft.Maui.Controls.TextChangedEventArgs;
using Syncfusion.Pdf.Parsing;
#endif

namespace Syncfusion.Maui.PdfViewer
{
    internal class SearchToolbar : Toolbar, INotifyPropertyChanged
    {
        #region Fields

        private string currentSearchText = "";

        private bool isMatchCase = false;

        private SfPdfViewer pdfViewer;

        private Microsoft.Maui.Controls.View? iconView;

        internal CustomizedEntry? searchEntry;

        private Microsoft.Maui.Controls.View? previousSearch;

        private Microsoft.Maui.Controls.View? nextSearch;

        private Microsoft.Maui.Controls.ActivityIndicator? SearchBusyIndicator;        

        private TextSearchResult? SearchResult;

        private int previousTotalPages = -1;

        private bool _isMoreOptionsVisible = false;

        private bool isTextEntered = false;

        #endregion



        #region Constructor
        public SearchToolbar(SfPdfViewer sfPdfViewer)
        {
            this.pdfViewer = sfPdfViewer;
            this.Name = "SearchToolbar";

            Dictionary<string, (string, Color?)> primaryItems = new()
            {
                { "SearchBackIcon", (ToolbarMaterialFontName.BackIcon,null)},
                { "SearchEntry", ("SearchEntry",null)},
            };

            AddItems(primaryItems, true);

            Dictionary<string, (string, Color?)> secondaryItems = new()
            {
                { "SearchBusyIndicator", ("SearchBusyIndicator",null)},
                { "ClearSearch", (ToolbarMaterialFontName.Close,null)},
                {"ClearSeparator",("Separator",null)},
                { "PreviousSearch", (ToolbarMaterialFontName.LeftArrow,null)},
                { "NextSearch", (ToolbarMaterialFontName.RightArrow,null)},
                {"MoreOption",(ToolbarMaterialFontName.MoreOption,null)}
            };

            this.Items = new ToolbarItemCollection(this);

            AddItems(secondaryItems, false);
            
            if (this.ScrollableToolbar is not null)
            {
                this.ScrollableToolbar.Background = sfPdfViewer.MobileToolbarBackgroundColor;

                this.ScrollableToolbar.Tapped += Toolbar_Tapped;
                this.ScrollableToolbar.ItemTouchInteraction += Toolbar_Touch;
                this.ScrollableToolbar.ItemLongPressed += Toolbar_LongPressed;
                this.ScrollableToolbar.PropertyChanged += Toolbar_PropertyChanged;
            }
        }

        #endregion

        #region PublicProperty

        /// <summary>
        /// <para>This property is used to specifying the visibility of more option toolbar.</para>
        /// </summary>
        public bool IsMoreOptionsVisible
        {
            get
            {
                return _isMoreOptionsVisible;
            }
            set
            {
                _isMoreOptionsVisible = value;
                this.OnPropertyChanged("IsMoreOptionsVisible");
            }
        }

        /// <summary>
        /// <para>This property is used to specify whether text has been entered in the search entry.</para>
        /// </summary>
        public bool IsTextEntered
        {
            get
            {
                return isTextEntered;
            }
            set
            {
                isTextEntered = value;
                this.OnPropertyChanged("IsTextEntered");
            }
        }

        public bool IsMatchCase
        {
            get { return isMatchCase; }
            set
            {
                if (isMatchCase != value)
                {
                    isMatchCase = value;
                    currentSearchText = "";
                    if (searchEntry != null)
                        SearchText(searchEntry.Text);
                }
                this.OnPropertyChanged("IsMatchCase");
            }
        }

        #endregion

        #region PublicMethods
        protected void OnPropertyChanged(string e)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(e));

            if (IsTextEntered)
            {
                var clearView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "ClearSearch")?.View;

                if (clearView != null)
                {
                    clearView.IsVisible = true;
                }

                var clearSeparatorView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "ClearSeparator")?.View;

                if (clearSeparatorView != null)
                {
                    clearSeparatorView.IsVisible = true;
                }
            }
            else if (!IsTextEntered)
            {
                var clearView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "ClearSearch")?.View;

                if (clearView != null)
                {
                    clearView.IsVisible = false;
                }

                var clearSeparatorView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "ClearSeparator")?.View;

                if (clearSeparatorView != null)
                {
                    clearSeparatorView.IsVisible = false;
                }

                var previousView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "PreviousSearch")?.View;

                if (previousView != null)
                {
                    previousView.IsVisible = false;
                }

                var nextView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "NextSearch")?.View;

                if (nextView != null)
                {
                    nextView.IsVisible = false;
                }
            }

            if (e.Equals("IsMatchCase"))
                if (IsMoreOptionsVisible)
                    IsMoreOptionsVisible = false;
        }
        
        #endregion

        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        private void Toolbar_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsVisible")
            {
                if (this.ScrollableToolbar != null && this.ScrollableToolbar.IsVisible && this.searchEntry != null)
                {
                    var clearView = this.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "ClearSearch")?.View;

                    if (clearView != null)
                    {
                        clearView.IsVisible = false;
                    }

                    var clearSeparatorView = this.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "ClearSeparator")?.View;

                    if (clearSeparatorView != null)
                    {
                        clearSeparatorView.IsVisible = false;
                    }

                    var previousView = this.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "PreviousSearch")?.View;

                    if (previousView != null)
                    {
                        previousView.IsVisible = false;
                    }

                    var nextView = this.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "NextSearch")?.View;

                    if (nextView != null)
                    {
                        nextView.IsVisible = false;
                    }
                }
            }
        }

        internal void FocusEntry()
        {
            searchEntry?.Focus();
        }

        internal void UnfocusEntry()
        {
            searchEntry?.Unfocus();
        }

        /// <summary>
        /// Handle the long press action performed on the Toolbar item.
        /// </summary>
        /// <param name="sender">Sender contains the Toolbar item event.</param>
        /// <param name="e">Arguments content the long pressed toolbar item event.</param>
        private void Toolbar_LongPressed(object? sender, ToolbarItemLongPressedEventArgs e)
        {
        }

        private void Toolbar_Touch(object? sender, ToolbarItemTouchInteractionEventArgs e)
        {
            if (iconView is not null)
            {
                iconView.BackgroundColor = Colors.Transparent;
            }

            this.iconView = (e != null && e.ToolbarItem?.View != null) ? e.ToolbarItem?.View : null;

            if (iconView is not null && e != null && e.PointerActions == ToolbarItemPointerActions.Pressed)
            {
                iconView.BackgroundColor = pdfViewer.MobileToolbarIconIsPressedColor;
            }
            else if (iconView is not null)
            {
                this.iconView.BackgroundColor = Colors.Transparent;
            }
        }

        internal void HideSearchToolbar()
        {
            SearchResult?.Clear();

            if (this.searchEntry != null)
            {
                this.searchEntry.Text = string.Empty;
                this.currentSearchText = "";
                this.searchEntry.HideKeyboard();
            }

            if (this.pdfViewer.MoreOptionToolbarLayoutViewMobile != null)
                this.pdfViewer.MoreOptionToolbarLayoutViewMobile.IsVisible = false;

            if (this.pdfViewer.MatchCaseToolbarLayoutMobile != null)
                this.pdfViewer.MatchCaseToolbarLayoutMobile.IsVisible = false;

            if (this.pdfViewer.SliderToolbarViewMobile?.FixedToolbarView != null)
            {
                this.pdfViewer.SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
            }

            if (this.ScrollableToolbar != null && this.ScrollableToolbar.IsVisible)
            {
                this.ScrollableToolbar.IsVisible = false;
            }
        }

        private void Toolbar_Tapped(object? sender, ToolbarTappedEventArgs e)
        {
            string? toolbarName = e.NewToolbarItem?.Name;
            if (!(toolbarName != null && this.pdfViewer != null) || e.NewToolbarItem == null)
                return;

            if (e.NewToolbarItem.View != null)
            {
                e.NewToolbarItem.View.SetAccessibility(toolbarName, "");
            }

            if (toolbarName.Equals("SearchBackIcon") && this.searchEntry != null)
            {
                this.pdfViewer.DeselectAnnotation(this.pdfViewer.SelectedAnnotation);
                this.pdfViewer.AnnotationMode = AnnotationMode.None;
                this.HideSearchToolbar();
            }

            if (toolbarName.Equals("ClearSearch") && this.searchEntry?.Text != null)
            {
                this.currentSearchText = string.Empty;
                this.searchEntry.Text = string.Empty;
                IsTextEntered = false;
                this.searchEntry.Focus();
            }

            if (toolbarName.Equals("PreviousSearch"))
            {
                this.GoToPreviousMatch();
            }

            if (toolbarName.Equals("NextSearch"))
            {
                this.GoToNextMatch();
            }

            if (toolbarName.Equals("MoreOption"))
            {
                if (this.pdfViewer.MatchCaseToolbarLayoutMobile == null)
                {
                    this.pdfViewer.MatchCaseToolbarLayoutMobile = new MoreOptionToolbarLayout();
                    this.pdfViewer.MatchCaseToolbarLayoutMobile.Content = new MatchCaseToolbar(this.pdfViewer);
                    this.pdfViewer.MatchCaseToolbarLayoutMobile.HeightRequest = ToolbarConstants.MatchCaseMenuHeight;
                    this.pdfViewer.MatchCaseToolbarLayoutMobile.VerticalOptions = LayoutOptions.Start;
                    this.pdfViewer.MatchCaseToolbarLayoutMobile.HorizontalOptions = LayoutOptions.Center;

                    if (e != null && e.NewToolbarItem != null && e.NewToolbarItem.View != null)
                        this.pdfViewer.MatchCaseToolbarLayoutMobile.Margin = new Microsoft.Maui.Thickness(e.NewToolbarItem.View.X + e.NewToolbarItem.View.Width / 2, ToolbarConstants.MoreOptionToolbarTopMargin, 0, 0);

                    this.pdfViewer.ToolbarGridView?.Children.Add(this.pdfViewer.MatchCaseToolbarLayoutMobile);
                }
                else
                {
                    this.pdfViewer.MatchCaseToolbarLayoutMobile.IsVisible = !this.pdfViewer.MatchCaseToolbarLayoutMobile.IsVisible;
                }
            }
        }

        internal void AddItems(Dictionary<string, (string, Color?)> items, bool isPrimary)
        {

            foreach (KeyValuePair<string, (string, Color?)> item in items)
            {
                Microsoft.Maui.Controls.View view;

                if (item.Value.Item1.Equals("Separator"))
                {
                    view = new SeparatorView(true);
                    view.Background = this.pdfViewer.MobileSeparatorColor;
                    view.Margin = new Microsoft.Maui.Thickness(0, 20.5, 0, 20.5);
                }
                else if (item.Value.Item1.Equals("SearchEntry"))
                {
                    searchEntry = new CustomizedEntry();
                    searchEntry.HandlerChanged += SearchEntry_HandlerChanged;

                    searchEntry.Margin = new Microsoft.Maui.Thickness(0, 13, 8, 12);
                    searchEntry.TextColor = this.pdfViewer.MobileToolbarTextColor;
                    searchEntry.IsTextPredictionEnabled = false;
                    searchEntry.FontSize = 16;
                    searchEntry.BackgroundColor = Colors.Transparent;
                    searchEntry.TextChanged += SearchEntry_TextChanged;
                    searchEntry.Completed += SearchEntry_Completed;
                    searchEntry.Placeholder = SfPdfViewerResources.GetLocalizedString("SearchPlaceholder");
                    searchEntry.FontAutoScalingEnabled = false;
                    searchEntry.PlaceholderColor = this.pdfViewer.MobileToolbarTextColor;
                    searchEntry.SetAccessibility(string.Empty, "Enter search text here");
                    view = searchEntry;
                }
                else if (item.Value.Item1.Equals("SearchBusyIndicator"))
                {
                    this.SearchBusyIndicator = new Microsoft.Maui.Controls.ActivityIndicator() { IsRunning = true, Color = this.pdfViewer.MobileSearchBusyIndicatorColor, WidthRequest = 20, HeightRequest = 20 };
                    view = this.SearchBusyIndicator;
                }
                else
                {
                    view = new ToolbarButtonIcon(item.Value.Item1, item.Value.Item2);
                    view.Margin = new Microsoft.Maui.Thickness(4, 12, 4, 12);
                }

                if (isPrimary)
                {
                    if (this.ScrollableToolbar is not null && this.ScrollableToolbar.Items is not null)
                    {
                        var toolbarItem = new SfToolbarItem { View = view };
                        toolbarItem.Alignment = ToolbarItemAlignment.Start;
                        toolbarItem.Name = item.Key;
                        this.ScrollableToolbar.Items.Add(toolbarItem);
                    }

                    if (item.Key.Equals("SearchBackIcon"))
                    {
                        if (this.pdfViewer.FlowDirection == Microsoft.Maui.FlowDirection.RightToLeft)
                        {
                            view.Rotation = 180;
                        }
                    }
                }
                else
                {
                    if (this.ScrollableToolbar is not null && this.ScrollableToolbar.Items is not null)
                    {
                        var toolbarItem = new SfToolbarItem { View = view };
                        toolbarItem.Alignment = ToolbarItemAlignment.End;
                        toolbarItem.Name = item.Key;

                        
                        this.ScrollableToolbar.Items.Add(toolbarItem);
                    }

                    if (item.Key.Equals("SearchBusyIndicator") || item.Key.Equals("ClearSearch") || item.Key.Equals("ClearSeparator") || item.Key.Equals("PreviousSearch") || item.Key.Equals("NextSearch"))
                    {
                        view.IsVisible = false;
                    }
                }

                ToolbarItem toolbarItemInstance = new(view, item.Key);
                Items?.AddExistingItem(toolbarItemInstance);
            }
        }

        private void SearchEntry_HandlerChanged(object? sender, EventArgs e)
        {
            
        }

        private void SearchEntry_Completed(object? sender, EventArgs e)
        {
            CustomizedEntry? entry = sender as CustomizedEntry;

            if (entry != null)
                this.SearchText(entry.Text);
        }

        private void SearchEntry_TextChanged(object? sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.OldTextValue) && string.IsNullOrEmpty(e.NewTextValue))
            {
                IsTextEntered = false;
            }
            else IsTextEntered = true;
        }

        private void SearchText(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                if (this.currentSearchText != text)
                {
                    this.Search(text);
                    this.currentSearchText = text;
                }
                else
                {
                    var previousView = this.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "PreviousSearch")?.View;

                    if (previousView != null)
                    {
                        previousView.IsVisible = true;
                    }

                    var nextView = this.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "NextSearch")?.View;

                    if (nextView != null)
                    {
                        nextView.IsVisible = true;
                    }

                    if (previousView != null && nextView != null && previousView.IsVisible && nextView.IsVisible && this.SearchResult?.TotalMatchesCount == 0)
                    {
                        this.pdfViewer.ShowToast(SfPdfViewerResources.GetLocalizedString("NoMatchesWereFoundToastMessage"), LayoutOptions.End);
                        previousView.IsVisible = false;
                        nextView.IsVisible = false;
                    }

                    this.GoToNextMatch();
                }
            }
        }

        private void GoToNextMatch()
        {
            this.SearchResult?.GoToNextMatch();

            DispatcherUtils.Dispatch(pdfViewer, () =>
            {
                ToastMessage();

                if (SearchResult != null && SearchResult.CurrentMatchIndex + 1 == SearchResult.TotalMatchesCount)
                {
                    this.pdfViewer.ShowToast(SfPdfViewerResources.GetLocalizedString("NoMoreMatchesWereFoundToastMessage"), LayoutOptions.End);
                }
            });
        }

        private void GoToPreviousMatch()
        {
            this.SearchResult?.GoToPreviousMatch();

            DispatcherUtils.Dispatch(pdfViewer, () =>
            {
                ToastMessage();

                if (SearchResult != null && SearchResult.CurrentMatchIndex == 0)
                {
                    this.pdfViewer.ShowToast(SfPdfViewerResources.GetLocalizedString("NoMoreMatchesWereFoundToastMessage"), LayoutOptions.End);
                }
            });
        }

        private async void Search(string text)
        {
            DispatcherUtils.Dispatch(this.pdfViewer, () =>
            {
                this.searchEntry?.HideKeyboard();
                this.searchEntry?.Unfocus();
                this.ShowBusyIndicator();
            });

            TextSearchOptions textSearchOptions = TextSearchOptions.None;

            if (this.IsMatchCase)
                textSearchOptions = TextSearchOptions.IsMatchCase;

            if (this.pdfViewer != null)
            {
                this.previousTotalPages = -1;
                this.pdfViewer.TextSearchProgress += SearchHelperTextSearchProgress;
                await this.pdfViewer.SearchTextAsync(text, textSearchOptions);
            }
        }

        private void SearchHelperTextSearchProgress(object? sender, TextSearchProgressEventArgs e)
        {
            if (e == null)
                return;

            int totalMatches = e.SearchResult.TotalMatchesCount;

            if (e.TotalPagesSearched == 1)
            {
                this.SearchResult = e.SearchResult;
            }

            if (this.SearchResult?.TotalMatchesCount >= 1)
            {
                DispatcherUtils.Dispatch(this.pdfViewer, () =>
                {
                    this.HideBusyIndicator();
                });
            }

            if (this.pdfViewer != null && e.TotalPagesSearched == pdfViewer.PageCount)
            {
                this.previousTotalPages = -1;
                this.pdfViewer.TextSearchProgress -= SearchHelperTextSearchProgress;
                if(totalMatches == 0)
                {
                    DispatcherUtils.Dispatch(this.pdfViewer, () =>
                    {
                        this.HideBusyIndicator();
                        this.pdfViewer.ShowToast(SfPdfViewerResources.GetLocalizedString("NoMatchesWereFoundToastMessage"), LayoutOptions.End);
                    });
                }
            }

            if (totalMatches > 1 && this.pdfViewer != null)
            {
                DispatcherUtils.Dispatch(this.pdfViewer, () =>
                {
                    if (this.previousSearch == null)
                        this.previousSearch = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "PreviousSearch")?.View;

                    if (this.previousSearch != null)
                    {
                        this.previousSearch.IsVisible = true;
                    }

                    if (this.nextSearch == null)
                        this.nextSearch = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "NextSearch")?.View;

                    if (this.nextSearch != null)
                    {
                        this.nextSearch.IsVisible = true;
                    }

                    if (this.previousTotalPages != totalMatches)
                        this.ToastMessage();
                    this.previousTotalPages = e.SearchResult.TotalMatchesCount;
                });
            }
        }

        private void ToastMessage()
        {
            if (this.SearchResult?.TotalMatchesCount > 0)
                this.pdfViewer.ShowToast(this.SearchResult!.CurrentMatchIndex + 1 + " / " + SearchResult.TotalMatchesCount, LayoutOptions.End);
        }

        private void ShowBusyIndicator()
        {
            if (this.SearchBusyIndicator != null)
            {
                if (!this.SearchBusyIndicator.IsVisible)
                    this.SearchBusyIndicator.IsVisible = true;

                if (!this.SearchBusyIndicator.IsRunning)
                    this.SearchBusyIndicator.IsRunning = true;
            }
        }

        private void HideBusyIndicator()
        {
            if (this.SearchBusyIndicator != null)
            {
                if (this.SearchBusyIndicator.IsRunning)
                    this.SearchBusyIndicator.IsRunning = false;

                if (this.SearchBusyIndicator.IsVisible)
                    this.SearchBusyIndicator.IsVisible = false;
            }


        }

        internal override void ChangeVisibility(bool value)
        {
            if(ScrollableToolbar != null)
                ScrollableToolbar.IsVisible = value;

            if (this.pdfViewer?.ToolbarGridView != null)
            {
                if (!value)
                {
                    this.pdfViewer.ToolbarGridView.Children.Remove(this.ScrollableToolbar);
                }
            }
        }
        #endregion
    }
}
