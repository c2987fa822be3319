/*
 * One step of data endpoint updating, which is applied to a statement.
 */
using Melrotra.Documents.Instruction;

namespace Melrotra.Documents.DataEndpoints.Updating
{
    public interface IDataEndpointsUpdatingStep
    {
        void Update(IStatement statement);
    }
}
