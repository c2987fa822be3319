/*
 * Describes one output file by name, format and format options, and collects the deliveries added
 * for it in the order they are added.
 */
using System.Collections.Generic;

namespace Melrotra.Documents.Instruction.OutputInstructions
{
  public class OutputTarget
  {
    private readonly List<OutputDelivery> outputDeliveries;

    public OutputTarget(string fileName, string fileFormat, string fileFormatOptions)
    {
      FileName = fileName;
      FileFormat = fileFormat;
      FileFormatOptions = fileFormatOptions;
      outputDeliveries = new List<OutputDelivery>();
    }

    public virtual string FileName { get; private set; }
    public virtual string FileFormat { get; private set; }
    public virtual string FileFormatOptions { get; private set; }
    /// <summary>
    /// The read-only collection is the live list, so deliveries added later by AddDelivery show
    /// through it.
    /// </summary>
    public virtual IReadOnlyCollection<OutputDelivery> OutputDeliveries => outputDeliveries;

    public virtual void AddDelivery(OutputDelivery delivery)
    {
      outputDeliveries.Add(delivery);
    }
  }
}
