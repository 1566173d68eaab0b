namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the loading indicator shown while a document loads or a page renders.
    /// </summary>
    internal class BusyIndicator : ActivityIndicator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BusyIndicator"/> class.
        /// </summary>
        internal BusyIndicator()
        {
            this.Color = Color.FromArgb("#6750A4");
            this.WidthRequest = 48;
            this.HeightRequest = 48;
            this.HorizontalOptions = LayoutOptions.Center;
            this.VerticalOptions = LayoutOptions.Center;
            this.InputTransparent = true;
            this.IsRunning = false;
            this.IsVisible = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the indicator is shown and running.
        /// </summary>
        internal bool IsBusy
        {
            get => this.IsRunning;
            set
            {
                if (this.IsRunning != value)
                    this.IsRunning = value;
                if (this.IsVisible != value)
                    this.IsVisible = value;
            }
        }

        /// <summary>
        /// Shows or hides the indicator, on the UI thread.
        /// </summary>
        /// <param name="canShow">Whether the indicator is to be shown.</param>
        internal void CanShowBusy(bool canShow)
        {
            if (this.Dispatcher != null && this.Dispatcher.IsDispatchRequired)
                this.Dispatcher.Dispatch(() => this.IsBusy = canShow);
            else
                this.IsBusy = canShow;
        }
    }
}
