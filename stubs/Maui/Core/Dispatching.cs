// Stand-in for MAUI (Microsoft.Maui.Dispatching): the host's dispatcher, a queue of UI work run in order on the host thread, with delays and timers.
namespace Microsoft.Maui.Dispatching
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>Gets whether the caller is off the dispatcher's thread.</summary>
        bool IsDispatchRequired { get; }

        /// <summary>Queues an action.</summary>
        bool Dispatch(Action action);

        /// <summary>Queues an action to run after a delay.</summary>
        bool DispatchDelayed(TimeSpan delay, Action action);

        /// <summary>Creates a timer that ticks on the dispatcher's thread.</summary>
        IDispatcherTimer CreateTimer();
    }

    /// <summary>
    /// A timer ticking on a dispatcher's thread.
    /// </summary>
    public interface IDispatcherTimer
    {
        /// <summary>Gets or sets the interval.</summary>
        TimeSpan Interval { get; set; }

        /// <summary>Gets or sets whether the timer repeats.</summary>
        bool IsRepeating { get; set; }

        /// <summary>Gets whether the timer is running.</summary>
        bool IsRunning { get; }

        /// <summary>Raised on each tick.</summary>
        event EventHandler Tick;

        /// <summary>Starts the timer.</summary>
        void Start();

        /// <summary>Stops the timer.</summary>
        void Stop();
    }

    /// <summary>
    /// The host's dispatcher: one queue for the process, run by the thread that pumps it (the host thread).
    /// </summary>
    public sealed class Dispatcher : IDispatcher
    {
        sealed class Timed
        {
            public DateTime Due;
            public Action Action = null!;
            public DispatcherTimer? Timer;
        }

        readonly object gate = new();
        readonly Queue<Action> ready = new();
        readonly List<Timed> timed = new();
        Thread? thread;

        Dispatcher()
        {
        }

        /// <summary>Gets the host dispatcher.</summary>
        internal static Dispatcher Host { get; } = new();

        /// <summary>Gets the dispatcher of the current thread, or null off the host thread.</summary>
        public static IDispatcher? GetForCurrentThread()
        {
            Host.ClaimIfFree();
            return Host.thread == Thread.CurrentThread ? Host : null;
        }

        /// <inheritdoc/>
        public bool IsDispatchRequired
        {
            get
            {
                ClaimIfFree();
                return thread != Thread.CurrentThread;
            }
        }

        /// <inheritdoc/>
        public bool Dispatch(Action action)
        {
            ArgumentNullException.ThrowIfNull(action);
            lock (gate)
            {
                ready.Enqueue(action);
                Monitor.PulseAll(gate);
            }

            return true;
        }

        /// <inheritdoc/>
        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            ArgumentNullException.ThrowIfNull(action);
            AddTimed(new Timed { Due = DateTime.UtcNow + delay, Action = action });
            return true;
        }

        /// <inheritdoc/>
        public IDispatcherTimer CreateTimer() => new DispatcherTimer(this);

        internal bool IsOnHostThread => thread == Thread.CurrentThread;

        /// <summary>Makes the current thread the host thread.</summary>
        internal void Claim() => thread = Thread.CurrentThread;

        void ClaimIfFree()
        {
            if (thread == null || !thread.IsAlive)
                thread = Thread.CurrentThread;
        }

        void AddTimed(Timed item)
        {
            lock (gate)
            {
                timed.Add(item);
                Monitor.PulseAll(gate);
            }
        }

        internal void RemoveTimer(DispatcherTimer timer)
        {
            lock (gate)
                timed.RemoveAll(t => t.Timer == timer);
        }

        internal void ScheduleTick(DispatcherTimer timer)
        {
            RemoveTimer(timer);
            AddTimed(new Timed { Due = DateTime.UtcNow + timer.Interval, Action = timer.OnTick, Timer = timer });
        }

        /// <summary>Runs one piece of due work; false if none is due.</summary>
        internal bool RunOne()
        {
            Action? action = null;
            lock (gate)
            {
                if (ready.Count > 0)
                    action = ready.Dequeue();
                else
                {
                    DateTime now = DateTime.UtcNow;
                    Timed? next = null;
                    foreach (Timed t in timed)
                    {
                        if (t.Due <= now && (next == null || t.Due < next.Due))
                            next = t;
                    }

                    if (next != null)
                    {
                        timed.Remove(next);
                        action = next.Action;
                    }
                }
            }

            if (action == null)
                return false;
            action();
            return true;
        }

        /// <summary>Gets whether work is queued or delayed work (not repeating timers) is pending.</summary>
        internal bool HasPendingWork(out DateTime nextDue)
        {
            lock (gate)
            {
                nextDue = DateTime.MaxValue;
                foreach (Timed t in timed)
                {
                    if (t.Timer == null && t.Due < nextDue)
                        nextDue = t.Due;
                }

                return ready.Count > 0 || nextDue != DateTime.MaxValue;
            }
        }

        /// <summary>Waits until work is queued or the given time.</summary>
        internal void WaitForWork(DateTime until)
        {
            lock (gate)
            {
                if (ready.Count > 0)
                    return;
                DateTime wake = until;
                foreach (Timed t in timed)
                {
                    if (t.Due < wake)
                        wake = t.Due;
                }

                TimeSpan wait = wake - DateTime.UtcNow;
                if (wait > TimeSpan.Zero)
                    Monitor.Wait(gate, wait > TimeSpan.FromMilliseconds(50) ? TimeSpan.FromMilliseconds(50) : wait);
            }
        }
    }

    /// <summary>
    /// A timer of the host dispatcher.
    /// </summary>
    sealed class DispatcherTimer : IDispatcherTimer
    {
        readonly Dispatcher dispatcher;

        public DispatcherTimer(Dispatcher dispatcher) => this.dispatcher = dispatcher;

        public TimeSpan Interval { get; set; }

        public bool IsRepeating { get; set; } = true;

        public bool IsRunning { get; private set; }

        public event EventHandler? Tick;

        public void Start()
        {
            if (IsRunning)
                return;
            IsRunning = true;
            dispatcher.ScheduleTick(this);
        }

        public void Stop()
        {
            IsRunning = false;
            dispatcher.RemoveTimer(this);
        }

        internal void OnTick()
        {
            if (!IsRunning)
                return;
            if (IsRepeating)
                dispatcher.ScheduleTick(this);
            else
                IsRunning = false;
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Posts <c>await</c> continuations of the host thread to the host dispatcher.
    /// </summary>
    sealed class HostSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object? state) => Dispatcher.Host.Dispatch(() => d(state));

        public override void Send(SendOrPostCallback d, object? state)
        {
            if (Dispatcher.Host.IsOnHostThread)
                d(state);
            else
            {
                using var done = new ManualResetEventSlim();
                Dispatcher.Host.Dispatch(() =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
