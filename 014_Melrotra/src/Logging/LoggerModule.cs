/*
 * Ninject bindings for logging: ILogger resolves to a new NLogLogger each time, and the NLog
 * Logger it needs comes from LoggerProvider.
 */
using Ninject.Activation;
using Ninject.Modules;
using NLog;

namespace Melrotra.Logging
{
    public class LoggerModule : NinjectModule
    {
        public override void Load()
        {
            Bind<ILogger>().To<NLogLogger>().InTransientScope();
            Bind<Logger>().ToProvider<LoggerProvider>().InTransientScope();
        }

        private class LoggerProvider : Provider<Logger>
        {
            protected override Logger CreateInstance(IContext context)
            {
                // The Logger request comes from NLogLogger, so the type one request further up is
                // the class that asked for ILogger, and the logger is named after it. The name
                // falls back to "default" when that context is null.
                return LogManager.GetLogger(IsInjectedIntoAnInstance(context) ? context.Request.ParentRequest.ParentContext.Plan.Type.FullName : "default");
            }

            private static bool IsInjectedIntoAnInstance(IContext context)
            {
                return context.Request.ParentRequest.ParentContext != null;
            }
        }
    }
}
