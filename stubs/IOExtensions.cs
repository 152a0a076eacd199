// Working replacement for the maker's IO extensions: starts a program as its parameters say.
using System;
using System.Diagnostics;
using System.Threading;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Starts a program directly, waiting for it to exit when asked (at most the timeout, when one is given).
    /// </summary>
    public class IOExtensions : IIOExtensions
    {
        public void Execute(String fileName, String arguments, String workingDirectory, bool waitForExit, Int32? timeoutMilliseconds, bool createNoWindow)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments ?? String.Empty)
            {
                WorkingDirectory = workingDirectory ?? String.Empty,
                CreateNoWindow = createNoWindow
            };

            using (Process process = Process.Start(startInfo))
            {
                if (waitForExit)
                {
                    process.WaitForExit(timeoutMilliseconds ?? Timeout.Infinite);
                }
            }
        }
    }
}
