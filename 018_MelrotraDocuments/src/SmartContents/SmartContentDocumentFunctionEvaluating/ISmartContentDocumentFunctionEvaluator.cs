/*
 * Evaluates a Content against the smart content folders and produces a read-only collection of
 * SmartContentData, which is the input type ISmartContentInserter accepts.
 */
using Melrotra.Documents.Instruction;
using System.Collections.Generic;

namespace Melrotra.Documents.SmartContents.SmartContentDocumentFunctionEvaluating
{
  public interface ISmartContentDocumentFunctionEvaluator
  {
    IReadOnlyCollection<SmartContentData> Evaluate(Content content, IReadOnlyList<Appccelerate.IO.AbsoluteFolderPath> smartContentFolders);
  }
}
