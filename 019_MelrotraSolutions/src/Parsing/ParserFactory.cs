using System;
using Ninject;
using Ninject.Syntax;
using Melrotra.Solutions.SolutionParts;

namespace Melrotra.Solutions.Parsing
{
    /// <summary>
    /// Resolves parsers by runtime type from the container.
    /// </summary>
    public class ParserFactory
    {
        private readonly IResolutionRoot resolutionRoot;

        public ParserFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        public virtual ISolutionPartParser Get(Type typeOfParser)
        {
            // Returns null if the resolved object is not an ISolutionPartParser.
            return this.resolutionRoot.Get(typeOfParser) as ISolutionPartParser;
        }
    }
}
