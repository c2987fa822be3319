/*
 * Transforms the OSC files of an input folder into an output folder.
 */
using Appccelerate.IO;

namespace Melrotra.DcmlTransformer.Transforming
{
    public interface ITransformer
    {
        void Transform(AbsoluteFolderPath inputFolder, AbsoluteFolderPath outputFolder);
    }
}
