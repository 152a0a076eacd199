/*
 * Waits, for up to a timeout taken from the action's value and unit, while an offer's registered
 * install task finishes. Run returns false only when validation fails; after that it returns true
 * whether the wait ended by completion or by timeout.
 */
using System;
using Shared.Common.Enums;
using Shared.Common.Utilities.Interfaces;
using Shared.DataContracts.OfferServiceSDK.Context;
using OfferServiceBLL.Interfaces;

namespace DynActsBLL
{
    public class OfferInstallWaitForCompletionBlo
    {
        private readonly IOfferInstallationService _offerInstallationService;
        private readonly IThreadHelper _threadHelper;
        private readonly IDateTimeConverter _dateTimeConverter;
        private readonly IEnumHelper _enumHelper;

        public OfferInstallWaitForCompletionBlo(IOfferInstallationService offerInstallationService, IThreadHelper threadHelper, 
            IDateTimeConverter dateTimeConverter, IEnumHelper enumHelper)
        {
            _offerInstallationService = offerInstallationService;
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
            Int32 timeout;

            if (!ValidateActionData(offerId, dynamicAction, out timeout))
            {
                return false;
            }

            DateTimeValueTypeEnum dateTimeValueType;
            // The conversion's success flag is ignored, so an unrecognized Unit proceeds with
            // whatever value ConvertToEnum outputs.
            _enumHelper.ConvertToEnum(dynamicAction.Unit, DateTimeValueTypeEnum.Seconds, out dateTimeValueType);
            Int32 waitTime = Convert.ToInt32(_dateTimeConverter.ConvertToMilliseconds(timeout, dateTimeValueType));

            // Validation guarantees the key exists here. WaitOne's result is not checked, so the
            // outcome is true either way.
            if (!_offerInstallationService.GetOfferTasks[offerId].IsCompleted)
            {
                _offerInstallationService.GetOfferTasks[offerId].AsyncWaitHandle.WaitOne(waitTime);
            }
            
            return true;
        }

        /// <summary>
        /// Value is read here as a bare integer, not as JSON. A null action yields a null string
        /// that fails parsing, and offerId is checked for null before the task lookup.
        /// </summary>
        private bool ValidateActionData(string offerId, OfferActionDynamic dynamicAction, out Int32 timeOut)
        {
            if (!Int32.TryParse(dynamicAction?.Value, out timeOut))
            {
                return false;
            }

            if (offerId == null || !_offerInstallationService.GetOfferTasks.ContainsKey(offerId))
            {
                return false;
            }

            return true;
        }
    }
}
