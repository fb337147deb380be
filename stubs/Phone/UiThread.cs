// Part of the phone stand-in: the app's one UI thread. Work posted to it, await continuations
// included, runs there in order, as on a phone's main thread.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Phone
{
    public class UiThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;

        /// <summary>Runs on the UI thread after each piece of work.</summary>
        public Action AfterEach;

        public UiThread()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return true; });

        /// <summary>Runs the function on the UI thread and waits for its result.</summary>
        public T Invoke<T>(Func<T> function)
        {
            if (IsCurrent)
                return function();
            var result = new TaskCompletionSource<T>();
            Post(_ =>
            {
                try { result.SetResult(function()); }
                catch (Exception e) { result.SetException(e); }
            }, null);
            return result.Task.GetAwaiter().GetResult();
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var work in _queue.GetConsumingEnumerable())
            {
                try
                {
                    work();
                    AfterEach?.Invoke();
                }
                catch (Exception e)
                {
                    Console.WriteLine($"app error: {e}");
                }
            }
        }
    }
}
