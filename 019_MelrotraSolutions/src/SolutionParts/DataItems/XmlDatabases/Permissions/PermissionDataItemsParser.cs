/*
 * Determines the current user's rights from the UserManagement XML database. It finds that
 * database among the parsed XML data items and loads its UserManagement element. It then picks the
 * User whose IDName matches the logged-in user name, or else the Default user, and collects rights
 * from that user's groups. A user with no groups gets the default rights, and the solution file
 * passed to Parse is not read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Appccelerate.IO;
using Melrotra.IO;
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases.Permissions
{
    public class PermissionDataItemsParser : DataItemParser, ISolutionPartParser<IPermissionDataItems>
    {
        private const string DefaultUsername = "Default";


        private readonly SolutionContainerDependency<IXmlDataItems> xmlDataItems;
        private readonly IFileSystem fileSystem;
        private readonly LoggedInUser loggedInUser;


        public PermissionDataItemsParser(
            SolutionContainerDependency<IXmlDataItems> xmlDataItems,
            IFileSystem fileSystem,
            LoggedInUser loggedInUser)
        {
            this.xmlDataItems = xmlDataItems;
            this.fileSystem = fileSystem;
            this.loggedInUser = loggedInUser;
        }


        public int Dependencies => ParsingDependencies.DependsOnXmlDataItems;


        public object Parse(XDocument solutionFileDocument, string solutionLoadPath, string locationType)
        {
            var userManagement = LoadUserManagement();
            var rights = GetRightsOfUserOrDefaultRights(GetLoggedInUserOrDefaultUser(userManagement), userManagement).ToList();
            var rightDataItems = new PermissionDataItems();
            foreach (string right in rights)
            {
                rightDataItems.ModifiablePermissions.Add(new PermissionDataItem(right));
            }

            return rightDataItems;
        }


        private static IEnumerable<string> GetRightsOfUserOrDefaultRights(XElement user, XElement userManagement)
        {
            // A user's Group children only carry UIDs; the rights themselves are looked up on the
            // top-level Group elements that have the same UID.
            var groupsOfUser = user.Groups().Select(x => x.Uid()).ToList();

            if (!groupsOfUser.Any())
            {
                return PermissionConstants.Default.All;
            }

            return GetRightsOfUser(userManagement, groupsOfUser);
        }
        

        private static IEnumerable<string> GetRightsOfUser(XElement userManagement, IEnumerable<string> groupsOfUser)
        {
            var rights = new List<string>();

            foreach (string group in groupsOfUser)
            {
                var rightsOfGroup = userManagement.Groups().Where(x => x.Uid() == group).Rights().Select(x => x.Uid()).ToList();
                // Takes the symmetric difference with the defaults: the group's non-default rights
                // are kept, defaults the group omits are added, and defaults it lists are dropped.
                // For example, group rights 30 and -1 give 30, -2, -3, -4, -5, -6, -7.
                var additionalOverridingRights =
                    rightsOfGroup
                        .Union(PermissionConstants.Default.All)
                        .Except(rightsOfGroup.Intersect(PermissionConstants.Default.All))
                        .ToList();

                rights.AddRange(additionalOverridingRights);
            }

            // Rights are merged across groups before Distinct, so a default that one group drops
            // still comes back if another group omits it.
            return rights.Distinct();
        }
        

        private XElement GetLoggedInUserOrDefaultUser(XElement userManagement)
        {
            var users = userManagement.Users().ToList();
            
            // SingleOrDefault throws if several users match. Without a match, the Default user
            // must exist exactly once, or Single throws.
            return users.SingleOrDefault(x => x.IsUsername(loggedInUser.UserName)) ?? users.Single(x => x.IsUsername(DefaultUsername));
        }


        private XElement LoadUserManagement()
        {
            // Single throws unless exactly one XML database is named UserManagement.
            var userManagementPath =
                xmlDataItems
                    .Resolve()
                    .XmlDatabases
                    .Single(x => x.Name == "UserManagement")
                    .AbsoluteFilePath;

            return 
                fileSystem
                    .LoadAsXDocumentFrom((AbsoluteFilePath)userManagementPath)
                    .Element("UserManagement");
        }
    }
}
