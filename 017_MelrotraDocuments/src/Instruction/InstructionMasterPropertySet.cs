/*
 * Holds one master property set's id name, its Active and SelectedForOutput flags, and the master
 * properties added to it after construction.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.Instruction
{
  public class InstructionMasterPropertySet
  {
    private readonly List<InstructionMasterProperty> masterProperties;

    public InstructionMasterPropertySet(string idName, bool active, bool selectedForOutput)
    {
      IdName = idName;
      Active = active;
      SelectedForOutput = selectedForOutput;
      masterProperties = new List<InstructionMasterProperty>();
    }

    public virtual string IdName { get; private set; }
    public virtual bool Active { get; private set; }
    public virtual bool SelectedForOutput { get; private set; }
    /// <summary>
    /// The sequence is the live list. Properties added later appear through a reference taken
    /// earlier, and adding while enumerating makes the list's enumerator throw
    /// InvalidOperationException.
    /// </summary>
    public virtual IEnumerable<InstructionMasterProperty> MasterProperties => masterProperties;

    public virtual void AddMasterProperty(InstructionMasterProperty instructionMasterProperty)
    {
      masterProperties.Add(instructionMasterProperty);
    }
  }
}
