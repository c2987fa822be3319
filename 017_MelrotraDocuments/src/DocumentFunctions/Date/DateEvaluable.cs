/*
 * Formats a date given as the first argument in the current language's long date format, or
 * returns the second argument when the first is absent or empty. The format comes from parsing and
 * evaluating a Translation expression, then converting it to a .NET pattern. Both parsing the date
 * and formatting it use the language context's culture.
 */
using System;
using System.Globalization;
using System.Linq;
using Melrotra.Functions;
using Melrotra.Functions.Evaluating;
using Melrotra.Languages;

namespace Melrotra.Documents.DocumentFunctions.Date
{
    public class DateEvaluable : Function, IEvaluable
    {
        private const int IndexOfDateValueArgument = 0;
        private const int IndexOfDateDefaultValueArgument = 1;

        private readonly ILanguageContext languageContext;
        private readonly EvaluableFunctionParser functionParser;

        public DateEvaluable(ILanguageContext languageContext, EvaluableFunctionParser functionParser)
        {
            this.languageContext = languageContext;
            this.functionParser = functionParser;
        }

        public string Evaluate()
        {
            var dateValueArgument = EvaluateDateValueOfValue();
            // With no usable value, the default is returned unformatted; it is itself empty when
            // there is no second argument.
            if (string.IsNullOrEmpty(dateValueArgument))
            {
                return EvaluateDateDefaultValueOfValue();
            }

            var dateValueFormatArgument = functionParser.Parse("Translation('Date.Format.Long')").Evaluate();
            var dateValueFormatArgumentAsDotNetValue = ConvertToDotNetDateFormat(dateValueFormatArgument);

            DateTime dateTimeDateValueArgument;
            if (!DateTime.TryParse(
                dateValueArgument,
                languageContext.Language.CultureInfo,
                DateTimeStyles.None,
                out dateTimeDateValueArgument))
            {
                // A value that does not parse as a date gives an empty string, not the default
                // argument.
                return string.Empty;
            }

            return dateTimeDateValueArgument.ToString(
                dateValueFormatArgumentAsDotNetValue,
                languageContext.Language.CultureInfo);
        }

        private string ConvertToDotNetDateFormat(string dateFormat)
        {
            // For example, DD/MM/YYYY lowercases to dd/mm/yyyy, then becomes dd/MM/yyyy, then
            // dd'/'MM'/'yyyy. Quoting keeps each slash literal instead of letting it become the
            // culture's date separator.
            return dateFormat.ToLower().Replace("m", "M").Replace("/", "'/'");
        }

        private string EvaluateDateValueOfValue()
        {
            if (!ValueIsProvided())
            {
                return string.Empty;
            }

            return Arguments.ElementAt(IndexOfDateValueArgument).Evaluate();
        }

        private string EvaluateDateDefaultValueOfValue()
        {
            if (!DefaultValueIsProvided())
            {
                return string.Empty;
            }

            return Arguments.ElementAt(IndexOfDateDefaultValueArgument).Evaluate();
        }

        private bool ValueIsProvided()
        {
            return Arguments.Any();
        }

        private bool DefaultValueIsProvided()
        {
            // The default sits at index 1, so it exists only with two or more arguments.
            return Arguments.Count() > 1;
        }
    }
}
