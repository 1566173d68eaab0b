// Stand-in for MAUI (Microsoft.Maui.Controls): Animation, Easing and the ViewExtensions animations, run on the host's dispatcher.
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui
{
    /// <summary>
    /// Maps animation progress (0 to 1) to eased progress.
    /// </summary>
    public class Easing
    {
        readonly Func<double, double> m_easingFunc;

        /// <summary>Gets linear easing.</summary>
        public static readonly Easing Linear = new Easing(x => x);

        /// <summary>Initializes an easing from a function.</summary>
        public Easing(Func<double, double> easingFunc)
        {
            m_easingFunc = easingFunc ?? throw new ArgumentNullException(nameof(easingFunc));
        }

        /// <summary>Eases <paramref name="v"/>.</summary>
        public double Ease(double v) => m_easingFunc(v);
    }
}

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// An object animations can run on.
    /// </summary>
    public interface IAnimatable
    {
        /// <summary>Begins a batch of property changes.</summary>
        void BatchBegin();

        /// <summary>Commits a batch of property changes.</summary>
        void BatchCommit();
    }

    /// <summary>
    /// Runs a callback from a start value to an end value over time.
    /// </summary>
    public class Animation
    {
        readonly Action<double> m_callback;
        readonly double m_start;
        readonly double m_end;

        /// <summary>Initializes an animation of the callback from <paramref name="start"/> to <paramref name="end"/>.</summary>
        public Animation(Action<double> callback, double start = 0.0, double end = 1.0)
        {
            m_callback = callback ?? throw new ArgumentNullException(nameof(callback));
            m_start = start;
            m_end = end;
        }

        /// <summary>Starts the animation on <paramref name="owner"/>; a running animation of the same name is aborted.</summary>
        public void Commit(IAnimatable owner, string name, uint length = 250, Easing? easing = null, Action<double, bool>? finished = null)
        {
            Animator.Run(owner, name, length, easing, p => m_callback(Animator.Lerp(m_start, m_end, p)), aborted => finished?.Invoke(m_end, aborted));
        }
    }

    /// <summary>
    /// Animation extension methods of views.
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>Animates <see cref="VisualElement.Opacity"/>; the task's result is true if it was aborted.</summary>
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing? easing = null)
        {
            // A null view fails here with NullReferenceException; MAUI's FadeTo checks its view
            // first and throws ArgumentNullException.
            double start = view.Opacity;
            return Animator.RunAsync(view, nameof(FadeTo), length, easing, p => view.Opacity = Animator.Lerp(start, opacity, p));
        }

        /// <summary>Animates <see cref="VisualElement.TranslationX"/> and <see cref="VisualElement.TranslationY"/>; the task's result is true if it was aborted.</summary>
        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing? easing = null)
        {
            double startX = view.TranslationX, startY = view.TranslationY;
            return Animator.RunAsync(view, nameof(TranslateTo), length, easing, p =>
            {
                view.TranslationX = Animator.Lerp(startX, x, p);
                view.TranslationY = Animator.Lerp(startY, y, p);
            });
        }
    }

    /// <summary>
    /// Steps animations on the owner's dispatcher timer until their length has passed; the last step is exactly 1.
    /// </summary>
    static class Animator
    {
        static readonly ConditionalWeakTable<object, Dictionary<string, Action>> s_running = new();

        /// <summary>Interpolates from <paramref name="start"/> to <paramref name="end"/>; progress 1 gives exactly the end.</summary>
        internal static double Lerp(double start, double end, double progress) => progress >= 1 ? end : start + (end - start) * progress;

        internal static Task<bool> RunAsync(object owner, string name, uint length, Easing? easing, Action<double> step)
        {
            var source = new TaskCompletionSource<bool>();
            Run(owner, name, length, easing, step, aborted => source.TrySetResult(aborted));
            return source.Task;
        }

        internal static void Run(object owner, string name, uint length, Easing? easing, Action<double> step, Action<bool> finished)
        {
            Dictionary<string, Action> running = s_running.GetOrCreateValue(owner);
            if (running.TryGetValue(name, out Action? abort))
                abort();
            IDispatcher dispatcher = owner is BindableObject bindable ? bindable.Dispatcher : Dispatching.Dispatcher.GetForCurrentThread() ?? Dispatching.Dispatcher.Host;
            var animatable = owner as IAnimatable;
            void Step(double progress)
            {
                animatable?.BatchBegin();
                step(progress);
                animatable?.BatchCommit();
            }

            if (length == 0)
            {
                Step(1);
                finished(false);
                return;
            }

            IDispatcherTimer timer = dispatcher.CreateTimer();
            var watch = Stopwatch.StartNew();
            timer.Interval = TimeSpan.FromMilliseconds(16);
            timer.IsRepeating = true;
            void End(bool aborted)
            {
                timer.Stop();
                running.Remove(name);
                finished(aborted);
            }

            running[name] = () => End(true);
            timer.Tick += (s, e) =>
            {
                double progress = Math.Min(1, watch.Elapsed.TotalMilliseconds / length);
                Step(progress >= 1 ? 1 : (easing ?? Easing.Linear).Ease(progress));
                if (progress >= 1)
                    End(false);
            };
            timer.Start();
        }
    }
}
