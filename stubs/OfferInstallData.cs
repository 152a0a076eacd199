// Stands in for the maker's shared library, which can't be had: the members DynActsBLL calls.
using System;

namespace Shared.DataContracts.OfferServiceBLL.Models
{
    /// <summary>
    /// Whether an offer may be installed and whether it is.
    /// </summary>
    public class OfferInstallData
    {
        public String OfferId { get; set; }
        public bool AllowToInstall { get; set; }
        public bool IsInstalled { get; set; }
    }
}
