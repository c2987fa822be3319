/*
 * Groups the Ninject modules for the instruction function replacer: its own bindings, logging, and
 * one module per function it can evaluate. These cover XmlPrologue, And, Or, six comparison
 * operators, If, Ampersand, Block and the XPath count, value, loop and loop-value functions.
 * Loading this feature registers all of them together, so a function module left out of this list
 * is not registered through it.
 */
using System.Collections.Generic;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XmlPrologue;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathCount;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoopValues;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathLoops;
using Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.XPathValues;
using Melrotra.Functions.And;
using Melrotra.Functions.Ampersand;
using Melrotra.Functions.Block;
using Melrotra.Functions.Equality;
using Melrotra.Functions.GreaterThan;
using Melrotra.Functions.GreaterThanOrEqual;
using Melrotra.Functions.If;
using Melrotra.Functions.Inequality;
using Melrotra.Functions.LessThan;
using Melrotra.Functions.LessThanOrEqual;
using Melrotra.Functions.Or;
using Melrotra.Logging;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions.Replacing
{
    public class InstructionFunctionReplacerFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                // Binds the replacer, its parser and grammar, and the LoopData shared within one
                // replacer.
                yield return new InstructionFunctionReplacerModule();
                yield return new LoggerModule();
                
                // XmlPrologueFunctionModule binds its descriptor without a feature condition,
                // unlike XPathCountFunctionModule.
                yield return new XmlPrologueFunctionModule();

                yield return new OrFunctionModule();
                yield return new AndFunctionModule();
                yield return new InequalityOperatorModule();
                yield return new GreaterThanOrEqualOperatorModule();
                yield return new GreaterThanOperatorModule();
                yield return new LessThanOperatorModule();
                yield return new LessThanOrEqualOperatorModule();
                yield return new EqualityOperatorModule();
                yield return new IfFunctionModule();
                yield return new XPathCountFunctionModule();

                yield return new AmpersandFunctionModule();
                yield return new XPathLoopValueFunctionModule();
                yield return new XPathLoopFunctionModule();
                yield return new XPathValueFunctionModule();
                yield return new BlockFunctionModule();
            }
        }
    }
}
