using System;
using System.Threading.Tasks;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Watches a running task and raises <see cref="OnTaskCompleted"/> with its result once it
    /// ends. The event is raised after the caller's current work (through the synchronization
    /// context), so a handler attached just after construction is called even when the task had
    /// already finished.
    /// </summary>
    public class WatchTaskAsync<T>
    {
        public delegate void TaskCompleted(T source, EventArgs e);

        public WatchTaskAsync(Task<T> task)
        {
            Task = task;
            Watch();
        }

        public event TaskCompleted OnTaskCompleted;

        public Task<T> Task { get; private set; }

        private async void Watch()
        {
            await System.Threading.Tasks.Task.Yield();
            T result = await Task;
            TaskCompleted handler = OnTaskCompleted;
            if (handler != null) handler(result, EventArgs.Empty);
        }
    }
}
