/*
 * Connects Caliburn.Micro to a Ninject kernel. Configure builds MelrotraKernel, loads the
 * feature's modules and then sends NLog output to a file. Startup shows the view for
 * ShellViewModel. Caliburn's instance lookups and property injection are answered by the kernel,
 * and on exit the user settings are saved before the kernel is disposed.
 */
namespace Melrotra.DcmlFormulaResolver
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;

    using Melrotra.DcmlFormulaResolverCore.Settings;

    using Caliburn.Micro;

    using NLog;
    using NLog.Config;
    using NLog.Targets;

    using Ninject;
    using Ninject.Features;

    using LogManager = NLog.LogManager; // Caliburn.Micro.Core has a LogManager too

    /// <summary>
    /// Builds the kernel from DcmlFormulaResolverFeature and shows the shell.
    /// </summary>
    public class AppBootstrapper : BootstrapperBase
    {
        /// <summary>
        /// Passing true ties the bootstrapper to the running Application's startup and exit events.
        /// Initialize then has Caliburn call Configure.
        /// </summary>
        public AppBootstrapper() : base(true)
        {
            this.Initialize();
        }

        private IKernel Kernel { get; set; }

        protected override void Configure()
        {
            this.Kernel = new MelrotraKernel();
            new FeatureModuleLoader(this.Kernel).Load(new DcmlFormulaResolverFeature());

            // Assigning LogManager.Configuration replaces any NLog configuration that was active
            // before this point.
            SetupLogFileLocation();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            this.DisplayRootViewFor<ShellViewModel>();
        }

        /// <summary>
        /// The chosen solution file is kept in the user settings for the next start.
        /// </summary>
        protected override void OnExit(object sender, EventArgs e)
        {
            // Saving comes before Dispose, while the kernel can still resolve the settings.
            this.Kernel.Get<IUserSettings>().Save();
            this.Kernel.Dispose();
            base.OnExit(sender, e);
        }

        protected override void BuildUp(object instance)
        {
            this.Kernel.Inject(instance);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return this.Kernel.GetAll(service);
        }

        protected override object GetInstance(Type service, string key)
        {
            // A null or empty key asks for the unnamed binding of the service; any other key asks
            // for the binding with that name.
            return string.IsNullOrEmpty(key) ? this.Kernel.Get(service) : this.Kernel.Get(service, key);
        }

        private static void SetupLogFileLocation()
        {
            // The log lies next to the executable; for example, C:\Tools\Resolver.exe logs to
            // C:\Tools\Resolver.exe.log.
            var fileTarget = new FileTarget
            {
                FileName = Assembly.GetEntryAssembly().Location + ".log",
                Layout = "${date:format=yyyy.MM.dd | HH\\:mm\\:ss} | ${level} | ${logger} | ${threadid} | ${message} | ${exception:format=tostring}",
            };
            var loggingConfiguration = new LoggingConfiguration();
            loggingConfiguration.AddTarget("file", fileTarget);
            // Every logger writes Info and higher to the file; Debug and Trace entries are
            // dropped.
            loggingConfiguration.LoggingRules.Add(new LoggingRule("*", LogLevel.Info, fileTarget));
            LogManager.Configuration = loggingConfiguration;
        }
    }
}
