// Stands in for the maker's shared library, which can't be had: the members DynActsBLL calls.
using System;

namespace Shared.Common.Utilities.Logging
{
    /// <summary>
    /// Writes log lines with their level.
    /// </summary>
    public interface ILogWriter
    {
        void Info(String message);
        void Warning(String message);
        void Error(String message);
        void Error(Exception exception);
    }
}
