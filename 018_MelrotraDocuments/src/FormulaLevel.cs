/*
 * Defines two formula levels numbered 1 and 2, so the enum's default value 0 has no name.
 */
namespace Melrotra.Documents
{
  public enum FormulaLevel { Type1 = 1, Type2 = 2 }
}
