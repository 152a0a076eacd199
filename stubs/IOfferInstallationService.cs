// Stands in for the maker's shared library, which can't be had: the members DynActsBLL calls.
using System;
using System.Collections.Generic;
using Shared.DataContracts.OfferServiceBLL.Models;

namespace OfferServiceBLL.Interfaces
{
    /// <summary>
    /// The offer service's installer: the offers' install tasks by offer id and their install data.
    /// </summary>
    public interface IOfferInstallationService
    {
        Dictionary<String, IAsyncResult> GetOfferTasks { get; }
        List<OfferInstallData> GetOffersInstallData();
    }
}
