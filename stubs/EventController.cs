// Stand-in for the event-reporting server: writes each event with its values through a log writer.
using System;
using Shared.Common.Utilities.Logging;

namespace Shared.Common.Utilities.Interfaces
{
    /// <summary>
    /// Writes an offer's events through the log writer it is given.
    /// </summary>
    public class EventController : IEventController
    {
        private readonly ILogWriter _logWriter;

        public EventController(ILogWriter logWriter)
        {
            _logWriter = logWriter;
        }

        public String GetOfferIdSuffix(String offerId)
        {
            return "_" + offerId;
        }

        public void OfferAutoLaunchComplete(String offerId, String path)
        {
            _logWriter.Info("Event OfferAutoLaunchComplete: OfferId: " + offerId + " Path: " + path);
        }

        public void OfferAutoLaunchError(String offerId, String path, String message)
        {
            _logWriter.Error("Event OfferAutoLaunchError: OfferId: " + offerId + " Path: " + path + " Message: " + message);
        }
    }
}
