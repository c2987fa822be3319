/*
 * Collects Content items one at a time through Add and returns nothing.
 */
using Melrotra.Documents.Instruction;

namespace Melrotra.Documents.DocumentFunctions.InsertContent
{
  public interface ISmartContentGatherer
  {
    void Add(Content content);
  }
}
