// Working replacement for the maker's log writer: writes each line with its level to standard output.
using System;

namespace Shared.Common.Utilities.Logging
{
    /// <summary>
    /// Writes each log line with its level to standard output.
    /// </summary>
    public class LogWriter : ILogWriter
    {
        public void Info(String message)
        {
            Console.WriteLine("Info: " + message);
        }

        public void Warning(String message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public void Error(String message)
        {
            Console.WriteLine("Error: " + message);
        }

        public void Error(Exception exception)
        {
            Console.WriteLine("Error: " + exception);
        }
    }
}
