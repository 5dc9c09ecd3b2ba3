/*
 * Starts a task only while it is still unstarted, leaving running or finished tasks alone. A null
 * task throws.
 */
using System;
using System.Threading.Tasks;

namespace ZenleNia
{
    public static class TaskUtils
    {
        public static void Concurrent(this Task task)
        {
			if (task == null) throw new ArgumentNullException("task", "task is null.");

			if (task.Status == TaskStatus.Created) task.Start();
		}
    }
}
