// Stand-in for the phone's UI (main) thread: one dedicated thread running a queue of actions,
// with a SynchronizationContext that posts back to the same queue.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace PhoneHost
{
    /// <summary>
    /// The phone's UI thread. Actions posted to it run one after the other on that thread;
    /// `await` in code running there comes back to it (its SynchronizationContext posts here).
    /// An exception escaping a posted action is reported (see Error) and the loop goes on.
    /// </summary>
    public sealed class UiLoop
    {
        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        Thread thread;
        bool running;
        bool busy;
        long lastActivityMs;

        public UiLoop()
        {
            Context = new UiSynchronizationContext(this);
        }

        /// <summary>Posts to this loop; installed as the UI thread's SynchronizationContext.</summary>
        public SynchronizationContext Context { get; }

        /// <summary>Called for each exception that escapes an action run by the loop.</summary>
        public Action<Exception> Error { get; set; }

        /// <summary>Called on the loop after each action (the phone checks what is shown then).</summary>
        public Action AfterEach { get; set; }

        public bool IsRunning
        {
            get
            {
                lock (gate)
                {
                    return running;
                }
            }
        }

        public bool IsOnLoopThread => thread != null && Thread.CurrentThread == thread;

        /// <summary>True when nothing is queued or running.</summary>
        public bool IsIdle
        {
            get
            {
                lock (gate)
                {
                    return !busy && queue.Count == 0;
                }
            }
        }

        public void Start()
        {
            lock (gate)
            {
                if (running)
                {
                    return;
                }

                running = true;
                thread = new Thread(Loop) { IsBackground = true, Name = "phone UI" };
                thread.Start();
            }
        }

        /// <summary>Ends the loop after the action running now; what is still queued is dropped.</summary>
        public void Stop()
        {
            Thread t;
            lock (gate)
            {
                if (!running)
                {
                    return;
                }

                running = false;
                queue.Clear();
                Monitor.PulseAll(gate);
                t = thread;
            }

            if (t != null && t != Thread.CurrentThread)
            {
                t.Join(5000);
            }
        }

        public void Post(Action action)
        {
            if (action == null)
            {
                return;
            }

            lock (gate)
            {
                if (!running)
                {
                    return;
                }

                queue.Enqueue(action);
                Monitor.Pulse(gate);
            }
        }

        /// <summary>Runs f on the loop and waits for it; exceptions are rethrown here.</summary>
        public T Run<T>(Func<T> f, int timeoutMs = 120000)
        {
            if (IsOnLoopThread)
            {
                return f();
            }

            if (!IsRunning)
            {
                throw new InvalidOperationException("The phone's UI loop is not running.");
            }

            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim(false))
            {
                Post(() =>
                {
                    try
                    {
                        result = f();
                    }
                    catch (Exception ex)
                    {
                        error = ExceptionDispatchInfo.Capture(ex);
                    }
                    finally
                    {
                        done.Set();
                    }
                });

                long end = clock.ElapsedMilliseconds + timeoutMs;
                while (!done.Wait(50))
                {
                    if (!IsRunning)
                    {
                        throw new InvalidOperationException("The phone's UI loop stopped.");
                    }

                    if (clock.ElapsedMilliseconds > end)
                    {
                        throw new TimeoutException("The phone's UI thread did not finish in time (is it blocked?).");
                    }
                }
            }

            error?.Throw();
            return result;
        }

        public void Run(Action a, int timeoutMs = 120000)
        {
            Run<object>(() =>
            {
                a();
                return null;
            }, timeoutMs);
        }

        /// <summary>Waits until the loop has had nothing to do for quietMs (at most maxMs in all).</summary>
        public void WaitForIdle(int quietMs = 40, int maxMs = 3000)
        {
            if (IsOnLoopThread)
            {
                return;
            }

            long end = clock.ElapsedMilliseconds + maxMs;
            while (clock.ElapsedMilliseconds < end && IsRunning)
            {
                lock (gate)
                {
                    if (!busy && queue.Count == 0 && clock.ElapsedMilliseconds - lastActivityMs >= quietMs)
                    {
                        return;
                    }
                }

                Thread.Sleep(5);
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            while (true)
            {
                Action next;
                lock (gate)
                {
                    while (running && queue.Count == 0)
                    {
                        Monitor.Wait(gate);
                    }

                    if (!running)
                    {
                        return;
                    }

                    next = queue.Dequeue();
                    busy = true;
                }

                Execute(next);
                Execute(AfterEach);
                lock (gate)
                {
                    busy = false;
                    lastActivityMs = clock.ElapsedMilliseconds;
                }
            }
        }

        void Execute(Action action)
        {
            if (action == null)
            {
                return;
            }

            try
            {
                action();
            }
            catch (Exception ex)
            {
                Action<Exception> report = Error;
                if (report != null)
                {
                    try
                    {
                        report(ex);
                    }
                    catch
                    {
                        // reporting must not end the loop
                    }
                }
            }
        }

        sealed class UiSynchronizationContext : SynchronizationContext
        {
            readonly UiLoop loop;

            public UiSynchronizationContext(UiLoop loop)
            {
                this.loop = loop;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                loop.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                loop.Run(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
