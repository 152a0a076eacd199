// Stands in for the maker's shared library, which can't be had: the members DynActsBLL calls.
using System;

namespace Shared.Common.Services
{
    /// <summary>
    /// Gives the carrier program's settings.
    /// </summary>
    public interface ICarrierService
    {
        CarrierConfiguration CarrierConfiguration { get; }
    }

    /// <summary>
    /// The carrier program's settings.
    /// </summary>
    public class CarrierConfiguration
    {
        public String RuntimeInstallCommandLine { get; set; }
    }
}
