/*
 * Describes how one output is delivered: a shortcut file path, a delivery method string, whether
 * to open the result, and whether to open it in saved state, which is true unless the caller
 * passes false.
 */
using Appccelerate.IO;

namespace Melrotra.Documents.Instruction.OutputInstructions
{
    public class OutputDelivery
    {
        public OutputDelivery(ShortcutPath filePath, string deliveryMethod, bool open, bool openInSavedState = true)
        {
            FilePath = filePath;
            DeliveryMethod = deliveryMethod;
            Open = open;
            OpenInSavedState = openInSavedState;
        }

        public bool Open { get; private set; }

        public ShortcutPath FilePath { get; private set; }

        public string DeliveryMethod { get; private set; }

        public bool OpenInSavedState { get; private set; }
    }
}
