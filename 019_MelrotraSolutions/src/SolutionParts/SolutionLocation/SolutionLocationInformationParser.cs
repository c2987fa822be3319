/*
 * Derives location information from the load path alone and ignores the document and location
 * type. GetFullPath makes the path absolute against the current directory, and Directory.GetParent
 * gives its folder; for example, "C:\\Sol\\a.xml" gives the folder "C:\\Sol".
 */
using System.IO;
using System.Xml.Linq;
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.SolutionLocation
{
    public class SolutionLocationInformationParser : ISolutionPartParser<ISolutionLocationInformation>
    {
        public int Dependencies
        {
            get { return ParsingDependencies.None; }
        }

        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            return new SolutionLocationInformation
            {
                AbsoluteSolutionPath = (AbsoluteFilePath)Path.GetFullPath(solutionLoadPath),
                AbsoluteSolutionFolder = (AbsoluteFolderPath)Directory.GetParent(solutionLoadPath).FullName
            };
        }
    }
}
