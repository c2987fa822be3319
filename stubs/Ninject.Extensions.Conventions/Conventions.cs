// Stand-in for the Ninject.Extensions.Conventions library, which no package registry serves: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ninject.Syntax;

namespace Ninject.Extensions.Conventions
{
    public static class ExtensionsForIKernel
    {
        /// <summary>Binds every class that the convention built in <paramref name="configure"/> selects.</summary>
        public static void Bind(this IBindingRoot bindingRoot, Action<ConventionSyntax> configure)
        {
            var syntax = new ConventionSyntax();
            configure(syntax);
            foreach (var type in syntax.SelectedTypes)
            {
                foreach (var service in type.GetInterfaces())
                {
                    syntax.Configuration(bindingRoot.Bind(service).To(type));
                }
            }
        }
    }

    /// <summary>
    /// Selects the public, non-abstract classes of one assembly that derive from a type, to be bound by all their interfaces.
    /// </summary>
    public class ConventionSyntax
    {
        private Assembly assembly;
        private Type baseType = typeof(object);

        internal Action<IBindingWhenInNamedWithOrOnSyntax<object>> Configuration { get; private set; } = binding => { };

        internal IEnumerable<Type> SelectedTypes =>
            this.assembly.GetExportedTypes().Where(type => type.IsClass && !type.IsAbstract && this.baseType.IsAssignableFrom(type));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConventionSyntax FromThisAssembly()
        {
            this.assembly = Assembly.GetCallingAssembly();
            return this;
        }

        public ConventionSyntax SelectAllClasses() => this;

        public ConventionSyntax InheritedFrom<T>()
        {
            this.baseType = typeof(T);
            return this;
        }

        public ConventionSyntax BindAllInterfaces() => this;

        public ConventionSyntax Configure(Action<IBindingWhenInNamedWithOrOnSyntax<object>> configuration)
        {
            this.Configuration = configuration;
            return this;
        }
    }
}
