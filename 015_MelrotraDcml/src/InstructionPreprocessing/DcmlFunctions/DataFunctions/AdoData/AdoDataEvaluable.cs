using System.Linq;
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData
{
    /// <summary>
    /// Runs AdoData(provider, connectionString, selectQuery) and yields the rows as the XML of the
    /// filled data set, e.g. &lt;NewDataSet&gt;&lt;Table&gt;&lt;Name&gt;…&lt;/Name&gt;&lt;/Table&gt;&lt;/NewDataSet&gt;.
    /// </summary>
    public class AdoDataEvaluable : Function, IEvaluable
    {
        private readonly IAdoConnection adoConnection;

        public AdoDataEvaluable(IAdoConnection adoConnection)
        {
            this.adoConnection = adoConnection;
        }

        public string Evaluate()
        {
            var arguments = Arguments.Select(argument => argument.Evaluate()).ToList();
            return adoConnection.Execute(arguments[0], arguments[1], arguments[2]).GetXml();
        }
    }
}
