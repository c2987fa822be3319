/*
 * Splits loop data into a read side that looks up an XElement by id and a write side that stores
 * one.
 */
using System.Xml.Linq;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions
{
    public interface ILoopData
    {
        XElement GetDataForId(string id);
    }

    public interface IModifiableLoopData
    {
        /// <summary>
        /// A repeated id replaces the stored element instead of adding a second.
        /// </summary>
        void AddOrReplace(string id, XElement data);
    }
}
