/*
 * Runs work on background threads, keyed by name so only one worker per name is registered at a
 * time. The static Run cancels any registered worker of that name, registers a fresh one under the
 * lock and starts its thread. When the action returns, the worker removes itself only if it is
 * still the registered one. Cancellation is cooperative: the action must check
 * CancellationTokenSource.Token, and UIInvoke marshals callbacks onto the WPF dispatcher unless
 * cancellation was requested.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace DalnoRio.Tools
{
    public class UIAsyncWorker
    {
        /// <summary>
        /// Shared by all threads, so every read and write goes through lock(workers).
        /// </summary>
        private static Dictionary<string, UIAsyncWorker> workers = new Dictionary<string, UIAsyncWorker>();

        public UIAsyncWorker(string name)
        {
            this.Name = name;
            this.Parameters = new Dictionary<string, object>();
            CancellationTokenSource = new CancellationTokenSource();
        }

        public string Name { get; set; }
        public Dictionary<string, object> Parameters { get; set; }
        public Thread thread { get; set; }
        public CancellationTokenSource CancellationTokenSource { get; set; }

        public void UIInvoke(Action<UIAsyncWorker> action)
        {
            // Checked only before dispatching; Invoke then blocks this worker thread until the
            // action has run on the UI thread.
            if (CancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }
            Application.Current.Dispatcher.Invoke(() =>
            {
                action(this);
            });
        }


        public void Run(Action<UIAsyncWorker> action)
        {
            thread = new Thread(() =>
            {
                action(this);
                SafeRemoveWorker(this);
            });

            thread.IsBackground = true;
            thread.Start();
        }

        private void Stop()
        {
            if (thread != null && thread.IsAlive)
            {
                CancellationTokenSource.Cancel();
                try
                {
                    thread.Join();
                }
                catch (ThreadInterruptedException)
                {
                }
            }
        }


        private void ForceTerminate()
        {
            if (thread != null && thread.IsAlive)
            {
                CancellationTokenSource.Cancel();
                try
                {
                    thread.Join();
                }
                catch (ThreadInterruptedException)
                {
                }
            }
        }

        private static void SafeRemoveWorker(UIAsyncWorker worker)
        {
            // Identity check: a cancelled older worker that finishes after its replacement was
            // registered leaves the new entry in place.
            lock (workers)
                if (workers.TryGetValue(worker.Name, out var w) && w == worker)
                    workers.Remove(worker.Name);
        }

        public static UIAsyncWorker Run(string name, Action<UIAsyncWorker> action, Dictionary<string, object> parameters = null)
        {
            UIAsyncWorker worker = null;
            lock (workers)
            {
                if (workers.TryGetValue(name, out UIAsyncWorker previous))
                {
                    // This only signals the old worker and does not wait for it, so both threads
                    // may run side by side for a while.
                    previous.CancellationTokenSource.Cancel();
                }

                workers.Remove(name);

                worker = new UIAsyncWorker(name);
                // Replaces the empty dictionary from the constructor, so Parameters is null when
                // the argument is omitted.
                worker.Parameters = parameters;
                workers[name] = worker;
            }

            worker.Run(action);
            return worker;
        }
    }
}
