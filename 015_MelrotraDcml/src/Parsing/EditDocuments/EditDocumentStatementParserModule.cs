/*
 * Configures Ninject to build edit-document statement parsers, their generated factory and the
 * eleven parsing steps they run, all in transient scope. The steps match those of the
 * create-document module, except that DocumentToEditParsingStep stands where TemplateParsingStep
 * is, right after CustomIdParsingStep. Every other step class, including OutputParsingStep, is
 * bound for both statement kinds.
 */
using Ninject.Extensions.Factory;
using Ninject.Modules;
using Melrotra.Dcml.Instruction.EditDocuments;
using Melrotra.Dcml.Languages.Instruction;
using Melrotra.Dcml.DataEndpoints.BuiltInDocumentProperties;
using Melrotra.Dcml.DataEndpoints.Bookmarks;
using Melrotra.Dcml.DataEndpoints.CustomDocumentProperties;
using Melrotra.Dcml.DataEndpoints.CustomXmlParts;
using Melrotra.Dcml.DataEndpoints.DocumentVariables;
using Melrotra.Dcml.MasterProperties.Instruction;
using Melrotra.Dcml.Outputs;
using Melrotra.Dcml.SmartContents;

namespace Melrotra.Dcml.Parsing.EditDocuments
{
    public class EditDocumentStatementParserModule : NinjectModule
    {
        public override void Load()
        {
            // The factory implementation is generated from the interface by
            // Ninject.Extensions.Factory.
            this.Bind<IEditDocumentStatementParserFactory>().ToFactory().InTransientScope();
            this.Bind<IEditDocumentStatementParser>().To<EditDocumentStatementParser>().InTransientScope();
            // All steps share one interface, so the parser receives them as one sequence in
            // binding order. Parse runs them in that order on one statement, and a later step may
            // overwrite what an earlier one set.
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<CustomIdParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<DocumentToEditParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<MasterPropertySetsParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<LanguageParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<ContentsParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<BookmarksParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<CustomDocumentPropertiesParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<DocumentVariablesParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<BuiltInDocumentPropertiesParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<CustomXmlPartsParsingStep>().InTransientScope();
            this.Bind<IStatementParsingStep<IModifiableEditDocumentStatement>>().To<OutputParsingStep>().InTransientScope();
        }
    }
}
