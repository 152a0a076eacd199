// Working replacement for the maker's date and time converter.
using System;
using Shared.Common.Enums;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Converts a time value in a unit to milliseconds.
    /// </summary>
    public class DateTimeConverter : IDateTimeConverter
    {
        public Int64 ConvertToMilliseconds(Int64 value, DateTimeValueTypeEnum unit)
        {
            return value * unit switch
            {
                DateTimeValueTypeEnum.Milliseconds => 1L,
                DateTimeValueTypeEnum.Seconds => 1000L,
                DateTimeValueTypeEnum.Minutes => 60000L,
                DateTimeValueTypeEnum.Hours => 3600000L,
                _ => throw new ArgumentOutOfRangeException(nameof(unit))
            };
        }
    }
}
