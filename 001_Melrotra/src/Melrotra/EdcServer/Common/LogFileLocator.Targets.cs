namespace Melrotra.EdcServer.Common
{
    using NLog;
    using NLog.Targets;

    public partial class LogFileLocator
    {
        private static T GetTarget<T>( string targetName ) where T : Target
        {
            // Without an NLog configuration there is no target to find.
            return LogManager.Configuration?.FindTargetByName<T>( targetName );
        }
    }
}
