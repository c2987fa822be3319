/*
 * Groups the statement-parsing Ninject modules into one feature: the create-document parser
 * module, the edit-document parser module and the logger module, yielded afresh each time Modules
 * is enumerated.
 */
using System.Collections.Generic;
using Ninject.Features;
using Ninject.Modules;
using Melrotra.Dcml.Parsing.CreateDocuments;
using Melrotra.Dcml.Parsing.EditDocuments;
using Melrotra.Logging;

namespace Melrotra.Dcml.Parsing
{
    public class StatementParserFeature : Feature
    {
        public override IEnumerable<INinjectModule> Modules
        {
            get
            {
                yield return new CreateDocumentStatementParserModule();
                yield return new EditDocumentStatementParserModule();
                yield return new LoggerModule();
            }
        }
    }
}
