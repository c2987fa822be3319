/*
 * Wraps an Irony Parser built from the grammar's language data. Initialize must run before Parse,
 * because the parser field stays null until then. Parse hands the raw parse tree to the wrapper,
 * which turns it into a success or failure result.
 */
using Irony.Parsing;

namespace Melrotra.Functions
{
    public class IronyParser<TResult> : IIronyParser<TResult>
    {
        private readonly IParseTreeWrapper<TResult> parseTreeWrapper;
        private readonly IFunctionGrammar functionGrammar;
        private Parser parser;

        public IronyParser(IParseTreeWrapper<TResult> parseTreeWrapper, IFunctionGrammar functionGrammar)
        {
            this.parseTreeWrapper = parseTreeWrapper;
            this.functionGrammar = functionGrammar;
        }

        public IronyParserResult<TResult> Parse(string statement)
        {
            var parseTree = parser.Parse(statement);
            return parseTreeWrapper.CreateParseResult(parseTree);
        }

        public void Initialize()
        {
            var languageData = functionGrammar.GetOrCreateLanguageData();
            parser = new Parser(languageData);
        }
    }
}
