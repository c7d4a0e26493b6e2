using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Runs tasks on a fixed number of single-threaded apartment threads, which WPF documents and
    /// pages need (thread-pool threads are multi-threaded apartments). The threads are background
    /// threads and stop when the scheduler is disposed.
    /// </summary>
    public sealed class StaTaskScheduler : TaskScheduler, IDisposable
    {
        private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();

        private readonly List<Thread> _threads;

        public StaTaskScheduler(int threads)
        {
            _threads = Enumerable.Range(0, threads).Select(e =>
            {
                Thread thread = new Thread(() =>
                {
                    foreach (Task task in _tasks.GetConsumingEnumerable())
                    {
                        TryExecuteTask(task);
                    }
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                return thread;
            }).ToList();
        }

        public override int MaximumConcurrencyLevel => _threads.Count;

        protected override void QueueTask(Task task)
        {
            _tasks.Add(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return _tasks.ToArray();
        }

        /// <summary>
        /// A task may run inline only on one of the scheduler's own threads.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return Thread.CurrentThread.GetApartmentState() == ApartmentState.STA && _threads.Contains(Thread.CurrentThread) && TryExecuteTask(task);
        }

        public void Dispose()
        {
            _tasks.CompleteAdding();
            foreach (Thread thread in _threads)
            {
                thread.Join();
            }

            _tasks.Dispose();
        }
    }
}
