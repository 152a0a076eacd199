/*
 * Runs one of three offer actions from the command line and prints its result. The first argument
 * picks the action, and the argument count must match it. Each action is built with the working
 * helper classes and handed an OfferActionDynamic made from the remaining arguments. For
 * waitforcompletion and carrierwait, StartInstall first registers the offer and starts its
 * installer, and the action reads the same OfferInstallationService while that install runs.
 * Unknown commands or wrong counts print the usage text and return 2; every other path returns 0,
 * whatever Run gave.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using DynActsBLL;
using OfferServiceBLL;
using Shared.Common.Services;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceBLL.Models;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace Example
{
    /// <summary>
    /// The caller's part: creates the services and a dynamic action, and runs it from the arguments.
    /// </summary>
    public static class Program
    {
        private const String Usage = "Usage: autolaunch <offerId> <path>...\n"
            + "       waitforcompletion <offerId> <timeout> <unit> <installer>\n"
            + "       carrierwait <offerId> <value> <unit> <installer>";

        public static Int32 Main(String[] args)
        {
            ILogWriter logWriter = new LogWriter();
            // With no arguments the command is empty, so no branch matches and the usage text is
            // printed.
            String command = args.Length > 0 ? args[0] : String.Empty;

            // Needs the offer id plus at least one path; every argument from the third on is taken
            // as a path.
            if (command == "autolaunch" && args.Length >= 3)
            {
                AutoLaunchOfferBlo autoLaunch = new AutoLaunchOfferBlo(logWriter, new TaskSchedulerHelper(), new UtilitiesHelper(), new IOExtensions(),
                    new ProcessHelper(), new EventController(logWriter), new DateTimeProvider(), new ThreadHelper(), new FileProvider());
                // All paths go, in order, into the Values of a single check; "autolaunch o1 a b"
                // gives Values [a, b].
                OfferActionDynamic action = new OfferActionDynamic
                {
                    Checks = new List<OfferActionCheck> { new OfferActionCheck { Values = args.Skip(2).ToList() } }
                };
                Console.WriteLine("Result: " + autoLaunch.Run(args[1], action));
            }
            else if (command == "waitforcompletion" && args.Length == 5)
            {
                // The installer (the fifth argument) is already running before the wait starts, so
                // the two overlap.
                OfferInstallationService installationService = StartInstall(args[1], args[4]);
                OfferInstallWaitForCompletionBlo wait = new OfferInstallWaitForCompletionBlo(installationService, new ThreadHelper(), new DateTimeConverter(), new EnumHelper());
                // Value carries the timeout text and Unit its unit name, for example "10" and
                // "Seconds".
                Console.WriteLine("Result: " + wait.Run(args[1], new OfferActionDynamic { Value = args[2], Unit = args[3] }));
                // Checked after Run returns, because Run can give true while the install is still
                // going once its timeout has passed.
                Console.WriteLine("Install task completed: " + installationService.GetOfferTasks[args[1]].IsCompleted);
            }
            else if (command == "carrierwait" && args.Length == 5)
            {
                CarrierService carrierService = new CarrierService(new CarrierConfiguration { RuntimeInstallCommandLine = String.Empty });
                // StartInstall gives this logic a service whose install is in progress, so the
                // logic sees the offer before IsInstalled is set.
                CarrierWaitBeforeOfferCompleteLogic carrierWait = new CarrierWaitBeforeOfferCompleteLogic(logWriter, StartInstall(args[1], args[4]),
                    new ThreadHelper(), carrierService, new DateTimeConverter(), new EnumHelper());
                // Value here is the option text, for example {"timeout": 1,
                // "CarrierInstallCommandLine": "/silent"}, and Unit applies to its timeout.
                Console.WriteLine("Result: " + carrierWait.Run(args[1], new OfferActionDynamic { Value = args[2], Unit = args[3] }));
                // Shows what Run left in the command line, which started empty.
                Console.WriteLine("RuntimeInstallCommandLine: " + carrierService.CarrierConfiguration.RuntimeInstallCommandLine);
            }
            else
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Registers the offer for installation and starts its install task, which runs the installer
        /// to its end; the offer is installed when the installer exits with 0.
        /// </summary>
        private static OfferInstallationService StartInstall(String offerId, String installer)
        {
            OfferInstallationService installationService = new OfferInstallationService();
            OfferInstallData installData = new OfferInstallData { OfferId = offerId, AllowToInstall = true };
            // The install data is added before the task starts, so a caller finds the offer at
            // once, with IsInstalled still false.
            installationService.GetOffersInstallData().Add(installData);
            // Task.Run returns at once; the installer runs on a pool thread, and the task is
            // stored under the offer id as an IAsyncResult.
            installationService.GetOfferTasks[offerId] = Task.Run(() =>
            {
                using (Process process = Process.Start(installer))
                {
                    process.WaitForExit();
                    // Set only after the installer exits, so IsInstalled stays false during the
                    // whole install.
                    installData.IsInstalled = process.ExitCode == 0;
                }
            });
            return installationService;
        }
    }
}
