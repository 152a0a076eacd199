/*
 * Tests OfferInstallWaitForCompletionBlo against tasks that each test places by hand in the
 * service's task map. The wait runs on the real ThreadHelper, and the timeout is read with the
 * working DateTimeConverter and EnumHelper.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using DynActsBLL;
using OfferServiceBLL;
using Shared.Common.Utilities.Interfaces;
using Shared.DataContracts.OfferServiceSDK.Context;
using Xunit;

namespace Tests
{
    public class OfferInstallWaitForCompletionBloTests
    {
        private readonly OfferInstallationService _installationService = new OfferInstallationService();

        private bool Run(String offerId, OfferActionDynamic action)
        {
            return new OfferInstallWaitForCompletionBlo(_installationService, new ThreadHelper(), new DateTimeConverter(), new EnumHelper()).Run(offerId, action);
        }

        [Fact]
        public void WaitsForTheInstallTaskToFinish()
        {
            String installer = Fake.Script("sleep 1");
            // The script sleeps about one second, well inside the ten-second timeout.
            Task task = Task.Run(() => Process.Start(installer).WaitForExit());
            _installationService.GetOfferTasks["o1"] = task;

            // The lowercase "seconds" still parses, because EnumHelper ignores case.
            Assert.True(Run("o1", new OfferActionDynamic { Value = "10", Unit = "seconds" }));
            Assert.True(task.IsCompleted);
        }

        [Fact]
        public void InvalidActionDataGivesFalse()
        {
            _installationService.GetOfferTasks["o1"] = Task.CompletedTask;

            // The failing cases: a value that is not a number, no action, an offer without a task,
            // and no offer id. Unit is null in each of them, which EnumHelper accepts.
            Assert.False(Run("o1", new OfferActionDynamic { Value = "abc" }));
            Assert.False(Run("o1", null));
            Assert.False(Run("o2", new OfferActionDynamic { Value = "10" }));
            Assert.False(Run(null, new OfferActionDynamic { Value = "10" }));
        }

        [Fact]
        public void GivesTrueAfterTheWaitWhenTheTaskIsStillRunning()
        {
            // A TaskCompletionSource task never completes unless it is set.
            Task task = new TaskCompletionSource().Task;
            _installationService.GetOfferTasks["o1"] = task;

            // The expected result is true after the 50 ms wait even though the task is unfinished,
            // so true means the wait ended, not that the install did.
            Assert.True(Run("o1", new OfferActionDynamic { Value = "50", Unit = "Milliseconds" }));
            Assert.False(task.IsCompleted);
        }
    }
}
