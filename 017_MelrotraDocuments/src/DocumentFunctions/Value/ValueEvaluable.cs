/*
 * Provides a Value function that looks up a named value in the evaluation context and returns it
 * or a default. Evaluate evaluates the first argument as the name and an optional second argument
 * as the default, then filters the context's values by name. When several values match, it logs a
 * warning and returns the first. The same file holds the Ninject module that binds the evaluable,
 * its descriptor and its generated factory.
 */
namespace Melrotra.Documents.DocumentFunctions.Value
{
    using System.Collections.Generic;
    using System.Linq;
    using global::Ninject.Extensions.Factory;
    using global::Ninject.Modules;
    using global::Melrotra.Functions;
    using global::Melrotra.Logging;

    public static class LogExtensionMethods
    {
        public static void LogAmbiguousValueFound(this ILogger logger, string nameOfValue, string value)
        {
            logger.Warn("Multiple values with name '{0}' found. Taking first found value '{1}'", nameOfValue, value);
        }
    }

    public class ValueEvaluable : Function, IEvaluable
    {
        /// <summary>
        /// Argument positions: position 0 holds the name, and position 1 holds the optional
        /// default.
        /// </summary>
        private const int IndexOfNameOfValueArgument = 0;
        private const int IndexOfDefaultValueArgument = 1;

        private readonly IValueEvaluableContext valueEvaluableContext;
        private readonly ILogger logger;

        public ValueEvaluable(IValueEvaluableContext valueEvaluableContext, ILogger logger)
        {
            this.valueEvaluableContext = valueEvaluableContext;
            this.logger = logger;
        }

        public string Evaluate()
        {
            string evaluatedNameOfValue = EvaluateNameOfValue();
            // The default is evaluated even when a match exists, so any side effects or failures
            // of that argument happen either way.
            string evaluatedDefaultValue = EvaluateDefaultValue();
            return EvaluateValue(evaluatedNameOfValue, evaluatedDefaultValue);
        }

        private string EvaluateValue(string nameOfValue, string defaultValue)
        {
            // ToList materialises the matches once, so Any, Count and First do not run the filter
            // again.
            var foundValues = valueEvaluableContext.Values.Where(x => x.Name.EqualsIgnoringCaseCultureInvariant(nameOfValue)).ToList();
            if (!foundValues.Any())
            {
                return defaultValue;
            }

            LogIfAmbiguousValueFound(nameOfValue, foundValues);
            return foundValues.First().Value;
        }

        private string EvaluateDefaultValue()
        {
            if (!IsDefaultValueSet())
            {
                // Without a second argument the default is empty text, so an unknown name yields
                // "".
                return string.Empty;
            }

            return Arguments.ElementAt(IndexOfDefaultValueArgument).Evaluate();
        }

        private bool IsDefaultValueSet()
        {
            // Any count other than exactly two, for example three arguments, counts as no default.
            return Arguments.Count() == 2;
        }

        private string EvaluateNameOfValue()
        {
            // ElementAt throws if Arguments is empty, so at least one argument is required.
            return Arguments.ElementAt(IndexOfNameOfValueArgument).Evaluate();
        }

        private void LogIfAmbiguousValueFound(string key, IList<NamedValue> foundValues)
        {
            // Logs only for duplicates. For example, two matches named Title produce one warning
            // that names the first value.
            if (foundValues.Count() > 1)
            {
                logger.LogAmbiguousValueFound(key, foundValues.First().Value);
            }
        }
    }
    
    public class ValueFunctionModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEvaluable, IFunction>().To<ValueEvaluable>().InTransientScope().NamedLikeFactoryMethod((IValueEvaluableFactory f) => f.GetValueEvaluable());
            Bind<IFunctionDescriptor>().To<ValueEvaluableDescriptor>().InTransientScope();
            Bind<IValueEvaluableFactory>().ToFactory().InTransientScope();
        }
    }
}
