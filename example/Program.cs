using System;
using System.Collections.Generic;
using System.Linq;
using DynActsBLL;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace Example
{
    /// <summary>
    /// The caller's part: creates the services and a dynamic action, and runs it from the arguments.
    /// </summary>
    public static class Program
    {
        private const String Usage = "Usage: autolaunch <offerId> <path>...";

        public static Int32 Main(String[] args)
        {
            ILogWriter logWriter = new LogWriter();
            bool result;

            if (args.Length >= 3 && args[0] == "autolaunch")
            {
                AutoLaunchOfferBlo autoLaunch = new AutoLaunchOfferBlo(logWriter, new TaskSchedulerHelper(), new UtilitiesHelper(), new IOExtensions(),
                    new ProcessHelper(), new EventController(logWriter), new DateTimeProvider(), new ThreadHelper(), new FileProvider());
                OfferActionDynamic action = new OfferActionDynamic
                {
                    Checks = new List<OfferActionCheck> { new OfferActionCheck { Values = args.Skip(2).ToList() } }
                };
                result = autoLaunch.Run(args[1], action);
            }
            else
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            Console.WriteLine("Result: " + result);
            return 0;
        }
    }
}
