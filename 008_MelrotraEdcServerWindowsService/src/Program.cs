/*
 * Entry point. It boots the application through the Appccelerate bootstrapper with
 * BootstrappingStrategy and a CleanUp extension, then resolves Service from the strategy's kernel.
 * It runs the service either interactively or under the Windows service control manager, and calls
 * Shutdown only after that mode returns.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using Appccelerate.Bootstrapper;
using Ninject;
using Melrotra.EdcServer.WindowsService.Bootstrapping;
using Melrotra.EdcServer.WindowsService.Cleaners.Bootstrapping;

namespace Melrotra.EdcServer.WindowsService;

public static class Program
{
    public static void Main(string[] args)
    {
        using (var bootstrapper = new DefaultBootstrapper<IBootstrappingExtension>())
        {
            var strategy = new BootstrappingStrategy();
            bootstrapper.Initialize(strategy);
            
            bootstrapper.AddExtension(new CleanUp());

            bootstrapper.Run();

            var service = strategy.Kernel.Get<Service>();

            // "/console" as the first argument runs in the console. Any other argument, or none,
            // hands the service to ServiceBase.Run, which blocks until the service stops.
            if (args.Any() && args[0] == "/console")
            {
                RunAsConsoleApplication(service);
            }
            else
            {
                RunAsWindowsService(service);
            }

            bootstrapper.Shutdown();
        }
    }

    private static void RunAsConsoleApplication(Service service)
    {
        Console.WriteLine("starting service...");
        service.Start();
        Console.WriteLine("service started.");

        // Any line other than exactly "q" prints the prompt again.
        do
        {
            Console.WriteLine("q = exit");
        } while (Console.ReadLine() != "q");

        Console.WriteLine("stopping service...");
        service.Stop();
        Console.WriteLine("service stopped.");
    }

    private static void RunAsWindowsService(Service service)
    {
        var servicesToRun = new ServiceBase[] { service };
        ServiceBase.Run(servicesToRun);
    }
}
