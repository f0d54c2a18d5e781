// Part of the device stand-in: the phone's main thread. Work posted to it runs in order on one
// thread, which is also MAUI's dispatcher and the synchronization context of the app's awaits.
using System.Collections.Concurrent;

namespace Device;

sealed class Looper : SynchronizationContext, IDispatcher, IDisposable
{
    readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
    readonly Thread _thread;
    int _pending;
    long _lastActivity = Environment.TickCount64;

    /// <summary>
    /// Async void methods started on this thread and not yet finished: event handlers, commands
    /// and the like, still awaiting something.
    /// </summary>
    int _operations;

    public Looper(Action<Exception> crashed)
    {
        _thread = new Thread(() =>
        {
            SetSynchronizationContext(this);
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    crashed(exception);
                }
                finally
                {
                    _lastActivity = Environment.TickCount64;
                    Interlocked.Decrement(ref _pending);
                }
            }
        }) { IsBackground = true, Name = "main" };
        _thread.Start();
    }

    public void Enqueue(Action action)
    {
        // Work that arrives after the app has closed is dropped, as it is with its process.
        if (!_queue.IsAddingCompleted)
        {
            Interlocked.Increment(ref _pending);
            _queue.Add(action);
        }
    }

    /// <summary>
    /// Runs the function on the main thread and waits for its result.
    /// </summary>
    public T Invoke<T>(Func<T> function)
    {
        if (!IsDispatchRequired)
        {
            return function();
        }
        var result = new TaskCompletionSource<T>();
        Enqueue(() =>
        {
            try { result.SetResult(function()); }
            catch (Exception exception) { result.SetException(exception); }
        });
        return result.Task.GetAwaiter().GetResult();
    }

    /// <summary>
    /// Waits until the main thread has nothing to do and nothing the app started is still
    /// running, or until the app waits for the person (a dialog or popup on screen).
    /// </summary>
    public void WaitForIdle(Func<bool> waitingForPerson, int timeoutMilliseconds = 30000)
    {
        var deadline = Environment.TickCount64 + timeoutMilliseconds;
        while (Environment.TickCount64 < deadline)
        {
            if (_pending == 0 && Environment.TickCount64 - _lastActivity > 100 && (_operations == 0 || waitingForPerson()))
            {
                return;
            }
            Thread.Sleep(20);
        }
    }

    public override void OperationStarted() => Interlocked.Increment(ref _operations);

    public override void OperationCompleted()
    {
        Interlocked.Decrement(ref _operations);
        _lastActivity = Environment.TickCount64;
    }

    public override void Post(SendOrPostCallback callback, object? state) => Enqueue(() => callback(state));

    public override void Send(SendOrPostCallback callback, object? state) => Invoke(() => { callback(state); return true; });

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public bool Dispatch(Action action)
    {
        Enqueue(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Enqueue(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new Timer(this);

    public void Dispose() => _queue.CompleteAdding();

    sealed class Timer(Looper looper) : IDispatcherTimer
    {
        System.Threading.Timer? _timer;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler? Tick;

        public void Start()
        {
            Stop();
            _timer = new System.Threading.Timer(_ => looper.Enqueue(() =>
            {
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}
