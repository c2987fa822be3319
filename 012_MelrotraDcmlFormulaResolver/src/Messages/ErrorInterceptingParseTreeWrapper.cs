/*
 * Turns Irony parse trees into parse results and reports failures. A tree with errors adds an
 * error carrying its source text to the shared MessageModel and yields an unsuccessful result. Any
 * other tree yields its root AST node cast to IEvaluable, and that cast throws if the node is of
 * another type.
 */
namespace Melrotra.DcmlFormulaResolver.Messages
{
    using Melrotra.Functions;

    using Irony.Parsing;

    public class ErrorInterceptingParseTreeWrapper : IParseTreeWrapper<IEvaluable>
    {
        private readonly MessageModel messageModel;

        public ErrorInterceptingParseTreeWrapper(MessageModel messageModel)
        {
            this.messageModel = messageModel;
        }

        public IronyParserResult<IEvaluable> CreateParseResult(ParseTree parseTree)
        {
            if (parseTree.HasErrors())
            {
                this.messageModel.AddErrorMessage("Error while parsing function: " + parseTree.SourceText);
                return IronyParserResult<IEvaluable>.CreateUnsuccessfullyParsedResult();
            }

            return IronyParserResult<IEvaluable>.CreateSuccessfullyParsedResult((IEvaluable)parseTree.Root.AstNode);
        }
    }
}
