/*
 * Keeps one current element per loop id. A loop evaluable publishes the element of each iteration
 * here, and loop-value evaluables read it back by id. Writing an existing id replaces its entry,
 * and an unknown id reads as null.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions
{
    public class LoopData : ILoopData, IModifiableLoopData
    {
        private readonly Dictionary<string, XElement> dataDictionary;

        public LoopData()
        {
            dataDictionary = new Dictionary<string, XElement>();
        }

        public XElement GetDataForId(string id)
        {
            if (!dataDictionary.ContainsKey(id))
            {
                return null;
            }
            return dataDictionary[id];
        }

        public void AddOrReplace(string id, XElement data)
        {
            dataDictionary[id] = data;
        }
    }
}
