using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Watches a running task: each handler of <see cref="OnTaskCompleted"/> is called with the
    /// task's result once it ends (on the thread that attached it, where that thread has a
    /// synchronization context), also when the task had already ended before the handler was
    /// attached.
    /// </summary>
    public class WatchTaskAsync<T>
    {
        public delegate void TaskCompleted(T source, EventArgs e);

        private readonly List<TaskCompleted> handlers = new List<TaskCompleted>();

        public WatchTaskAsync(Task<T> task)
        {
            Task = task;
        }

        public event TaskCompleted OnTaskCompleted
        {
            add
            {
                handlers.Add(value);
                Watch(value);
            }
            remove { handlers.Remove(value); }
        }

        public Task<T> Task { get; private set; }

        private async void Watch(TaskCompleted handler)
        {
            T result = await Task;
            if (handlers.Contains(handler)) handler(result, EventArgs.Empty);
        }
    }
}
