/*
 * Extends the general function descriptor by adding a name string for an applicable.
 */
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Applicables
{
  public interface IApplicableDescriptor : IDescriptor
  {
    string Name { get; }
  }
}
