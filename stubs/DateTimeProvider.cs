// Working replacement for the maker's date and time provider.
using System;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Gives this machine's local time.
    /// </summary>
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Now()
        {
            return DateTime.Now;
        }
    }
}
