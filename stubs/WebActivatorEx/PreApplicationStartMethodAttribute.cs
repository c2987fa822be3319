// Stand-in for WebActivatorEx, which no package registry serves: only the members this project calls.
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Compilation;

[assembly: PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), nameof(WebActivatorEx.ActivationManager.Run))]

namespace WebActivatorEx
{
    /// <summary>Names a static method that runs before the web application starts, beside the one of System.Web.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Type = type;
            MethodName = methodName;
        }

        public Type Type { get; }

        public string MethodName { get; }
    }

    /// <summary>Runs, before the application starts, the methods that the application's assemblies name.</summary>
    public static class ActivationManager
    {
        public static void Run()
        {
            foreach (var assembly in BuildManager.GetReferencedAssemblies().Cast<Assembly>())
            {
                foreach (var attribute in assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>())
                {
                    attribute.Type.GetMethod(attribute.MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
                }
            }
        }
    }
}
