// Stands in for the maker's shared library, which can't be had: the members DynActsBLL calls.
namespace Shared.Common.Enums
{
    /// <summary>
    /// The units a time value is given in.
    /// </summary>
    public enum DateTimeValueTypeEnum
    {
        Milliseconds,
        Seconds,
        Minutes,
        Hours
    }
}
