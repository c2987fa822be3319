/*
 * Reads the UserManagement XML shape: User and Group children, Right elements under groups, and
 * the UID and IDName attributes used for matching.
 */
using System.Collections.Generic;
using System.Xml.Linq;
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases.Permissions
{
    public static class PermissionsXmlExtensionMethods
    {
        public static IEnumerable<XElement> Users(this XElement userManagement)
        {
            return userManagement.Elements("User");
        }

        
        /// <summary>
        /// Works on any element, so it serves both the root's group definitions and a user's group
        /// memberships.
        /// </summary>
        public static IEnumerable<XElement> Groups(this XElement element)
        {
            return element.Elements("Group");
        }
        
        
        /// <summary>
        /// Flattens the direct Right children of every group in the sequence into one sequence.
        /// </summary>
        public static IEnumerable<XElement> Rights(this IEnumerable<XElement> groupElements)
        {
            return groupElements.Elements("Right");
        }
        
        
        public static string Uid(this XElement element)
        {
            return element.GetAttributeValueAsString("UID");
        }

        
        public static bool IsUsername(this XElement user, string username)
        {
            return user.GetAttributeValueAsString("IDName").EqualsIgnoringCaseCultureInvariant(username);
        }
    }
}
