/*
 * Pans and pinch-zooms a scaled content view on Android, keeps the content placed under the pinch
 * point, and reports scroll and zoom state to a ViewportManager. While a zoom is in progress, the
 * handlers set Content's anchor, translation and scale. When the zoom ends, the extent is rebuilt
 * from the unscaled content size and the scroll offset is shifted by the relative zoom change.
 * Both scrolling and a zoom end start a 100 ms timer that polls the offsets until two reads agree.
 * The timer then raises ZoomChangingCompleted if a zoom is pending and sends a settled update to
 * the manager. Offsets pushed by the manager are applied with the scroll handler detached, so they
 * are not reported back.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using ACore = AndroidX.Core.View;
using AndroidX.AppCompat.App;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.LifecycleEvents;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.Core.Internals;
using System;
using System.Timers;
using Microsoft.Maui.Devices;
using Android.Graphics;
using Microsoft.Maui.Graphics.Platform;
using AndroidX.AppCompat.Content.Res;
using Android.Util;
using Microsoft.Maui.Layouts;
using Application = Android.App.Application;
using Color = Microsoft.Maui.Graphics.Color;
using Size = Microsoft.Maui.Graphics.Size;
using Point = Microsoft.Maui.Graphics.Point;
using Rect = Microsoft.Maui.Graphics.Rect;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class SfInteractiveScrollViewExt : SfInteractiveScrollView
    {
        #region Events

        /// <summary>
        /// Raised from the timer's Elapsed callback. A System.Timers.Timer with no synchronizing
        /// object fires on a thread-pool thread, so subscribers run off the UI thread.
        /// </summary>
        internal event EventHandler<EventArgs> ZoomChangingCompleted;

        #endregion

        #region Variable
        #region Private

        /// <summary>
        /// The centered anchor value. It is the fallback anchor when content fits the viewport, and
        /// it is the zero point of the translation formulas, so a centered anchor never adds any
        /// translation.
        /// </summary>
        private double m_contentHorizontalAlignmentProportion = 0.5;
        private double m_contentVerticalAlignmentProportion = 0.5;
        /// <summary>
        /// The unscaled content size set by UpdateContentSize. All zoom math multiplies it by a
        /// zoom factor, and a zero width or height turns off origin-based anchoring on that axis.
        /// </summary>
        private Size m_originalContentSize = Size.Zero;
        /// <summary>
        /// Polls the scroll offsets every 100 ms to detect when scrolling has settled.
        /// </summary>
        private Timer m_dataRequestTimer;
        /// <summary>
        /// The Content.Scale recorded the last time an anchor was computed. OnZoomEnded divides the
        /// final zoom by it to get the relative change.
        /// </summary>
        private double m_startZoomFactorX = 1;
        private double m_startZoomFactorY = 1;
        /// <summary>
        /// The absolute zoom origin recorded along with the start scale. OnZoomEnded uses it to
        /// shift the scroll offset.
        /// </summary>
        private Point m_startZoomOrigin = Point.Zero;
        /// <summary>
        /// Marks that a zoom has ended, so the next settled timer tick raises ZoomChangingCompleted
        /// once and then clears this flag.
        /// </summary>
        private bool m_isZoomChangeRequested = false;
        /// <summary>
        /// The offsets from the previous timer tick. They start at -1. When OnZoomEnded starts the
        /// timer without seeding them, they hold whatever the last tick stored.
        /// </summary>
        private double m_previousScrollX = -1;
        private double m_previousScrollY = -1;
        private ViewportManager? m_viewportManager;
        /// <summary>
        /// A single EventArgs instance, created lazily and reused for every ZoomChangingCompleted
        /// raise. Unload clears it.
        /// </summary>
        private EventArgs? m_zoomChangingCompletedEventArgs;

        #endregion 
        #endregion

        #region Constructor

        internal SfInteractiveScrollViewExt()
        {
            // Initialize Component
            InitializeComponent();
        }

        #endregion

        #region Methods

        #region Private
        /// <summary>
        /// Enables zoom and scrolling on both axes, but the zoom handlers are not attached until
        /// Activate. ScrollChanged stays wired for the object's lifetime and is detached only
        /// briefly in ScrollToWithoutEvent and Unload.
        /// </summary>
        private void InitializeComponent()
        {
            // Initialize SfScrollView.
            this.AllowZoom = true;
            this.Orientation = Microsoft.Maui.ScrollOrientation.Both;

            m_dataRequestTimer = new System.Timers.Timer();
            m_dataRequestTimer.Interval = 100;
            m_dataRequestTimer.Elapsed += OnDataRequestTimerElapsed;
            this.ScrollChanged += this.OnScrollChanged;
        }

        /// <summary>
        /// Updates the <see cref="ViewportManager.IsScrollEnd"/> and <see cref="ViewportManager.IsFirst"/> properties of <see cref="ViewportManager"/> for performing the prefetch operation.
        /// </summary>
        private void UpdateViewportManagerData(bool e, bool i = false)
        {
            // Sends the current offsets and viewport size with both flags. Callers pass true for e
            // on each change (OnScrollChanged, OnZoomEnded) and false from the settled timer tick.
            // i is true only when OnScrollChanged sees a positive vertical change.
            m_viewportManager?.UpdateScrollData(ScrollX, ScrollY, ViewportWidth, ViewportHeight, e, i);
        }

        /// <summary>
        /// Aligns Contents in accordance to the Zoom origin
        /// </summary>
        private void OnZoomStarted(object? sender, ZoomEventArgs e)
        {
            // With no content there is nothing to position, and the manager is not notified.
            if (Content is null) return;
            // The anchor is set before the translation because the translation is computed from
            // the new anchor. Example: width 600, scale 1, pinch at x 300, zoom 2, viewport 400.
            // Since 1200 > 400, the anchor is 300/600 = 0.5 and the translation is 0.
            Content.AnchorX = GetDesiredAnchorX(e.ZoomFactor, e.ZoomOrigin.X);
            Content.TranslationX = GetDesiredTranslationX(Content.AnchorX, Content.Scale);
            Content.AnchorY = GetDesiredAnchorY(e.ZoomFactor, e.ZoomOrigin.Y);
            Content.TranslationY = GetDesiredTranslationY(Content.AnchorY, Content.Scale);
            m_viewportManager?.InvokeZoomStarted();
        }

        /// <summary>
        /// Aligns Contents in accordance to the moving Zoom origin
        /// </summary>
        private void OnZoomChanged(object? sender, ZoomEventArgs e)
        {
            if (Content is null) return;

            // Re-anchors an axis only while its anchor is still the centered value and the content
            // has now grown past the view. Example: width 300, scale 1.2, view width 400, zoom
            // 1.5. Since 450 > 400, the origin becomes origin + (360 − 400), which is origin − 40.
            if (Content.AnchorX == m_contentHorizontalAlignmentProportion &&
                m_originalContentSize.Width > 0 && m_originalContentSize.Width * e.ZoomFactor > Width)
            {
                Content.AnchorX = GetDesiredAnchorX(e.ZoomFactor,
                    e.ZoomOrigin.X + (m_originalContentSize.Width * Content.Scale - Width) * m_contentHorizontalAlignmentProportion * 2);
                Content.TranslationX = GetDesiredTranslationX(Content.AnchorX, Content.Scale);
            }

            if (Content.AnchorY == m_contentVerticalAlignmentProportion && m_originalContentSize.Height > 0 &&
                m_originalContentSize.Height * e.ZoomFactor > Height)
            {
                Content.AnchorY = GetDesiredAnchorY(e.ZoomFactor,
                    e.ZoomOrigin.Y + (m_originalContentSize.Height * Content.Scale - Height) * m_contentVerticalAlignmentProportion * 2);
                Content.TranslationY = GetDesiredTranslationY(Content.AnchorY, Content.Scale);
            }

            // The scale is applied last, so the anchor recalculation above still sees the previous
            // scale.
            Content.Scale = e.ZoomFactor;
            m_viewportManager?.InvokeZoomChanged();
        }

        /// <summary>
        /// Updates the content size of the pdf document after zoom ends
        /// </summary>
        private async void OnZoomEnded(object? sender, ZoomEventArgs e)
        {
            // The manager receives the final zoom even when there is no content.
            m_viewportManager?.UpdateZoomData(e.ZoomFactor);
            if (Content is null) return;

            // The relative zoom since the anchor was computed. Example: start scale 1, end zoom 2,
            // origin y 200, ScrollY 100. The change is 2, so yOffset = 200·1 + 100 = 300. Zooming
            // out is clamped at 0 so the offset never goes negative.
            double xZoomChange = e.ZoomFactor / m_startZoomFactorX;
            double yZoomChange = e.ZoomFactor / m_startZoomFactorY;

            double xOffset = Math.Max(0, m_startZoomOrigin.X * (xZoomChange - 1) + ScrollX);
            double yOffset = Math.Max(0, m_startZoomOrigin.Y * (yZoomChange - 1) + ScrollY);

            // The scrollable extent is the unscaled size times the final zoom, so it matches the
            // scaled content.
            ExtentSize = new Size(m_originalContentSize.Width * e.ZoomFactor, m_originalContentSize.Height * e.ZoomFactor);

            // Translation is recomputed for the current scale with the anchors kept from the
            // gesture.
            Content.TranslationX = GetDesiredTranslationX(Content.AnchorX, Content.Scale);
            Content.TranslationY = GetDesiredTranslationY(Content.AnchorY, Content.Scale);

            // If the offset must move, the scroll itself raises ScrollChanged and so starts the
            // timer. Otherwise nothing scrolls, so the else branch below starts the timer
            // directly.
            if (xOffset != ScrollX || yOffset != ScrollY)
            {
                // Scrolls only when a height is known, and pulls the view up so its bottom stays
                // inside the content. Example: height 1000, zoom 2, giving an end of 2000. With
                // yOffset 1900 and viewport 300 the view ends at 2200, overflows by 200, and
                // scrolls to 1700.
                if (m_originalContentSize.Height > 0)
                {
                    double maxContentEnd = m_originalContentSize.Height * ZoomFactor;
                    double currentViewEnd = yOffset + ViewportHeight;

                    // Ensure that if the viewport height does not exceed the total content height, we restrict scrolling to the maximum content height.
                    if (currentViewEnd > maxContentEnd)
                    {
                        // Calculate how much the viewport overflows beyond the max content height
                        double viewportOverflow = currentViewEnd - maxContentEnd;

                        // Adjust the scroll position by moving the viewport up by the overflow amount
                        double newScrollY = yOffset - viewportOverflow;

                        // Apply the adjusted scroll position to prevent overflow
                        await ScrollToAsync(xOffset, newScrollY, false);
                    }
                    else
                        await ScrollToAsync(xOffset, yOffset, false);
                }
                // Set after the scroll has been awaited. The timer that the scroll started raises
                // completion on the first settled tick after this point.
                m_isZoomChangeRequested = true;
            }
            else if (ExtentSize!.Value != Size.Zero)
            {
                // ExtentSize is zero after Unload, which skips this branch and leaves no
                // completion pending.
                UpdateViewportManagerData(true, false);

                // A running timer is not restarted, and the completion flag is set only when the
                // timer is started here.
                if (m_dataRequestTimer != null && !m_dataRequestTimer.Enabled)
                {
                    m_dataRequestTimer?.Start();
                    m_isZoomChangeRequested = true;
                }
            }

            // The manager is told the zoom ended whichever branch ran.
            m_viewportManager?.InvokeZoomEnded();
        }

        /// <summary>
        /// Checks whether the scroll view is scrolling or not.
        /// </summary>
        private void OnDataRequestTimerElapsed(object? sender, ElapsedEventArgs e)
        {
            // Two consecutive equal reads mean scrolling has settled. Otherwise the current
            // offsets are stored for the next tick. Example: reads of 120, 150, 150 stop on the
            // third tick.
            if (m_previousScrollX == ScrollX && m_previousScrollY == ScrollY)
            {
                // The timer stops before the completion event, so a handler that scrolls starts a
                // fresh polling cycle.
                StopDataRequestTimer();
                if (m_isZoomChangeRequested)
                {
                    if (ZoomChangingCompleted is not null)
                    {
                        m_zoomChangingCompletedEventArgs ??= new EventArgs();
                        ZoomChangingCompleted?.Invoke(this, m_zoomChangingCompletedEventArgs);
                    }

                    m_isZoomChangeRequested = false;
                }

                // A final update with e set to false after the offsets have settled.
                UpdateViewportManagerData(false);
            }
            else
            {
                m_previousScrollX = ScrollX;
                m_previousScrollY = ScrollY;
            }
        }

        /// <summary>
        /// Updates the scroll properties in viewportmanager based on direction.
        /// </summary>
        internal void OnScrollChanged(object? sender, ScrollChangedEventArgs e)
        {
            // Zero-change events only forward InvokeScrollChanged; they neither update scroll data
            // nor start the timer.
            if (e.VerticalChange != 0 || e.HorizontalChange != 0)
            {
                UpdateViewportManagerData(true, e.VerticalChange > 0);

                // The previous offsets are seeded here, so the first tick compares against the
                // position at the start of the scroll.
                if (m_dataRequestTimer != null && !m_dataRequestTimer.Enabled)
                {
                    m_previousScrollX = ScrollX;
                    m_previousScrollY = ScrollY;
                    m_dataRequestTimer.Start();
                }
            }
            m_viewportManager?.InvokeScrollChanged();
        }

        /// <summary>
        /// Assigns the viewport manager and wires its scroll requests.
        /// </summary>
        /// <param name="viewportManager">The value of <see cref="PdfViewerController.ViewportManager"/>.</param>
        internal void AssignViewportManager(ViewportManager viewportManager)
        {
            // Single-page views drop any ScrollRequested subscription and listen only to per-page
            // requests. Every view subscribes to pause and resume.
            m_viewportManager = viewportManager;
            if (this is SinglePageScrollView)
            {
                m_viewportManager.ScrollRequested -= OnViewportManagerScrollRequested;
                m_viewportManager.SinglePageScrollRequested += OnSinglePageScrollRequested;
            }
            else
                m_viewportManager.ScrollRequested += OnViewportManagerScrollRequested;

            m_viewportManager.PauseScrollRequested += OnPauseScrollRequested;
            m_viewportManager.ResumeScrollRequested += OnResumeScrollRequested;
        }

        /// <summary>
        /// Responds only when this view's PageIndex + 1 equals CurrentPageNumber; for example,
        /// PageIndex 2 matches page number 3. The scroll is queued through
        /// DispatcherUtils.Dispatch.
        /// </summary>
        private void OnSinglePageScrollRequested(object? sender, EventArgs e)
        {
            ViewportManager? viewportManager = sender as ViewportManager;
            if (viewportManager != null && this is SinglePageScrollView singlePageScrollView && singlePageScrollView.PageIndex + 1 == viewportManager.CurrentPageNumber)
            {
                DispatcherUtils.Dispatch(this, () =>
                {
                    ScrollToWithoutEvent(viewportManager.HorizontalOffset, viewportManager.VerticalOffset);
                });
            }
        }

        /// <summary>
        /// Restores panning on both axes after a pause.
        /// </summary>
        private void OnResumeScrollRequested(object? sender, EventArgs e)
        {
            this.Orientation = Microsoft.Maui.ScrollOrientation.Both;
        }

        /// <summary>
        /// Neither orientation turns off scrolling on both axes until a resume request arrives.
        /// </summary>
        private void OnPauseScrollRequested(object? sender, EventArgs e)
        {
            this.Orientation = Microsoft.Maui.ScrollOrientation.Neither;
        }

        /// <summary>
        /// Sets scroll offset to SfScrollView without firing <see cref="ScrollView.ScrollChanged"/> event.
        /// </summary>
        /// <param name="xOffset">The horizontal scrolling position</param>
        /// <param name="yOffset">The vertical scrolling position.</param>
        internal void ScrollToWithoutEvent(double xOffset, double yOffset)
        {
            // The handler is detached so the programmatic scroll does not start the timer or send
            // updates to the manager. It is reattached at the end.
            ScrollChanged -= this.OnScrollChanged;

            // The manager receives offsets clamped to [0, extent − viewport]; for example, extent
            // 1000, viewport 400 and x 800 gives 600. ScrollTo still receives the unclamped
            // values.
            var actualHorizontalOffset = ExtentSize != null ? Math.Max(0, Math.Min(xOffset, ExtentSize!.Value.Width - ViewportWidth)) : xOffset;

            var actualVerticalOffset = ExtentSize != null ? Math.Max(0, Math.Min(yOffset, ExtentSize!.Value.Height - ViewportHeight)) : yOffset;

            m_viewportManager?.SetScrollData(actualHorizontalOffset, actualVerticalOffset, ViewportWidth, ViewportHeight);
            ScrollTo(xOffset, yOffset, false);
            ScrollChanged += OnScrollChanged;
        }

        /// <summary>
        /// Updates content size of SfScrollView. 
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        internal void UpdateContentSize(double width, double height)
        {
            // Size is a struct, so the field is changed in place and then copied into ExtentSize.
            // The extent equals the unscaled size until a zoom ends.
            m_originalContentSize.Width = width;
            m_originalContentSize.Height = height;
            ExtentSize = m_originalContentSize;
        }

        /// <summary>
        /// Wires events
        /// </summary>
        internal void Activate()
        {
            // Pairs with Unload, which reverses both steps.
            WireZoomEvents();
            AllowUserInteraction();
        }

        /// <summary>
        /// Performs necessary cleanup when document is unloaded.
        /// </summary>
        internal void Unload()
        {
            // The scroll handler is detached so that resetting the proportions, the extent and the
            // zoom sends no scroll data. A zero extent also skips the timer branch of a later
            // OnZoomEnded.
            ScrollChanged -= this.OnScrollChanged;
            m_startZoomFactorX = 1;
            m_startZoomFactorY = 1;
            m_startZoomOrigin = Point.Zero;
            ScrollXProportion = ScrollYProportion = 0;
            UpdateContentSize(0, 0);
            // Zooms back to 1 only if the view is not already at 1.
            if (ZoomFactor != 1)
                ZoomTo(1);
            // Input and zoom handlers stay off until Activate is called again.
            RestrictUserInteraction();
            UnWireZoomEvents();
            ScrollChanged += this.OnScrollChanged;
            m_zoomChangingCompletedEventArgs = null;
        }

        /// <summary>
        /// Wires zoom relevant events
        /// </summary>
        internal void WireZoomEvents()
        {
            ZoomStarted += OnZoomStarted;
            ZoomChanged += OnZoomChanged;
            ZoomEnded += OnZoomEnded;
        }

        /// <summary>
        /// Enables user interation
        /// </summary>
        internal void AllowUserInteraction()
        {
            InputTransparent = false;
        }

        /// <summary>
        /// Returns coerced value(if any) for <see cref="PdfViewerController.MinZoomFactor"/> property
        /// </summary>
        /// <param name="val">Current value of <see cref="PdfViewerController.MinZoomFactor"/> property</param>
        /// <returns></returns>
        internal object? GetCoercedMinZoom(object? val)
        {
            // The value is parsed through ToString. Null or unparseable input is returned
            // unchanged, and a minimum above MaxZoomFactor becomes the maximum; for example, max 4
            // turns 5 into 4.
            if (val != null)
            {
                double minZoomFactor;
                if (double.TryParse(val.ToString(), out minZoomFactor))
                {
                    if (minZoomFactor > MaxZoomFactor)
                        val = MaxZoomFactor;
                }
            }
            return val;
        }

        /// <summary>
        /// Returns coerced value(if any) for <see cref="PdfViewerController.MaxZoomFactor"/> property
        /// </summary>
        /// <param name="val">Current value of <see cref="PdfViewerController.MaxZoomFactor"/> property</param>
        /// <returns></returns>
        internal object? GetCoercedMaxZoom(object? val)
        {
            // A maximum below MinZoomFactor becomes the minimum; for example, min 1 turns 0.5 into
            // 1. Other values come back as the same object.
            if (val != null)
            {
                double maxZoomFactor;
                if (double.TryParse(val.ToString(), out maxZoomFactor))
                {
                    if (maxZoomFactor < MinZoomFactor)
                        val = MinZoomFactor;
                }
            }
            return val;
        }


        /// <summary>
        /// Returns coerced value(if any) for <see cref="PdfViewerController.ZoomFactor"/> property
        /// </summary>
        /// <param name="val">Current value of <see cref="PdfViewerController.ZoomFactor"/> property</param>
        /// <returns></returns>
        internal object? GetCoercedZoom(object? val)
        {
            // Clamps the value into [MinZoomFactor, MaxZoomFactor]. Example: with min 1 and max 4,
            // 0.5 becomes 1, 6 becomes 4, and 2 is returned as given.
            if (val != null)
            {
                double zoomFactor;
                if (double.TryParse(val.ToString(), out zoomFactor))
                {
                    if (zoomFactor > MaxZoomFactor)
                        val = MaxZoomFactor;
                    else if (zoomFactor < MinZoomFactor)
                        val = MinZoomFactor;
                }
            }
            return val;
        }

        /// <summary>
        /// Return the screen size.
        /// </summary>
        /// <returns>The maximum scrolling extend before zooming.</returns>
        internal double GetScreenSpace()
        {
            // Display pixels are divided by the density to get device-independent units. In
            // portrait, or when the viewport is taller than it is wide, the viewport width is
            // returned.
            double screenWidth = 0;
            double screenHeight = 0;

            double unusedSpaceAtTop = 0;
            DisplayOrientation mainDisplayOrientation = DisplayOrientation.Unknown;

            screenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            screenHeight = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;

            // In landscape, the difference between screen width and viewport width is subtracted
            // from the screen height.
            unusedSpaceAtTop = screenWidth - ViewportWidth;
            mainDisplayOrientation = DeviceDisplay.MainDisplayInfo.Orientation;

            if (ViewportWidth < ViewportHeight || mainDisplayOrientation == DisplayOrientation.Portrait)
            {
                return ViewportWidth;
            }

            var activity = Platform.CurrentActivity;

            // Tablets, a missing activity, API levels below 23 and absent insets skip the inset.
            // Example: 2400×1080 px at density 3 gives 800×360; a viewport width of 760 makes this
            // 40, so the result is 320 plus a top inset of 72 px / 3 = 24, giving 344.
            if (activity != null && DeviceInfo.Idiom != DeviceIdiom.Tablet)
            {
                if (OperatingSystem.IsAndroidVersionAtLeast(23))
                {
                    var inset = activity.Window?.DecorView?.RootWindowInsets;
                    if (inset != null)
                    {
                        // From API 30, the system-bar insets are read ignoring visibility, so
                        // hidden bars still count. Older levels use SystemWindowInsetTop.
                        if (OperatingSystem.IsAndroidVersionAtLeast(30))
                        {
                            var inset2 = inset.GetInsetsIgnoringVisibility(WindowInsets.Type.SystemBars());
                            var result2 = inset2.Top / DeviceDisplay.MainDisplayInfo.Density;
                            return (screenHeight - unusedSpaceAtTop) + result2;
                        }
                        else
                        {
                            return (screenHeight - unusedSpaceAtTop) + (inset.SystemWindowInsetTop / DeviceDisplay.MainDisplayInfo.Density);
                        }
                    }
                }
            }

            return screenHeight - unusedSpaceAtTop;
        }

        /// <summary>
        /// Sets screen offset to SfScrollView without firing <see cref="ScrollView.ScrollChanged"/> event.
        /// </summary>
        private void OnViewportManagerScrollRequested(object? sender, EventArgs e)
        {
            // Applies the manager's offsets to any view that subscribed, queued through
            // DispatcherUtils.Dispatch.
            ViewportManager? viewportManager = sender as ViewportManager;
            if (viewportManager != null)
            {
                DispatcherUtils.Dispatch(this, () =>
                {
                    ScrollToWithoutEvent(viewportManager.HorizontalOffset, viewportManager.VerticalOffset);
                });
            }
        }

        /// <summary>
        /// Unwires zoom relevant events
        /// </summary>
        private void UnWireZoomEvents()
        {
            ZoomStarted -= OnZoomStarted;
            ZoomChanged -= OnZoomChanged;
            ZoomEnded -= OnZoomEnded;
        }

        /// <summary>
        /// Restricts user interaction.
        /// </summary>
        private void RestrictUserInteraction()
        {
            InputTransparent = true;
        }

        /// <summary>
        /// Returns desired value of <see cref="VisualElement.AnchorX"/> based on <paramref name="zoomOrigin"/>.
        /// </summary>
        /// <param name="zoomFactor"></param>
        /// <param name="zoomOrigin"></param>
        /// <returns></returns>
        private double GetDesiredAnchorX(double zoomFactor, double zoomOrigin)
        {
            // Records the origin and current scale as side effects for OnZoomEnded. Both
            // OnZoomStarted and OnZoomChanged call this, so the last call wins.
            if (Content is null) return m_contentHorizontalAlignmentProportion;

            m_startZoomOrigin.X = zoomOrigin;
            double originX = GetDesiredOriginX(zoomFactor, zoomOrigin);
            m_startZoomFactorX = Content.Scale;

            return originX;
        }

        /// <summary>
        /// Returns desired value of <see cref="VisualElement.AnchorY"/> based on <paramref name="zoomOrigin"/>.
        /// </summary>
        /// <param name="zoomFactor"></param>
        /// <param name="zoomOrigin"></param>
        /// <returns></returns>
        private double GetDesiredAnchorY(double zoomFactor, double zoomOrigin)
        {
            if (Content is null) return m_contentVerticalAlignmentProportion;

            m_startZoomOrigin.Y = zoomOrigin;
            double originY = GetDesiredOriginY(zoomFactor, zoomOrigin);
            m_startZoomFactorY = Content.Scale;

            return originY;
        }

        /// <summary>
        /// Returns origin with respect to origin x.
        /// </summary>
        /// <param name="zoomFactor">The zoom level.</param>
        /// <param name="originX">An absolute value representing the desired zoom origin </param>
        /// <returns>The value which will be set to AnchorX.</returns>
        private double GetDesiredOriginX(double zoomFactor, double originX)
        {
            // Converts the absolute origin to a proportion of the scaled width, and falls back to
            // centered when the width is unknown or fits the viewport at the target zoom. Example:
            // width 600, scale 1.5, origin 180 gives 180/900 = 0.2.
            if (Content is not null && m_originalContentSize.Width > 0 &&
                m_originalContentSize.Width * zoomFactor > ViewportWidth)
                originX = originX / (Content.Scale * m_originalContentSize.Width);
            else
                originX = m_contentHorizontalAlignmentProportion;

            return originX;
        }

        /// <summary>
        /// Returns origin with respect to origin y.
        /// </summary>
        /// <param name="zoomFactor">The zoom level.</param>
        /// <param name="originY">An absolute value representing the desired zoom origin.</param>
        /// <returns>The value which will be set to AnchorY.</returns>
        private double GetDesiredOriginY(double zoomFactor, double originY)
        {
            // The same conversion for height. Example: height 800, scale 1, origin 200 gives 0.25
            // when 800 × zoom exceeds the viewport.
            if (Content is not null && m_originalContentSize.Height > 0 &&
                m_originalContentSize.Height * zoomFactor > ViewportHeight)
                originY = originY / (Content.Scale * m_originalContentSize.Height);
            else
                originY = m_contentVerticalAlignmentProportion;

            return originY;
        }

        /// <summary>
        /// Returns desired value of <see cref="VisualElement.TranslationX"/>.
        /// </summary>
        /// <param name="anchorX"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        private double GetDesiredTranslationX(double anchorX, double scale)
        {
            // Zero at scale 1 or at the centered anchor. Example: anchor 0.2, width 600, scale 2
            // gives (0.2 − 0.5) × 600 × 1 = −180.
            return (anchorX - m_contentHorizontalAlignmentProportion) * (m_originalContentSize.Width * (scale - 1));
        }

        /// <summary>
        /// Returns desired value of <see cref="VisualElement.TranslationY"/>.
        /// </summary>
        /// <param name="anchorY"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        private double GetDesiredTranslationY(double anchorY, double scale)
        {
            // Example: anchor 0.75, height 800, scale 1.5 gives 0.25 × 400 = 100.
            return (anchorY - m_contentVerticalAlignmentProportion) * (m_originalContentSize.Height * (scale - 1));
        }

        /// <summary>
        /// Stops data request timer
        /// </summary>
        private void StopDataRequestTimer()
        {
            // The timer is stopped but kept, so OnScrollChanged or OnZoomEnded can start it again.
            if (m_dataRequestTimer != null)
            {
                m_dataRequestTimer.Enabled = false;
                m_dataRequestTimer.Stop();
            }
        }

        #endregion

        #region Internal
        /// <summary>
        /// Performs cleanup operations
        /// </summary>
        internal void Dispose()
        {
            // Clears the references so they can be released.
            if (m_viewportManager != null)
                m_viewportManager = null;

            // Setting the event field to null drops every ZoomChangingCompleted subscriber at
            // once.
            if (ZoomChangingCompleted != null)
                ZoomChangingCompleted = null;

            if (m_panZoomListener != null)
                m_panZoomListener = null;
        }

        #endregion
        #endregion

        /// <summary>
        /// Before each arrange pass, sets ExplicitScrollRequest on the platform view when the
        /// handler's view is a PlatformScrollViewer, then defers to the base arrange.
        /// </summary>
        protected override Size ArrangeOverride(Rect bounds)
        {
            if (this.Handler is not null && this.Handler.PlatformView is PlatformScrollViewer platfomView)
                platfomView.ExplicitScrollRequest = true;
            return base.ArrangeOverride(bounds);
        }
    }
}
