// Stand-in for the Appccelerate.Bootstrapper library, which no package registry serves: only the members this project calls.
namespace Appccelerate.Bootstrapper
{
    using System;
    using System.Collections.Generic;
    using Appccelerate.Bootstrapper.Syntax;

    /// <summary>An extension that the bootstrapper runs.</summary>
    public interface IExtension
    {
        string Name { get; }

        string Describe();
    }

    /// <summary>Works on all extensions before the step it is attached to.</summary>
    public interface IBehavior<in TExtension>
    {
        void Behave(IEnumerable<TExtension> extensions);
    }

    /// <summary>Defines the steps that run and shut down the extensions.</summary>
    public abstract class AbstractStrategy<TExtension> where TExtension : IExtension
    {
        internal IEnumerable<Action<IReadOnlyList<TExtension>>> BuildRunSyntax() => Build(DefineRunSyntax);

        internal IEnumerable<Action<IReadOnlyList<TExtension>>> BuildShutdownSyntax() => Build(DefineShutdownSyntax);

        protected abstract void DefineRunSyntax(ISyntaxBuilder<TExtension> builder);

        protected abstract void DefineShutdownSyntax(ISyntaxBuilder<TExtension> builder);

        private static IEnumerable<Action<IReadOnlyList<TExtension>>> Build(Action<ISyntaxBuilder<TExtension>> define)
        {
            var builder = new SyntaxBuilder<TExtension>();
            define(builder);
            return builder.Steps;
        }
    }

    /// <summary>Runs the strategy's steps on the added extensions, in the order they were added.</summary>
    public class DefaultBootstrapper<TExtension> : IDisposable where TExtension : IExtension
    {
        private readonly List<TExtension> extensions = new List<TExtension>();
        private AbstractStrategy<TExtension> strategy;
        private bool ran;
        private bool shutDown;

        public void Initialize(AbstractStrategy<TExtension> strategy) => this.strategy = strategy;

        public void AddExtension(TExtension extension) => extensions.Add(extension);

        public void Run()
        {
            RunSteps(strategy.BuildRunSyntax());
            ran = true;
        }

        /// <summary>Shuts down once, and only after a completed run (so a failed run keeps its exception).</summary>
        public void Shutdown()
        {
            if (ran && !shutDown)
            {
                shutDown = true;
                RunSteps(strategy.BuildShutdownSyntax());
            }
        }

        public void Dispose() => Shutdown();

        private void RunSteps(IEnumerable<Action<IReadOnlyList<TExtension>>> steps)
        {
            foreach (var step in steps)
            {
                step(extensions);
            }
        }
    }
}

namespace Appccelerate.Bootstrapper.Syntax
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public interface ISyntaxBuilder<TExtension>
    {
        /// <summary>A step that does nothing itself; behaviours attached to it run on the extensions.</summary>
        ISyntaxBuilder<TExtension> Begin { get; }

        ISyntaxBuilder<TExtension> With(IBehavior<TExtension> behavior);

        /// <summary>Creates a context once and runs the action with it on each extension.</summary>
        ISyntaxBuilder<TExtension> Execute<TContext>(Func<TContext> createContext, Action<TExtension, TContext> action);

        ISyntaxBuilder<TExtension> Execute(Action<TExtension> action);

        ISyntaxBuilder<TExtension> Execute(Action action);
    }

    internal class SyntaxBuilder<TExtension> : ISyntaxBuilder<TExtension>
    {
        public List<Action<IReadOnlyList<TExtension>>> Steps { get; } = new List<Action<IReadOnlyList<TExtension>>>();

        public ISyntaxBuilder<TExtension> Begin => this;

        public ISyntaxBuilder<TExtension> With(IBehavior<TExtension> behavior) => Add(extensions => behavior.Behave(extensions));

        public ISyntaxBuilder<TExtension> Execute<TContext>(Func<TContext> createContext, Action<TExtension, TContext> action) =>
            Add(extensions =>
            {
                var context = createContext();
                extensions.ToList().ForEach(extension => action(extension, context));
            });

        public ISyntaxBuilder<TExtension> Execute(Action<TExtension> action) => Add(extensions => extensions.ToList().ForEach(action));

        public ISyntaxBuilder<TExtension> Execute(Action action) => Add(extensions => action());

        private ISyntaxBuilder<TExtension> Add(Action<IReadOnlyList<TExtension>> step)
        {
            Steps.Add(step);
            return this;
        }
    }
}

namespace Appccelerate.Bootstrapper.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// Fills the public properties of each extension from the configuration section named after the extension's
    /// type: <c>&lt;CleanUp&gt;&lt;Configuration&gt;&lt;add key="..." value="..." /&gt;&lt;/Configuration&gt;&lt;/CleanUp&gt;</c>.
    /// </summary>
    public class ExtensionConfigurationSectionBehavior : IBehavior<IExtension>
    {
        public void Behave(IEnumerable<IExtension> extensions)
        {
            foreach (var extension in extensions)
            {
                if (!(ConfigurationManager.GetSection(extension.GetType().Name) is IDictionary<string, string> values))
                {
                    continue;
                }

                foreach (var value in values)
                {
                    var property = extension.GetType().GetProperty(value.Key);
                    property?.SetValue(extension, Convert.ChangeType(value.Value, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
        }
    }

    /// <summary>The configuration section of an extension: its key/value pairs.</summary>
    public class ExtensionConfigurationSection : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            var values = new Dictionary<string, string>();
            foreach (XmlElement add in section.SelectNodes("Configuration/add"))
            {
                values[add.GetAttribute("key")] = add.GetAttribute("value");
            }

            return values;
        }
    }
}
