/*
 * Pairs a function string with its BracketPosition; both are assigned only in the constructor, and
 * the private setters keep outside code from changing them.
 */
using System;

namespace Melrotra.Documents.ContentDocumentFunctions
{
    public class FunctionWithPositionInDocument
    {
        public FunctionWithPositionInDocument(String function, BracketPosition bracketPosition)
        {
            BracketPosition = bracketPosition;
            Function = function;
        }

        public BracketPosition BracketPosition { get; private set; }

        public String Function { get; private set; }
    }
}
