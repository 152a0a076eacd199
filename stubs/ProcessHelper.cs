// Working replacement for the maker's process helper.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Tells whether a process named after a path's file name, with or without its extension, is running.
    /// </summary>
    public class ProcessHelper : IProcessHelper
    {
        public bool IsProcessRunning(String path)
        {
            String fileName = Path.GetFileName(path);
            String fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);

            return Process.GetProcesses().Any(p => p.ProcessName == fileName || p.ProcessName == fileNameWithoutExtension);
        }
    }
}
