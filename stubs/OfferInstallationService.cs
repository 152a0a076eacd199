// Stand-in for the offer service's installer: holds the install tasks and install data its caller registers.
using System;
using System.Collections.Generic;
using OfferServiceBLL.Interfaces;
using Shared.DataContracts.OfferServiceBLL.Models;

namespace OfferServiceBLL
{
    /// <summary>
    /// Holds the offers' install tasks by offer id and their install data, both filled by its caller.
    /// </summary>
    public class OfferInstallationService : IOfferInstallationService
    {
        private readonly List<OfferInstallData> _offersInstallData = new List<OfferInstallData>();

        public Dictionary<String, IAsyncResult> GetOfferTasks { get; } = new Dictionary<String, IAsyncResult>();

        public List<OfferInstallData> GetOffersInstallData()
        {
            return _offersInstallData;
        }
    }
}
