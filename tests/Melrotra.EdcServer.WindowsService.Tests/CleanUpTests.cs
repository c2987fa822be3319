namespace Melrotra.EdcServer.WindowsService.Tests
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using Melrotra.EdcServer.WindowsService.Cleaners.Bootstrapping;
    using Melrotra.EdcServer.WindowsService.Contract;
    using Melrotra.EdcServer.WindowsService.Orders;
    using Ninject;
    using Xunit;

    public class CleanUpTests
    {
        [Fact]
        public void TheScheduledCleanUpRemovesTheOrdersIdleLongerThanItsSetting()
        {
            // The clock starts two hours back, so the first order has been idle longer than the
            // CleanUpOlderThan setting and the second has not.
            var clock = new Clock { Now = DateTime.Now.AddHours(-2) };
            using (var kernel = new KernelCreator().CreateKernel())
            {
                kernel.Rebind<IDateTimeProvider>().ToConstant(clock);
                var service = kernel.Get<IEdcServerWindowsService>();
                var order = new CreateOrderRequest { Format = "dcml", SolutionId = ServerFixture.Solution, ProjectId = ServerFixture.Solution };
                var old = service.CreateOrder(order);
                clock.Now = DateTime.Now;
                var recent = service.CreateOrder(order);
                var cleanUp = new CleanUp { CleanUpInterval = 60, CleanUpOlderThan = 60 };

                // The bootstrapper starts it so (Program.Main); its first run is at once.
                cleanUp.Start(kernel);
                var depot = kernel.Get<IOrderStateDepot>();
                var watch = Stopwatch.StartNew();
                // DateTime.MaxValue lists every order. The clean-up runs on its own, so the test
                // polls for up to 30 seconds.
                while (depot.GetAllOrdersWithoutActivitySince(DateTime.MaxValue).Contains(old) && watch.Elapsed < TimeSpan.FromSeconds(30))
                {
                    Thread.Sleep(100);
                }

                // Shutdown comes before the assert, so no further run can change the depot while
                // it is checked.
                cleanUp.Shutdown();
                Assert.Equal(new[] { recent }, depot.GetAllOrdersWithoutActivitySince(DateTime.MaxValue));
            }
        }

        private class Clock : IDateTimeProvider
        {
            public DateTime Now { get; set; }
        }
    }
}
