/*
 * Returns an IApplicable for an applicable name that the caller treats as unknown, given as a
 * string.
 */
namespace Melrotra.Documents.DocumentFunctions.Applicables
{
  public interface IUnknownApplicableFactory
  {
    IApplicable GetUnknownApplicable(string unknownApplicableName);
  }
}
