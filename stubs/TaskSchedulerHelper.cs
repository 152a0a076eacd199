// Stand-in for the Windows Task Scheduler (a host program): starts the program at once, as the scheduled task would.
using System;
using System.Diagnostics;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Runs a program at once with its arguments, in place of a scheduled task named with the suffix.
    /// </summary>
    public class TaskSchedulerHelper : ITaskSchedulerHelper
    {
        public void Run(String path, String taskNameSuffix, String arguments)
        {
            Process.Start(path, arguments).Dispose();
        }
    }
}
