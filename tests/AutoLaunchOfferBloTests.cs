/*
 * Tests AutoLaunchOfferBlo with the working helpers, swapping in Fake for the admin check, process
 * lookup, clock or task scheduler where a test needs it. One RecordingLogWriter takes both the log
 * lines and the event lines, so each test checks its result and then searches that list. The
 * scripts come from Fake.Script as real shell scripts in the temp folder.
 */
using System;
using System.Collections.Generic;
using DynActsBLL;
using Shared.Common.Utilities.Interfaces;
using Shared.DataContracts.OfferServiceSDK.Context;
using Xunit;

namespace Tests
{
    public class AutoLaunchOfferBloTests
    {
        /// <summary>
        /// Passed both to the logic and to its EventController, so the events land in the same list
        /// as the log lines.
        /// </summary>
        private readonly RecordingLogWriter _log = new RecordingLogWriter();

        /// <summary>
        /// Any helper left null falls back to the working class.
        /// </summary>
        private AutoLaunchOfferBlo Create(IUtilitiesHelper utilitiesHelper = null, IProcessHelper processHelper = null, IDateTimeProvider dateTimeProvider = null, ITaskSchedulerHelper taskSchedulerHelper = null)
        {
            return new AutoLaunchOfferBlo(_log, taskSchedulerHelper ?? new TaskSchedulerHelper(), utilitiesHelper ?? new UtilitiesHelper(), new IOExtensions(),
                processHelper ?? new ProcessHelper(), new EventController(_log), dateTimeProvider ?? new DateTimeProvider(), new ThreadHelper(), new FileProvider());
        }

        private static OfferActionDynamic Paths(params String[] paths)
        {
            // Builds one check that holds all the paths in the given order.
            return new OfferActionDynamic { Checks = new List<OfferActionCheck> { new OfferActionCheck { Values = new List<String>(paths) } } };
        }

        [Fact]
        public void LaunchesTheFirstExistingFileAndReportsComplete()
        {
            String script = Fake.Script("sleep 3");

            // The first path is missing and the second exists; the test expects a not-found line
            // for the first and a completion event for the second.
            Assert.True(Create().Run("o1", Paths("/nonexistent/a", script)));

            Assert.True(_log.Has("File Not Found: /nonexistent/a"));
            Assert.True(_log.Has("Event OfferAutoLaunchComplete: OfferId: o1 Path: " + script));
        }

        [Fact]
        public void MissingFilesAreListedInTheErrorEvent()
        {
            Assert.False(Create().Run("o1", Paths("/nonexistent/a", "/nonexistent/b")));

            // With no file found, the expected error event lists the paths joined by ", ".
            Assert.True(_log.Has("Event OfferAutoLaunchError: OfferId: o1 Path: /nonexistent/a, /nonexistent/b Message: Offer: o1 couldn't launch properly."));
        }

        [Fact]
        public void LaunchTimeoutGivesItsOwnErrorOnly()
        {
            Fake fake = new Fake();
            String script = Fake.Script("exit 0");

            // Fake never sees the process, and its clock moves a second on each read, so the wait
            // for the launch runs out.
            Assert.False(Create(processHelper: fake, dateTimeProvider: fake).Run("o1", Paths(script)));

            Assert.True(_log.Has("Event OfferAutoLaunchError: OfferId: o1 Path: " + script + " Message: Offer: o1 Path: " + script + " is not launched"));
            // A launch timeout must give only its own message, not the general failure message as
            // well.
            Assert.False(_log.Has("couldn't launch properly"));
        }

        [Fact]
        public void WithoutAdminRightsTheProgramIsExecutedDirectly()
        {
            Fake fake = new Fake();

            // Fake reports no admin rights and its scheduler throws, so a true result shows the
            // scheduler was not used.
            Assert.True(Create(utilitiesHelper: fake, taskSchedulerHelper: fake).Run("o1", Paths(Fake.Script("sleep 3"))));
        }

        [Fact]
        public void AnExceptionWhileLaunchingGivesFalseWithItsMessage()
        {
            // The script is not made executable, so starting it fails, and the test expects false
            // with the system's "Permission denied" text in the log.
            Assert.False(Create().Run("o1", Paths(Fake.Script("exit 0", executable: false))));

            Assert.True(_log.Has("couldn't launch properly. Exception: "));
            Assert.True(_log.Has("Permission denied"));
        }
    }
}
