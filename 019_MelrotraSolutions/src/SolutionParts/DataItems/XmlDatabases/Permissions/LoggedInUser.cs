/*
 * Exposes the current environment user name, which permission parsing uses to pick the matching
 * User element; the name is read again on every access.
 */
using Appccelerate.IO.Access;
using JetBrains.Annotations;
namespace Melrotra.Solutions.SolutionParts.DataItems.XmlDatabases.Permissions
{
    [UsedImplicitly]
    public class LoggedInUser
    {
        private readonly IEnvironment environment;


        public LoggedInUser(IEnvironment environment)
        {
            this.environment = environment;
        }
        
        
        public virtual string UserName => environment.UserName;
    }
}
