using System;
using System.Collections.Generic;
using System.IO;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.Logging;

namespace Tests
{
    /// <summary>
    /// Keeps every log line, with its level, for the tests to read.
    /// </summary>
    internal class RecordingLogWriter : ILogWriter
    {
        public List<String> Lines { get; } = new List<String>();

        public void Info(String message) => Lines.Add("Info: " + message);
        public void Warning(String message) => Lines.Add("Warning: " + message);
        public void Error(String message) => Lines.Add("Error: " + message);
        public void Error(Exception exception) => Lines.Add("Error: " + exception.Message);

        public bool Has(String text) => Lines.Exists(l => l.Contains(text));
    }

    /// <summary>
    /// No admin rights, no process ever running, a clock that moves a second each time it is read,
    /// and a task scheduler that fails.
    /// </summary>
    internal class Fake : IUtilitiesHelper, IProcessHelper, IDateTimeProvider, ITaskSchedulerHelper
    {
        private DateTime _now = DateTime.Now;

        public bool CheckAdminAccessRight() => false;
        public bool IsProcessRunning(String path) => false;
        public DateTime Now() => _now = _now.AddSeconds(1);
        public void Run(String path, String taskNameSuffix, String arguments) => throw new InvalidOperationException("no task scheduler");

        /// <summary>
        /// Writes a shell script with the body in the temp folder, executable when asked.
        /// </summary>
        public static String Script(String body, bool executable = true)
        {
            String path = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".sh");
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            if (executable)
            {
                File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }
            return path;
        }
    }
}
