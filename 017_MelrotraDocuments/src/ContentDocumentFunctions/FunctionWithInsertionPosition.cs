/*
 * Pairs a function string with an Aspose.Words Run as its insertion position; the constructor sets
 * both and nothing else changes them.
 */
using System;
using Aspose.Words;

namespace Melrotra.Documents.ContentDocumentFunctions
{
	public class FunctionWithInsertionPosition
	{
        public FunctionWithInsertionPosition(String function, Run insertionRun)
        {
            Function = function;
            InsertionPosition = insertionRun;
        }

        public String Function { get; private set; }

        public Run InsertionPosition { get; private set; }
	}
}
