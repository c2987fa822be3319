/*
 * Ninject feature that contributes a single module, TextFunctionReplacerModule, which wires the
 * text function replacer and its factory.
 */
using Ninject.Features;
using Ninject.Modules;
using System.Collections.Generic;

namespace Melrotra.Functions.Replacing
{
    public class TextFunctionReplacerFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new TextFunctionReplacerModule();
            }
        }
    }
}
