// Stands in for the maker's shared library, which can't be had: the members DynActsBLL calls.
using System;
using System.Collections.Generic;

namespace Shared.DataContracts.OfferServiceSDK.Context
{
    /// <summary>
    /// A dynamic action of an offer: its value, the value's unit and its checks.
    /// </summary>
    public class OfferActionDynamic
    {
        public String Value { get; set; }
        public String Unit { get; set; }
        public List<OfferActionCheck> Checks { get; set; }
    }

    /// <summary>
    /// One check of a dynamic action, holding its values.
    /// </summary>
    public class OfferActionCheck
    {
        public List<String> Values { get; set; }
    }
}
