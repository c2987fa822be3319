/*
 * Updates data endpoints according to one statement from the instruction namespace and returns
 * nothing.
 */
using Melrotra.Documents.Instruction;

namespace Melrotra.Documents.DataEndpoints.Updating
{
  public interface IDataEndpointUpdater
  {
    void Update(IStatement statement);
  }
}
