/*
 * Holds the desktop primary toolbar's previous-page and next-page views and fades the toolbar in
 * or out over 100 ms. The size and opacity handlers are removed while a fade starts and added back
 * either at once when showing or after the fade when hiding. The Animate flag lets only one fade
 * start at a time.
 */
namespace Syncfusion.Maui.PdfViewer
{
    internal partial class PrimaryToolbarViewDesktop : Toolbar
    {
        #region Properties

        #region Internal Properties

        /// <summary>
        /// Plain auto-property with no logic of its own, kept alongside NextPage.
        /// </summary>
        internal View? PreviousPage
        {
            get; set;
        }

        internal View? NextPage
        {
            get; set;
        }

        #endregion
        #endregion

        #region Methods

        #region Internal Methods

        /// <summary>
        /// Changes the visibility of the view.
        /// </summary>
        /// <param name="e">The visibility to set.</param>
        internal override void ChangeVisibility(bool e)
        {
            // A call with the current visibility is ignored, so no fade restarts.
            if (IsVisible != e)
            {
                double opacity;
                if (e)
                {
                    opacity = 1;
                    // IsVisible turns on before the fade so opacity rises from its current value
                    // to 1 while on screen.
                    IsVisible = true;
                }
                else
                {
                    opacity = 0;
                }

                if (Animate)
                {
                    Animate = false;
                    SizeChanged -= OnSizeChanged;
                    // Both handlers are removed so the size and opacity changes from the fade
                    // don't reach them; each branch below adds them back once.
                    OpacityChanged -= OnVisibilityChange;
                    var animation = new Animation(value => Opacity = (float)value, Opacity, opacity);
                    animation.Commit(this, "AnimateOpacity", length: 100, easing: Easing.Linear, finished: (v, c) => Animate = true);
                    if (!e)
                    {
                        // After the 100 ms fade, the view is hidden only if it is still visible,
                        // then its handlers are reattached.
                        _ = Dispatcher.DispatchDelayed(TimeSpan.FromMilliseconds(100), () =>
                        {
                            if (IsVisible)
                            {
                                IsVisible = false;
                            }

                            SizeChanged += OnSizeChanged;
                            OpacityChanged += OnVisibilityChange;
                        });
                    }
                    else
                    {
                        // When showing, the handlers are reattached at once instead of after the
                        // fade.
                        SizeChanged += OnSizeChanged;
                        OpacityChanged += OnVisibilityChange;
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
