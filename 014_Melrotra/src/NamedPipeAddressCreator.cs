/*
 * Builds a named pipe address by joining a prefix, the current user's domain name and the user
 * name with slashes, all read through the injected environment.
 */
using Appccelerate.IO.Access;
using Ninject.Extensions.Factory;
using System.Linq.Expressions;
using Ninject.Syntax;

namespace Melrotra
{
    /// <summary>
    /// For an further explanaition of MSDN see https://msdn.microsoft.com/en-us/library/windows/desktop/aa365590(v=vs.85).aspx
    /// </summary>
    public class NamedPipeAddressCreator
    {
        private readonly IEnvironment environment;

        public NamedPipeAddressCreator(IEnvironment environment)
        {
            this.environment = environment;
        }

        /// <summary>
        /// Example: prefix "p", domain "D" and user "u" give "p/D/u". string.Join treats a null
        /// part as empty, so a null domain gives "p//u".
        /// </summary>
        public virtual string Create(string addressPrefix)
        {
            return string.Join("/", new[] { addressPrefix, this.environment.UserDomainName, this.environment.UserName });
        }
    }
}
