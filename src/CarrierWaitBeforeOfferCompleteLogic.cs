/*
 * Decides whether an offer's installation has completed, and on success extends the carrier's
 * runtime install command line. Run first validates the offer and the action's JSON parameters. It
 * then waits for the install service to register any tasks, waits within a configured timeout for
 * this offer's task, and finally reads the offer's installed flag from the install data. The
 * install service's task collection and install data list are shared state read at several of
 * these steps, so results depend on what other code has registered by then.
 */
using System;
using System.Collections.Generic;
using Shared.Common.Enums;
using Shared.Common.Services;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.JsonComponent;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceBLL.Models;
using Shared.DataContracts.OfferServiceSDK.Context;
using OfferServiceBLL.Interfaces;

namespace DynActsBLL
{
    public class CarrierWaitBeforeOfferCompleteLogic
    {
        private readonly ILogWriter _logWriter;
        private readonly IOfferInstallationService _offerInstallationService;
        private readonly ICarrierService _carrierService;
        private readonly IThreadHelper _threadHelper;
        private readonly IDateTimeConverter _dateTimeConverter;
        private readonly IEnumHelper _enumHelper;

        public CarrierWaitBeforeOfferCompleteLogic(ILogWriter logWriter, IOfferInstallationService offerInstallationService, IThreadHelper threadHelper, ICarrierService carrierService, IDateTimeConverter dateTimeConverter, IEnumHelper enumHelper)
        {
            _logWriter = logWriter;
            _offerInstallationService = offerInstallationService;
            _carrierService = carrierService;
            _threadHelper = threadHelper;
            _dateTimeConverter = dateTimeConverter;
            _enumHelper = enumHelper;
        }

        /// <summary>
        /// Executes the specified offer.
        /// </summary>
        /// <param name="offerId">The offer.</param>
        /// <param name="dynamicAction">The dynamic action.</param>
        /// <returns></returns>
        public bool Run(string offerId, OfferActionDynamic dynamicAction)
        {
            _logWriter.Info("CarrierWaitBeforeOfferCompleteLogic called");

            CaseInsensitiveDictionary<object> parameters;
            Int32 timeout;
            DateTimeValueTypeEnum dateTimeValueType;

            // Validation yields the parsed JSON parameters plus the timeout and its unit. Nothing
            // is waited on when it fails.
            if (!ValidateActionData(offerId, dynamicAction, out parameters, out timeout, out dateTimeValueType))
            {
                return false;
            }

            // Waits only until some task is registered, not necessarily this offer's, which is why
            // the key is checked next.
            WaitForOfferTasks();
            
            if(!_offerInstallationService.GetOfferTasks.ContainsKey(offerId))
            {
                _logWriter.Error("GetOfferTasks does not contain " + offerId);
                return false;
            }

            // Converted to milliseconds because WaitOne takes a millisecond count.
            Int32 waitTime = Convert.ToInt32(_dateTimeConverter.ConvertToMilliseconds(timeout, dateTimeValueType));

            // Blocks for at most waitTime if the offer's task is still running. The wait's outcome
            // is ignored; the installed flag checked below decides success.
            if (!_offerInstallationService.GetOfferTasks[offerId].IsCompleted)
            {
                _offerInstallationService.GetOfferTasks[offerId].AsyncWaitHandle.WaitOne(waitTime);
            }

            if (!CheckIfOfferIsInstalled(offerId))
            {
                _logWriter.Warning("CheckIfOfferIsInstalled for offerId " + offerId + " returned false.");
                return false;
            }

            object carrierInstallCommandLine;
            // The optional carrierinstallcommandline parameter is appended after a space. Each
            // successful Run appends again, so repeated calls accumulate arguments.
            if (parameters.TryGetValue("carrierinstallcommandline", out carrierInstallCommandLine))
            {
                _carrierService.CarrierConfiguration.RuntimeInstallCommandLine += " " + carrierInstallCommandLine;
            }

            return true;
        }

        /// <summary>
        /// Sets every out value to a default first, so each is defined on every failure path. It
        /// then rejects a missing id or action, missing or empty install data, an offer explicitly
        /// marked as not allowed to install, and an empty Value. An offer that is absent from the
        /// install data passes this check.
        /// </summary>
        protected bool ValidateActionData(string offerId, OfferActionDynamic dynamicAction, out CaseInsensitiveDictionary<object> parameters, out Int32 timeout, out DateTimeValueTypeEnum dateTimeValueType)
        {
            parameters = null;
            timeout = 0;
            dateTimeValueType = DateTimeValueTypeEnum.Seconds;

            if (String.IsNullOrEmpty(offerId) || dynamicAction == null)
            {
                _logWriter.Error("offerId and/or dynamicAction is null.");
                return false;
            }

            if (_offerInstallationService.GetOffersInstallData() == null)
            {
                _logWriter.Info("GetOffersInstallData is null.");
                return false;
            }

            if (_offerInstallationService.GetOffersInstallData().Count == 0)
            {
                _logWriter.Info("GetOffersInstallData is empty.");
                return false;
            }

            if (_offerInstallationService.GetOffersInstallData().Exists(x => x.OfferId == offerId && !x.AllowToInstall))
            {
                _logWriter.Info("OfferId " + offerId + " is not set for installation.");
                return false;
            }

            if (String.IsNullOrEmpty(dynamicAction.Value))
            {
                _logWriter.Info("Value is null or empty.");
                return false;
            }

            // Value must hold a JSON object, and its keys are looked up here by lowercase names.
            parameters = Newtonsoft.Json.JsonConvert.DeserializeObject<CaseInsensitiveDictionary<object>>(dynamicAction.Value);

            object timeoutValue;
            if (!parameters.TryGetValue("timeout", out timeoutValue))
            {
                _logWriter.Error("Value 'timeout' is missing.");
                return false;
            }

            // Calling ToString lets both a JSON number 30 and a string "30" parse, while 30.5 or
            // "abc" is rejected.
            if (!Int32.TryParse(timeoutValue.ToString(), out timeout))
            {
                _logWriter.Error("Value 'timeout' is not a valid integer.");
                return false;
            }

            // The unit comes from dynamicAction.Unit, not from the JSON, and must convert to a
            // DateTimeValueTypeEnum.
            if (!_enumHelper.ConvertToEnum(dynamicAction.Unit, DateTimeValueTypeEnum.Seconds, out dateTimeValueType))
            {
                _logWriter.Error("ConvertToEnum: " + dynamicAction.Unit + " is not a valid DateTimeValueTypeEnum");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if offer is installed.
        /// </summary>
        /// <param name="offerId">The offer id.</param>
        /// <returns></returns>
        private bool CheckIfOfferIsInstalled(String offerId)
        {
            List<OfferInstallData> offersInstallData = _offerInstallationService.GetOffersInstallData();

            if (offersInstallData != null)
            {
                // Uses the first entry with a matching id. A missing list or a missing entry
                // counts as not installed.
                OfferInstallData tmpOffer = offersInstallData.Find(x => x.OfferId == offerId);

                return tmpOffer != null && tmpOffer.IsInstalled;
            }

            return false;
        }

        /// <summary>
        /// Polls every 250 ms while no task is registered. Because tries runs from 0 to 40
        /// inclusive, it sleeps at most 41 times, about 10.25 seconds, and then continues even if
        /// the collection is still empty.
        /// </summary>
        private void WaitForOfferTasks()
        {
            const short maxTries = 40;
            for (Int16 tries = 0; (_offerInstallationService.GetOfferTasks.Count == 0) && (tries <= maxTries); tries++)
            {
                _logWriter.Info(String.Format("{0} currentTry: {1}", nameof(WaitForOfferTasks), tries));
                _threadHelper.Sleep(250);
            }

            _logWriter.Info(String.Format("GetOfferTasks.Count: {0}", _offerInstallationService.GetOfferTasks.Count));
        }
    }
}
