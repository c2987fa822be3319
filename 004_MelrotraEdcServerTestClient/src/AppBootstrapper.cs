/*
 * Connects Caliburn.Micro to a Ninject kernel. Configure builds the kernel, loads modules, sets up
 * file logging and HTTP connection defaults, and OnStartup then shows the shell view model. From
 * then on the framework resolves views and view models through GetInstance, GetAllInstances and
 * BuildUp, and each of these delegates to the same kernel. On exit, user settings are saved before
 * the kernel is disposed, so the settings object is still resolvable when it is saved.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;

using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

using Ninject;
using Ninject.Extensions.AssemblyVersionInformation;
using Ninject.Extensions.EntryAssemblyVersionInformation;
using Ninject.Modules;

using Melrotra.EdcServer.TestClient.ServiceClient;
using Melrotra.Logging;

using Caliburn.Micro;
using NLog;
using Reflection = System.Reflection;
using LogManager = NLog.LogManager; // Caliburn.Micro.Core has a LogManager too

namespace Melrotra.EdcServer.TestClient
{
    public class AppBootstrapper : BootstrapperBase
    {
        protected override void Configure()
        {
            // The kernel must exist before any module is loaded, and the resolution overrides
            // below all read it.
            Kernel = new MelrotraKernel();
            Kernel.Load(SelectAssemblies());

            Kernel.Load<LoggerModule>();

            SetupLogFileLocation();

            // https://stackoverflow.com/a/15207309
            ServicePointManager.DefaultConnectionLimit = 48;
            // https://stackoverflow.com/a/27810050
            ServicePointManager.Expect100Continue = false;

            Kernel.Load(new EntryAssemblyVersionModule());
        }

        /// <summary>
        /// With useApplication true the bootstrapper hooks the WPF Application's startup and exit.
        /// Initialize then runs Configure.
        /// </summary>
        public AppBootstrapper() : base(useApplication: true)
        {
            Initialize();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor<ShellViewModel>();
        }

        protected override void OnExit(object sender, EventArgs e)
        {
            // Must come before Dispose, while the kernel can still resolve the settings singleton.
            Kernel.Get<IUserSettings>().Save();
            Kernel.Dispose();
            base.OnExit(sender, e);
        }

        protected override void BuildUp(object instance)
        {
            Kernel.Inject(instance);
        }

        private static void SetupLogFileLocation()
        {
            var target = CreateFileTargetWithSameAbsoluteFilePathAsExecutable();
            var config = new LoggingConfiguration();
            config.AddTarget("file", target);

            // Only Info and higher from every logger reach the file, so Debug calls such as
            // LogSimpleMessage are dropped.
            var rule = new LoggingRule("*", LogLevel.Info, target);
            config.LoggingRules.Add(rule);
            // This replaces the whole NLog configuration, so any file-based configuration is
            // overridden.
            LogManager.Configuration = config;
        }

        // ReSharper disable once AssignNullToNotNullAttribute
        private static FileTarget CreateFileTargetWithSameAbsoluteFilePathAsExecutable()
        {
            var target = new FileTarget();
            // The log file sits beside the executable and is named after it plus '.log'. For
            // example, Client.exe logs to Client.exe.log.
            var logFileLocation = Reflection.Assembly.GetEntryAssembly().Location + ".log";
            target.FileName = logFileLocation;
            target.Layout = @"${date:format=yyyy.MM.dd | HH\:mm\:ss} | ${level} | ${logger} | ${threadid} | ${message} | ${exception:format=tostring}";
            return target;
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return Kernel.GetAll(service);
        }

        protected override object GetInstance(Type service, string key)
        {
            // A null or empty key resolves the unnamed binding. Any other key selects the binding
            // registered under that name.
            return string.IsNullOrEmpty(key) ?
                    Kernel.Get(service) :
                    Kernel.Get(service, key);
        }

        private IKernel Kernel { get; set; }
    }
}
