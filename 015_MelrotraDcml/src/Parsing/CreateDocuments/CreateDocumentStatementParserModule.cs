/*
 * Configures Ninject to build create-document statement parsers: a generated factory, the parser
 * itself and the eleven parsing steps it runs. Every step is bound to the same interface, so the
 * parser's IEnumerable constructor argument receives all of them, in the order of these bindings.
 * Transient scope gives each resolved parser fresh step instances.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.Instruction.CreateDocuments;
using Melrotra.Dcml.Languages.Instruction;
using Melrotra.Dcml.Templates;
using Melrotra.Dcml.DataEndpoints.BuiltInDocumentProperties;
using Melrotra.Dcml.DataEndpoints.Bookmarks;
using Melrotra.Dcml.DataEndpoints.CustomDocumentProperties;
using Melrotra.Dcml.DataEndpoints.CustomXmlParts;
using Melrotra.Dcml.DataEndpoints.DocumentVariables;
using Melrotra.Dcml.MasterProperties.Instruction;
using Melrotra.Dcml.Outputs;
using Melrotra.Dcml.SmartContents;

namespace Melrotra.Dcml.Parsing.CreateDocuments
{
    public class CreateDocumentStatementParserModule : NinjectModule
    {
        public override void Load()
        {
            // ToFactory generates the factory implementation from the interface, so no factory
            // class is written by hand.
            this.Bind<ICreateDocumentStatementParserFactory>().ToFactory().InTransientScope();
            this.Bind<ICreateDocumentStatementParser>().To<CreateDocumentStatementParser>().InTransientScope();
            // Binding order is execution order. Moving a binding changes which values a step finds
            // already set on the statement, and which later steps may overwrite them.
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<CustomIdParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<TemplateParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<MasterPropertySetsParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<LanguageParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<ContentsParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<BookmarksParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<CustomDocumentPropertiesParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<DocumentVariablesParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<BuiltInDocumentPropertiesParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<CustomXmlPartsParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableCreateDocumentStatement>>().To<OutputParsingStep>().InTransientScope();
        }
    }
}
