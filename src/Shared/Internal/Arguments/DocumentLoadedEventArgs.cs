namespace Syncfusion.Maui.PdfViewer.Internal;

/// <summary>
/// Provides information on the status of the Load operation.
/// </summary> 
/// <remarks>
/// DocumentLoadedEventArgs class provides data for the DocumentLoaded event.
/// </remarks>
internal class DocumentLoadedEventArgs : EventArgs
{
    /// <summary>
    /// Gets the current page height after load.
    /// </summary>
    internal double DocumentHeight { get; private set; }

    /// <summary>
    /// Gets the current page width after load.
    /// </summary>
    internal double DocumentWidth { get; private set; }

    /// <summary>
    /// Gets the current total page count.
    /// </summary>
    internal int TotalPagesParsed { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentLoadedEventArgs"/> class.
    /// </summary>
    /// <param name="width">The width of the document page.</param>
    /// <param name="height">The height of the document page.</param>
    /// <param name="totalPagesParsed">The total number of pages count.</param>
    internal DocumentLoadedEventArgs(double width, double height, int totalPagesParsed)
    {
        // The constructor and SetData share one path, so an instance refilled through SetData
        // holds exactly what a new one would.
        this.SetData(width, height, totalPagesParsed);
    }

    /// <summary>
    /// Overwrites all three values together, so a reused instance never mixes sizes from one load
    /// with the page count of another.
    /// </summary>
    internal void SetData(double width, double height, int totalPagesParsed)
    {
        this.DocumentWidth = width;
        this.DocumentHeight = height;
        this.TotalPagesParsed = totalPagesParsed;
    }
}
