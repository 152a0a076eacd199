/*
 * Launches the first file listed in a dynamic action's check values that exists on disk, and
 * reports the outcome through the log and the event controller. Each value is expanded and checked
 * for existence. An existing file is started through the task scheduler or by direct execution,
 * depending on admin rights, and is then watched until a process for it is running or a time limit
 * expires. Missing files are gathered along the way so that a failure with no launch can list
 * them. Run returns true only when the launched file is seen running.
 */
using System;
using System.Collections.Generic;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace DynActsBLL
{
    public class AutoLaunchOfferBlo
    {
        /// <summary>
        /// Upper bound, measured with the injected clock, on how long Run waits for the launched
        /// file to show up as a running process before it reports failure.
        /// </summary>
        private const double LaunchTimeoutMilliseconds = 5000d;
        /// <summary>
        /// Pause between process checks. With a clock that tracks real time, this gives about 50
        /// checks before the 5000 ms limit ends the wait.
        /// </summary>
        private const int LaunchPollIntervalMilliseconds = 100;

        private readonly ILogWriter _logWriter;
        private readonly ITaskSchedulerHelper _taskSchedulerHelper;
        private readonly IUtilitiesHelper _utilitiesHelper;
        private readonly IIOExtensions _ioExtensions;
        private readonly IProcessHelper _processHelper;
        private readonly IEventController _eventController;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IThreadHelper _threadHelper;
        private readonly IFileProvider _fileProvider;

        public AutoLaunchOfferBlo(ILogWriter logWriter, ITaskSchedulerHelper taskSchedulerHelper, IUtilitiesHelper utilitiesHelper, IIOExtensions ioExtensions, IProcessHelper processHelper, IEventController eventController, IDateTimeProvider dateTimeProvider, IThreadHelper threadHelper, IFileProvider fileProvider)
        {
            _logWriter = logWriter;
            _taskSchedulerHelper = taskSchedulerHelper;
            _utilitiesHelper = utilitiesHelper;
            _ioExtensions = ioExtensions;
            _processHelper = processHelper;
            _eventController = eventController;
            _dateTimeProvider = dateTimeProvider;
            _threadHelper = threadHelper;
            _fileProvider = fileProvider;
        }

        /// <summary>
        /// Launches the first existing file listed in the checks of the dynamic action.
        /// </summary>
        /// <param name="offerId">The offer.</param>
        /// <param name="dynamicAction">The dynamic action.</param>
        /// <returns></returns>
        public bool Run(string offerId, OfferActionDynamic dynamicAction)
        {
            // Collects each expanded path that did not exist, so the final error event can name
            // them separated by commas. It stays empty if no values are listed.
            List<string> missingFiles = new List<string>();
            // Stays empty unless the try block throws, and that decides whether the final message
            // carries an exception suffix.
            string exceptionMessage = String.Empty;
            string errorMessage;

            try
            {
                foreach (OfferActionCheck check in dynamicAction.Checks)
                {
                    foreach (string value in check.Values)
                    {
                        // Values may contain environment variable references such as
                        // %ProgramFiles%. The expanded form is what gets checked, launched, polled
                        // and reported.
                        string path = Environment.ExpandEnvironmentVariables(value);

                        if (!_fileProvider.Exists(path))
                        {
                            missingFiles.Add(path);
                            _logWriter.Warning("Offer: " + offerId + " File Not Found: " + path);
                            continue;
                        }

                        // With admin rights the path is started through the task scheduler, tagged
                        // with a suffix derived from the offer id. Otherwise it is executed
                        // directly.
                        if (_utilitiesHelper.CheckAdminAccessRight())
                        {
                            _taskSchedulerHelper.Run(path, _eventController.GetOfferIdSuffix(offerId), String.Empty);
                        }
                        else
                        {
                            _ioExtensions.Execute(path, null, null, false, null, false);
                        }

                        // The first existing path decides the result: later values and checks are
                        // never tried, even if this one times out.
                        DateTime startTime = _dateTimeProvider.Now();
                        while (!_processHelper.IsProcessRunning(path))
                        {
                            if ((_dateTimeProvider.Now() - startTime).TotalMilliseconds >= LaunchTimeoutMilliseconds)
                            {
                                string notLaunchedMessage = "Offer: " + offerId + " Path: " + path + " is not launched";
                                _logWriter.Error(notLaunchedMessage);
                                _eventController.OfferAutoLaunchError(offerId, path, notLaunchedMessage);
                                // Returns here without reaching the shared failure message below,
                                // so a timeout raises one error event, carrying this path.
                                return false;
                            }

                            _threadHelper.Sleep(LaunchPollIntervalMilliseconds);
                        }

                        _logWriter.Info("Offer: " + offerId + " Path: " + path + " is launched");
                        _eventController.OfferAutoLaunchComplete(offerId, path);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null dynamicAction or Checks collection, is
                // logged and turned into the generic failure below instead of escaping Run.
                _logWriter.Error(ex);
                exceptionMessage = ex.Message;
            }

            // Reached when no listed file existed, when no values were listed, or after an
            // exception. For example, if a.exe and b.exe were both missing, the event receives the
            // path text "a.exe, b.exe".
            errorMessage = "Offer: " + offerId + " couldn't launch properly." + (!String.IsNullOrEmpty(exceptionMessage) ? " Exception: " + exceptionMessage : String.Empty);
            _logWriter.Error(errorMessage);
            _eventController.OfferAutoLaunchError(offerId, String.Join(", ", missingFiles), errorMessage);
            return false;
        }
    }
}
