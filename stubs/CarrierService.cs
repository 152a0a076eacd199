// Stand-in for the carrier program's settings: holds one configuration.
namespace Shared.Common.Services
{
    /// <summary>
    /// Holds the carrier's configuration that its caller hands in.
    /// </summary>
    public class CarrierService : ICarrierService
    {
        public CarrierService(CarrierConfiguration carrierConfiguration)
        {
            CarrierConfiguration = carrierConfiguration;
        }

        public CarrierConfiguration CarrierConfiguration { get; }
    }
}
