using System;
using Ninject.Extensions.ContextPreservation;
using Ninject.Syntax;

namespace Melrotra.EdcServer.WindowsService
{
    public static class ContainerValueBindingExtensionMethods
    {
        /// <summary>
        /// Binds a dependency that reads a value of the container in scope each time it is read, so
        /// it sees what is copied into the container after the dependency was created.
        /// </summary>
        public static IBindingWhenInNamedWithOrOnSyntax<RuntimeContainerDependency<TValue>> ToContainerValue<TContainer, TValue>(
            this IBindingToSyntax<RuntimeContainerDependency<TValue>> syntax,
            Func<TContainer, TValue> selectValue)
        {
            return syntax.ToMethod(context =>
            {
                var container = context.ContextPreservingGet<TContainer>();
                return new RuntimeContainerDependency<TValue>(() => selectValue(container));
            });
        }
    }
}
