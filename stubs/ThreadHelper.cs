// Working replacement for the maker's thread helper.
using System;
using System.Threading;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Pauses the current thread.
    /// </summary>
    public class ThreadHelper : IThreadHelper
    {
        public void Sleep(Int32 milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
