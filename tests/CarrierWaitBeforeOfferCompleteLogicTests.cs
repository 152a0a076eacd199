/*
 * Tests CarrierWaitBeforeOfferCompleteLogic against offer o1, which starts each test allowed,
 * installed and with an already finished task. The carrier command line starts each test as
 * "setup". Run builds new logic on each call over the same service and carrier, so changes one
 * step makes to the install data carry over to the next step in that test.
 */
using System;
using System.Threading.Tasks;
using DynActsBLL;
using OfferServiceBLL;
using Shared.Common.Services;
using Shared.Common.Utilities.Interfaces;
using Shared.DataContracts.OfferServiceBLL.Models;
using Shared.DataContracts.OfferServiceSDK.Context;
using Xunit;

namespace Tests
{
    public class CarrierWaitBeforeOfferCompleteLogicTests
    {
        /// <summary>
        /// A timeout of 1, in Seconds unless Run is given another unit, and the option to append to
        /// the carrier command line.
        /// </summary>
        private const String Option = "{\"timeout\": 1, \"CarrierInstallCommandLine\": \"/silent\"}";

        private readonly OfferInstallationService _installationService = new OfferInstallationService();
        private readonly OfferInstallData _installData = new OfferInstallData { OfferId = "o1", AllowToInstall = true, IsInstalled = true };
        private readonly CarrierService _carrierService = new CarrierService(new CarrierConfiguration { RuntimeInstallCommandLine = "setup" });

        public CarrierWaitBeforeOfferCompleteLogicTests()
        {
            _installationService.GetOffersInstallData().Add(_installData);
            // A finished task, so the logic has nothing to wait for.
            _installationService.GetOfferTasks["o1"] = Task.CompletedTask;
        }

        private bool Run(String offerId, String value, String unit = "Seconds")
        {
            return new CarrierWaitBeforeOfferCompleteLogic(new RecordingLogWriter(), _installationService, new ThreadHelper(), _carrierService, new DateTimeConverter(), new EnumHelper())
                .Run(offerId, new OfferActionDynamic { Value = value, Unit = unit });
        }

        [Fact]
        public void AppendsTheOptionOnceTheOfferIsInstalled()
        {
            Assert.True(Run("o1", Option));
            // The option is appended after a space: "setup" becomes "setup /silent".
            Assert.Equal("setup /silent", _carrierService.CarrierConfiguration.RuntimeInstallCommandLine);
        }

        [Fact]
        public void InvalidActionDataGivesFalse()
        {
            // The failing cases, in order: null offer id, empty value, no timeout, a timeout that
            // is not a number, and the unknown unit "Weeks".
            Assert.False(Run(null, Option));
            Assert.False(Run("o1", ""));
            Assert.False(Run("o1", "{\"CarrierInstallCommandLine\": \"/silent\"}"));
            Assert.False(Run("o1", "{\"timeout\": \"soon\"}"));
            Assert.False(Run("o1", Option, "Weeks"));
            // Turning off AllowToInstall and then clearing the install data must each give false
            // on their own.
            _installData.AllowToInstall = false;
            Assert.False(Run("o1", Option));
            _installationService.GetOffersInstallData().Clear();
            Assert.False(Run("o1", Option));
            // No failing run may change the command line.
            Assert.Equal("setup", _carrierService.CarrierConfiguration.RuntimeInstallCommandLine);
        }

        [Fact]
        public void AnOfferNotInstalledOrWithoutTaskGivesFalse()
        {
            // o2 has neither a task nor install data.
            Assert.False(Run("o2", Option));
            _installData.IsInstalled = false;
            // The task is finished, but the offer is not marked installed, so the expected result
            // is still false.
            Assert.False(Run("o1", Option));
            Assert.Equal("setup", _carrierService.CarrierConfiguration.RuntimeInstallCommandLine);
        }
    }
}
