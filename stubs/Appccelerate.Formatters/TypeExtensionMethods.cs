// Stand-in for the Appccelerate.Formatters library, which no package registry serves: only the members this project calls.
namespace Appccelerate.Formatters
{
    using System;
    using System.Linq;

    public static class TypeExtensionMethods
    {
        /// <summary>
        /// The full name of a type, generic arguments written out, e.g. <c>System.Collections.Generic.List&lt;System.String&gt;</c>.
        /// </summary>
        public static string FullNameToString(this Type type)
        {
            if (!type.IsGenericType)
            {
                return type.FullName ?? type.Name;
            }

            var name = type.GetGenericTypeDefinition().FullName;
            name = name.Substring(0, name.IndexOf('`'));
            return name + "<" + string.Join(",", type.GetGenericArguments().Select(FullNameToString)) + ">";
        }
    }
}
