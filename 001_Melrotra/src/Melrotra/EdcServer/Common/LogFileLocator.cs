/*
 * Finds the file path of the NLog target named "file" by rendering its file-name layout, and
 * yields null when that target is missing or its name is not a simple layout.
 */
namespace Melrotra.EdcServer.Common
{
    using System.IO;
    using NLog;
    using NLog.Targets;

    public partial class LogFileLocator
    {
        public virtual string RetrieveAbsoluteLogFilePath()
        {
            return GetTargetFilename( "file" );
        }

        private static string GetTargetFilename( string targetName )
        {
            FileTarget fileTarget = GetTarget<FileTarget>( targetName );
            if( fileTarget == null )
            {
                return null;
            }

            NLog.Layouts.SimpleLayout layout = fileTarget.FileName as NLog.Layouts.SimpleLayout;
            if( layout == null )
            {
                return null;
            }

            // Renders against a blank event, then swaps '/' for the platform's separator.
            return layout.Render( new LogEventInfo() ).Replace( '/', Path.DirectorySeparatorChar );
        }
    }
}
