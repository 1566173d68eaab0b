using Microsoft.Maui.Graphics;
using Syncfusion.Pdf.Parsing;
using System.Collections.Generic;
using System.Threading;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using System.Threading.Tasks;
using System;

namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Represents the TextSearchManager.
/// </summary>
internal class TextSearchManager
{
/// <summary>
/// Gets the page index of the current match.
/// </summary>
internal int CurrentInstancePageIndex { get; private set; } = -1;
/// <summary>
/// Gets the index of the current match within its page.
/// </summary>
internal int CurrentInstanceItemIndex { get; private set; } = -1;
/// <summary>
/// Gets the index of the previous match within its page.
/// </summary>
internal int PreviousInstanceItemIndex { get; private set; } = -1;
/// <summary>
/// Gets the page index of the previous match.
/// </summary>
internal int PreviousInstancePageIndex { get; private set; } = -1;
/// <summary>
/// Specifies the match bounds of each page.
/// </summary>
private Dictionary<int, List<Rect>> matchCollection  = new Dictionary<int, List<Rect>>();
/// <summary>
/// Specifies the cancellation token source of the running search.
/// </summary>
private CancellationTokenSource? m_cancellationTokenSource;
/// <summary>
/// Specifies whether a search is in progress.
/// </summary>
internal bool IsSearchProgressing = false;
/// <summary>
/// Gets or sets the page index from which the search starts.
/// </summary>
internal int StartingPageIndex { get; set; } = 0;

/// <summary>
/// Gets the match bounds of each page.
/// </summary>
internal Dictionary<int, List<Rect>> MatchCollection => matchCollection;

/// <summary>
/// Gets the search results.
/// </summary>
internal TextSearchResult? SearchResults { get; private set; }

/// <summary>
/// Gets or sets the text search settings.
/// </summary>
internal TextSearchSettings? Settings { get; set; }

/// <summary>
/// Occurs when the first match is found.
/// </summary>
internal event EventHandler<EventArgs>? SearchStarted;

/// <summary>
/// Occurs when the current match changes.
/// </summary>
internal event EventHandler<EventArgs>? CurrentMatchChanged;

/// <summary>
/// Occurs when a page has been searched.
/// </summary>
internal event EventHandler<TextSearchProgressEventArgs>? SearchProgress;

/// <summary>
/// Occurs when the search is cleared.
/// </summary>
internal event EventHandler<EventArgs>? SearchEnded;

/// <summary>
/// Specifies the document manager.
/// </summary>
private PdfDocumentManager? m_documentManager;

/// <summary>
/// Specifies the search progress event arguments.
/// </summary>
private TextSearchProgressEventArgs? m_searchProgressEventArgs;

/// <summary>
/// Moves to the next match.
/// </summary>
internal void GoToNextMatch()
{
// Navigation needs more than one match. With a single match the current position stays as it is
// and CurrentMatchChanged is not raised.
if (SearchResults is not null && SearchResults.TotalMatchesCount > 1)
{
// The old position is saved before any index changes, so CurrentMatchChanged handlers can read
// both the old and the new match.
UpdatePreviousData();
var collection = MatchCollection[CurrentInstancePageIndex];
if (collection != null)
{
// After the last match of a page, move on to the next page, wrapping from the last page back to
// page 0.
if (CurrentInstanceItemIndex == collection.Count - 1)
{
// Without a document manager, the number of searched pages stands in for the page count.
int lastPageIndex = m_documentManager != null ? m_documentManager.PageCount - 1 : MatchCollection.Count - 1;
CurrentInstancePageIndex = CurrentInstancePageIndex < lastPageIndex ? CurrentInstancePageIndex + 1 : 0;
// Pages without matches hold a null list, because GetMatchBounds returns null for them, so they
// are skipped. The loop ends because a total above 1 means some page holds matches.
while (!MatchCollection.ContainsKey(CurrentInstancePageIndex) || MatchCollection[CurrentInstancePageIndex] == null)
{
if (CurrentInstancePageIndex == lastPageIndex)
CurrentInstancePageIndex = 0;
else
CurrentInstancePageIndex++;
}
// Set to -1 so that the increment below lands on 0, the first match of the new page.
CurrentInstanceItemIndex = -1;
}
}
CurrentInstanceItemIndex++;
CurrentMatchChanged?.Invoke(this, EventArgs.Empty);
}
}

/// <summary>
/// Moves to the previous match.
/// </summary>
internal void GoToPreviousMatch()
{
if (SearchResults is not null && SearchResults.TotalMatchesCount > 1)
{
UpdatePreviousData();
// At the first match of a page, move back to the previous page with matches, wrapping from page 0
// to the last page.
if (CurrentInstanceItemIndex == 0)
{
int lastPageIndex = m_documentManager != null ? m_documentManager.PageCount - 1 : MatchCollection.Count - 1;
CurrentInstancePageIndex = CurrentInstancePageIndex > 0 ? CurrentInstancePageIndex - 1 : lastPageIndex;
while (!MatchCollection.ContainsKey(CurrentInstancePageIndex) || MatchCollection[CurrentInstancePageIndex] == null)
{
if (CurrentInstancePageIndex == 0)
CurrentInstancePageIndex = lastPageIndex;
else
CurrentInstancePageIndex--;
}
// Setting the index to Count makes the decrement below land on the last match; a page with 3
// matches gives index 2.
var collection = MatchCollection[CurrentInstancePageIndex];
if (collection != null)
CurrentInstanceItemIndex = collection.Count;
}
CurrentInstanceItemIndex--;
CurrentMatchChanged?.Invoke(this, EventArgs.Empty);
}
}

/// <summary>
/// Assigns the document manager.
/// </summary>
internal void AssignDocumentManager(PdfDocumentManager documentManager)
{
m_documentManager = documentManager;
}

/// <summary>
/// Searches the document for the given text.
/// </summary>
internal void SearchText(string searchKey, CancellationTokenSource cancellationTokenSource, TextSearchOptions textSearchOptions = TextSearchOptions.None)
{
// A running search is cancelled, and the caller's thread polls every 10 ms until it stops. Two
// searches never fill MatchCollection at the same time.
m_cancellationTokenSource?.Cancel();
while (Volatile.Read(ref IsSearchProgressing))
{
Thread.Sleep(10);
}

// Old results are cleared before the key is checked, so an empty key only clears the results.
SearchResults?.Clear();
if (m_documentManager == null || string.IsNullOrEmpty(searchKey)) return;
var loadedDocument = m_documentManager.LoadedDocument;
if (loadedDocument is not null)
{
m_cancellationTokenSource = cancellationTokenSource;
IsSearchProgressing = true;
// Pages from StartingPageIndex to the end are searched first, then the pages before it. For 10
// pages starting at 4, the order is 4–9, then 0–3, so the first match found is at or after the
// starting page.
UpdateSearchInfo(searchKey, textSearchOptions, loadedDocument, StartingPageIndex, loadedDocument.PageCount - 1);
if (StartingPageIndex != 0 && !m_cancellationTokenSource.IsCancellationRequested)
UpdateSearchInfo(searchKey, textSearchOptions, loadedDocument, 0, StartingPageIndex - 1);
// The token is dropped once the search has finished, so a later SearchText or Clear cannot cancel
// a search that is already complete.
m_cancellationTokenSource = null;
IsSearchProgressing = false;
}
}

/// <summary>
/// Cancels and clears the search.
/// </summary>
internal void Clear()
{
m_cancellationTokenSource?.Cancel();
Reset();
SearchEnded?.Invoke(this, EventArgs.Empty);
}

/// <summary>
/// Stores the current match as the previous match.
/// </summary>
private void UpdatePreviousData()
{
PreviousInstanceItemIndex = CurrentInstanceItemIndex;
PreviousInstancePageIndex = CurrentInstancePageIndex;
}

/// <summary>
/// Searches the given range of pages and collects the matches.
/// </summary>
private void UpdateSearchInfo(string searchKey, TextSearchOptions textSearchOptions, PdfLoadedDocument loadedDocument, int fromPageIndex, int toPageIndex)
{
List<RectangleF>? bounds;
List<Rect>? matchbounds;
for (int pageIndex = fromPageIndex; pageIndex <= toPageIndex; pageIndex++)
{
// Cancellation is checked both before and after FindText. On cancel, every page collected so far
// is discarded, not just the current page.
if (m_cancellationTokenSource is not null && m_cancellationTokenSource.IsCancellationRequested)
{
ClearMatchCollection();
return;
}

loadedDocument.FindText(searchKey, pageIndex, textSearchOptions, out bounds);
// Dictionary.Add throws on a page key that is already present, so each page may be added only once
// per search. Pages with no matches are stored as null.
MatchCollection.Add(pageIndex, GetMatchBounds(bounds, pageIndex));
bounds?.Clear();

if (m_cancellationTokenSource is not null && m_cancellationTokenSource.IsCancellationRequested)
{
ClearMatchCollection();
return;
}

if (SearchResults is null)
{
SearchResults = new TextSearchResult(this);
m_searchProgressEventArgs = new TextSearchProgressEventArgs(SearchResults);
}
// The progress arguments wrap the same SearchResults instance, and one instance is reused for
// every page.
if (m_searchProgressEventArgs is not null) m_searchProgressEventArgs.TotalPagesSearched++;
SearchResults.CurrentParsedPageIndex = pageIndex;
if (MatchCollection[pageIndex] is not null && (matchbounds = MatchCollection[pageIndex]) is not null && matchbounds.Count > 0)
{
SearchResults.TotalMatchesCount += matchbounds.Count;
// Only the first page that has matches sets the current match and raises SearchStarted. Later
// pages only add to the total.
if (CurrentInstanceItemIndex == -1)
{
SearchResults.CurrentMatchIndex = 0;
CurrentInstanceItemIndex = 0;
CurrentInstancePageIndex = pageIndex;
SearchStarted?.Invoke(this, EventArgs.Empty);
}
}
// The flag drops once every page has an entry, before the final SearchProgress, so that event
// already sees the search as finished.
if (m_documentManager != null && MatchCollection.Count == m_documentManager.PageCount)
IsSearchProgressing = false;

// Raised for every searched page, including pages without matches.
SearchProgress?.Invoke(this, m_searchProgressEventArgs);
}
}

/// <summary>
/// Converts the match bounds of a page to client page bounds.
/// </summary>
private List<Rect>? GetMatchBounds(List<RectangleF>? bounds, int pageIndex)
{
// Returning null instead of an empty list marks the page as having no matches for the navigation
// loops.
if (bounds == null || bounds.Count == 0)
return null;
var matchbounds = new List<Rect>();
for (int index = 0; index < bounds.Count; index++)
{
RectangleF bound = bounds[index];

// Without a document manager, no bounds are converted, and an empty non-null list is returned.
if (m_documentManager is not null)
{
Rect rect = m_documentManager.ConvertPdfPageRectToClientPageRect(bound, pageIndex);
matchbounds.Add(rect);
}
}
return matchbounds;
}

/// <summary>
/// Clear the match bounds for a pdf page.
/// </summary>
private void ClearMatchCollection()
{
// Each page list is emptied before the dictionary is cleared, so code still holding a list sees it
// empty.
foreach (var matchCollection in MatchCollection)
{
matchCollection.Value?.Clear();
}
MatchCollection?.Clear();
// Clearing also ends the progress flag, which releases a SearchText waiting in its polling loop.
IsSearchProgressing = false;
}
/// <summary>
/// Resets the search manager.
/// </summary>
private void Reset()
{
// Match lists are cleared before the indices are reset to -1. In the -1 state, the next page with
// matches becomes the current match.
ClearMatchCollection();
CurrentInstanceItemIndex = -1;
CurrentInstancePageIndex = -1;
CurrentInstanceItemIndex = -1;
PreviousInstanceItemIndex = -1;
PreviousInstancePageIndex = -1;
SearchResults = null;
m_searchProgressEventArgs = null;
}
}
