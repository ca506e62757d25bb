// Stand-in for the phone: the app's main (UI) thread. Work posted to it runs in order on one thread,
// which is also the SynchronizationContext of that thread, so awaits return to it as on a phone.
// It knows when the app has settled: nothing queued or running, no work waiting on the thread pool,
// no HTTP request or page load under way, no one-shot timer about to fire, and the CPU quiet.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Brivevio.Gestor.Host
{
    public sealed class MainLoop : SynchronizationContext, IDisposable
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        readonly List<PendingTimer> timers = new List<PendingTimer>();
        int working;
        int background;
        long lastActivity = Stopwatch.GetTimestamp();

        /// <summary>Runs after each piece of work, on the loop (the renderer's pass).</summary>
        public Action AfterWork { get; set; }

        public MainLoop()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsMainThread => Thread.CurrentThread == thread;

        public void Post(Action action)
        {
            Interlocked.Increment(ref working);
            if (!queue.IsAddingCompleted)
                queue.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        /// <summary>Runs the action on the loop and waits for it.</summary>
        public void Invoke(Action action)
        {
            if (IsMainThread)
            {
                action();
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var pending = new PendingTimer { Due = DateTime.UtcNow + interval };
            lock (timers)
                timers.Add(pending);
            pending.Timer = new Timer(_ => Post(() =>
            {
                if (callback())
                {
                    pending.Repeating = true;
                    pending.Timer.Change(interval, Timeout.InfiniteTimeSpan);
                    return;
                }
                lock (timers)
                    timers.Remove(pending);
                pending.Timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>Counts work that runs off the loop (a page load) until the returned object is disposed.</summary>
        public IDisposable Busy()
        {
            Interlocked.Increment(ref background);
            return new Release(() => { Interlocked.Decrement(ref background); Touch(); });
        }

        void Touch() => Interlocked.Exchange(ref lastActivity, Stopwatch.GetTimestamp());

        /// <summary>Waits until the app has been quiet for a moment, or until the limit.</summary>
        public void WaitSettled(TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            var process = Process.GetCurrentProcess();
            var cpu = process.TotalProcessorTime;
            while (DateTime.UtcNow < end)
            {
                Thread.Sleep(40);
                // work running on a pool thread (parsing an answer, say) shows only as CPU time
                process.Refresh();
                if (process.TotalProcessorTime - cpu > TimeSpan.FromMilliseconds(20))
                    Touch();
                cpu = process.TotalProcessorTime;
                bool timerSoon;
                lock (timers)
                    timerSoon = timers.Any(t => !t.Repeating && t.Due < DateTime.UtcNow.AddSeconds(3));
                var quiet = Stopwatch.GetElapsedTime(Interlocked.Read(ref lastActivity)) > TimeSpan.FromMilliseconds(500);
                // work the app queued on the thread pool may wait there while its threads block on HTTP
                var poolBusy = ThreadPool.PendingWorkItemCount > 0;
                if (Volatile.Read(ref working) == 0 && Volatile.Read(ref background) == 0 && HttpTracker.InFlight == 0 && !poolBusy && !timerSoon && quiet)
                    return;
            }
        }

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                    AfterWork?.Invoke();
                }
                catch (Exception e)
                {
                    Console.WriteLine($"[app] unhandled: {e.GetType().Name}: {e.Message}");
                }
                finally
                {
                    Touch();
                    Interlocked.Decrement(ref working);
                }
            }
        }

        public void Dispose()
        {
            queue.CompleteAdding();
            lock (timers)
                foreach (var t in timers)
                    t.Timer?.Dispose();
        }

        class PendingTimer
        {
            public DateTime Due;
            public bool Repeating;
            public Timer Timer;
        }

        class Release : IDisposable
        {
            Action action;
            public Release(Action action) => this.action = action;
            public void Dispose() => Interlocked.Exchange(ref action, null)?.Invoke();
        }
    }

    /// <summary>Counts the HTTP requests under way in this process (the app makes its own HttpClients).</summary>
    public sealed class HttpTracker : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int inFlight;
        static readonly HttpTracker instance = new HttpTracker();
        static IDisposable subscription;

        public static int InFlight => Volatile.Read(ref inFlight);

        public static void Install() => subscription ??= DiagnosticListener.AllListeners.Subscribe(instance);

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        public void OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref inFlight);
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
                Interlocked.Decrement(ref inFlight);
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }
    }
}
