/*
 * Formats the current local date and time for a document. A non-empty first argument supplies the
 * format; otherwise the Translation('Date.Format.Long') expression is parsed and evaluated to get
 * it. Either format passes through the same conversion as in DateEvaluable before formatting with
 * the language context's culture.
 */
using System;
using System.Linq;
using Melrotra.Functions;
using Melrotra.Functions.Evaluating;
using Melrotra.Languages;

namespace Melrotra.Documents.DocumentFunctions.Today
{
    public class TodayEvaluable : Function, IEvaluable
    {
        private const int IndexOfTodayFormatArgument = 0;

        private readonly ILanguageContext languageContext;
        private readonly EvaluableFunctionParser functionParser;

        public TodayEvaluable(ILanguageContext languageContext, EvaluableFunctionParser functionParser)
        {
            this.languageContext = languageContext;
            this.functionParser = functionParser;
        }

        public string Evaluate()
        {
            var todayValueFormatArgument = EvaluateTodayFormatOfValue();
            if (string.IsNullOrEmpty(todayValueFormatArgument))
            {
                // Only the first argument is read, so any second argument has no effect here.
                todayValueFormatArgument = functionParser.Parse("Translation('Date.Format.Long')").Evaluate();
            }

            var todayValueFormatArgumentAsDotNetValue = ConvertToDotNetDateFormat(todayValueFormatArgument);
            // DateTime.Now is the machine's local time, so repeated evaluations can return
            // different text.
            return DateTime.Now.ToString(
                todayValueFormatArgumentAsDotNetValue,
                languageContext.Language.CultureInfo);
        }

        private string ConvertToDotNetDateFormat(string dateFormat)
        {
            // A caller-supplied format is converted too, so yyyy-mm-dd becomes yyyy-MM-dd.
            return dateFormat.ToLower().Replace("m", "M").Replace("/", "'/'");
        }

        private string EvaluateTodayFormatOfValue()
        {
            if (!FormatIsProvided())
            {
                return string.Empty;
            }

            return Arguments.ElementAt(IndexOfTodayFormatArgument).Evaluate();
        }

        private bool FormatIsProvided()
        {
            return Arguments.Any();
        }
    }
}
