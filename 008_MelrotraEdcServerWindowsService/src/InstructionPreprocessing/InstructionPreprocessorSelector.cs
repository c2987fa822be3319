/*
 * Picks the instruction preprocessor for an order's format: "osc" and "dcml" get a preprocessor
 * from the factory, and any other format gives a not-selected result instead of an exception. Only
 * the dcml preprocessor receives the environment folder and shortcuts passed to this call, plus
 * the ADO connection held since construction.
 */
using Melrotra.Dcml.InstructionPreprocessing;
using Melrotra.IO;
using Melrotra.IO.PathResolving;

namespace Melrotra.EdcServer.WindowsService.InstructionPreprocessing
{
	public class InstructionPreprocessorSelector
	{
		private readonly IInstructionPreprocessorFactory instructionPreprocessorFactory;
		private readonly Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData.IAdoConnection adoConnection;

		public InstructionPreprocessorSelector(IInstructionPreprocessorFactory instructionPreprocessorFactory, Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions.AdoData.IAdoConnection adoConnection)
		{
			this.instructionPreprocessorFactory = instructionPreprocessorFactory;
			this.adoConnection = adoConnection;
		}

		public virtual PreprocessorSelectionResult Select(string format, IEnvironmentFolder environmentFolder, CustomShortcuts customShortcuts)
		{
			// Lowercasing lets "OSC" or "Dcml" match too; a null format throws here before any
			// case is compared.
			switch (format.ToLowerInvariant())
			{
				case "osc":
					return PreprocessorSelectionResult.CreateSelected(this.instructionPreprocessorFactory.GetOscPreprocessor());
				case "dcml":
					return PreprocessorSelectionResult.CreateSelected(this.instructionPreprocessorFactory.GetDcmlPreprocessor(environmentFolder, customShortcuts, this.adoConnection));
			}

			// Unknown formats are reported back, so the caller decides how to reject the order.
			return PreprocessorSelectionResult.CreateNotSelected();
		}
	}
}
