/*
 * Wires the WPF application into Caliburn.Micro, using a Ninject kernel as its container.
 * Construction runs Initialize, which calls Configure. Configure builds the kernel, loads the
 * SmartTemplateUpdater feature bindings, sends NLog output to a file beside the executable and
 * then overrides the path resolver binding. Caliburn then resolves objects through GetInstance,
 * GetAllInstances and BuildUp, which all delegate to that kernel, so Configure must run before any
 * of them. Startup shows ShellViewModel as the root window, and exit disposes the kernel.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

using Caliburn.Micro;

using NLog;
using NLog.Config;
using NLog.Targets;

using Ninject;
using Ninject.Features;
using LogManager = NLog.LogManager; // Caliburn.Micro.Core has a LogManager too

namespace Melrotra.SmartTemplateUpdater
{
    using Melrotra.IO.PathResolving.Resolving;

    public class AppBootstrapper : BootstrapperBase
    {
        #region Constructors

        /// <summary>
        /// Passing true makes Caliburn.Micro attach to the running Application's startup and exit
        /// events, which is how OnStartup and OnExit get called.
        /// </summary>
        public AppBootstrapper() : base(true)
        {
            Initialize();
        }

        #endregion

        #region Properties

        private IKernel Kernel { get; set; }

        #endregion

        #region Helpers

        protected override void BuildUp(object instance)
        {
            Kernel.Inject(instance);
        }

        protected override void Configure()
        {
            Kernel = new MelrotraKernel();

            var featureModuleLoader = new FeatureModuleLoader(Kernel);
            featureModuleLoader.Load(new SmartTemplateUpdaterFeature());

            SetupLogFileLocation();

            // Rebind drops any earlier IPathResolver binding, including one the feature module may
            // have added, so this line must stay after the Load call; transient scope gives each
            // request a new PathResolver.
            Kernel.Rebind<IPathResolver>().To<PathResolver>().InTransientScope();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor<ShellViewModel>();
        }

        protected override void OnExit(object sender, EventArgs e)
        {
            Kernel.Dispose();
            base.OnExit(sender, e);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return Kernel.GetAll(service);
        }

        protected override object GetInstance(Type service, string key)
        {
            // A null or empty key asks for the unnamed binding; any other key selects a named
            // binding.
            return string.IsNullOrEmpty(key) ? Kernel.Get(service) : Kernel.Get(service, key);
        }

        private static void SetupLogFileLocation()
        {
            var fileTarget = CreateFileTargetWithSameAbsoluteFilePathAsExecutable();
            var loggingConfiguration = new LoggingConfiguration();
            loggingConfiguration.AddTarget("file", fileTarget);

            var loggingRule = new LoggingRule("*", LogLevel.Info, fileTarget);
            loggingConfiguration.LoggingRules.Add(loggingRule);

            // Assigning the configuration replaces any earlier NLog setup; the rule sends messages
            // of Info level and above from every logger to the file.
            LogManager.Configuration = loggingConfiguration;
        }

        private static FileTarget CreateFileTargetWithSameAbsoluteFilePathAsExecutable()
        {
            var fileTarget = new FileTarget();
            // For an executable at C:\Apps\Updater.exe this gives C:\Apps\Updater.exe.log.
            string absoluteFilePathOfLogFile = Assembly.GetEntryAssembly().Location + ".log";
            fileTarget.FileName = absoluteFilePathOfLogFile;
            fileTarget.Layout = "${date:format=yyyy.MM.dd | HH\\:mm\\:ss} | ${level} | ${logger} | ${threadid} | ${message} | ${exception:format=tostring}";
            return fileTarget;
        }

        #endregion
    }
}
