/*
 * Holds the outcome of a parse: either a root of type TResult or a failure marker. Instances come
 * only from the two static factory methods, because the constructor is private.
 */
namespace Melrotra.Functions
{
    public class IronyParserResult<TResult>
    {
        public const string ParseResultIsNotAvailableExceptionMessage =
            "Parse result is not available when it has not bee parsed successfully.";

        private readonly TResult root;
        private readonly bool successfullyParsed;

        private IronyParserResult(TResult root, bool successfullyParsed)
        {
            this.root = root;
            this.successfullyParsed = successfullyParsed;
        }

        public virtual bool SuccessfullyParsed => successfullyParsed;

        /// <summary>
        /// Reading Root on a failed result throws InvalidOperationException rather than returning
        /// the default value stored for failures.
        /// </summary>
        public virtual TResult Root => successfullyParsed ? root : throw new System.InvalidOperationException(ParseResultIsNotAvailableExceptionMessage);

        public static IronyParserResult<TResult> CreateSuccessfullyParsedResult(TResult root)
        {
            return new IronyParserResult<TResult>(root, true);
        }

        public static IronyParserResult<TResult> CreateUnsuccessfullyParsedResult()
        {
            return new IronyParserResult<TResult>(default(TResult), false);
        }
    }
}
