// Stands in for the maker's shared library, which can't be had: the members DynActsBLL calls.
using System;
using System.Collections.Generic;

namespace Shared.Common.Utilities.JsonComponent
{
    /// <summary>
    /// A dictionary whose keys compare ignoring case; Json.NET fills it through its parameterless constructor.
    /// </summary>
    public class CaseInsensitiveDictionary<T> : Dictionary<String, T>
    {
        public CaseInsensitiveDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
