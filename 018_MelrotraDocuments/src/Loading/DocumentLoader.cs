/*
 * Loads a document from a shortcut path and announces the result on the event broker. The path is
 * resolved to an absolute file path, the file is loaded from the file system and passed to the
 * Aspose loader. Success raises an ok event. Any exception raises an error event for the same path
 * and is then rethrown.
 */
namespace Melrotra.Documents.Loading
{
	using System;
	using Appccelerate.EventBroker;
	using Appccelerate.IO;
	using global::Melrotra.Documents.Reporting;
	using global::Melrotra.IO;
	using global::Melrotra.IO.PathResolving.Resolving;

	public class DocumentLoader : IDocumentLoader
	{
		private readonly AsposeDocumentLoader asposeDocumentLoader;

		private readonly IFileSystem fileSystem;

		private readonly IPathResolver pathResolver;

		private readonly StatementMetadata statementMetadata;

		public DocumentLoader(
			AsposeDocumentLoader asposeDocumentLoader,
			IFileSystem fileSystem,
			IPathResolver pathResolver,
			StatementMetadata statementMetadata)
		{
			this.asposeDocumentLoader = asposeDocumentLoader;
			this.fileSystem = fileSystem;
			this.pathResolver = pathResolver;
			this.statementMetadata = statementMetadata;
		}

		/// <summary>
		/// Starts with an empty handler, so raising the event needs no null check even with no
		/// subscribers.
		/// </summary>
		[EventPublication("topic://StatementProcessingEventOccurred")]
		public event EventHandler<StatementProcessingEventArgs> DocumentLoaded = (e, s) => { };

		public Aspose.Words.Document Load(ShortcutPath path)
		{
			try
			{
				var resolveResult = this.pathResolver.Resolve((string)path);

				var file = this.fileSystem.LoadFrom(resolveResult.ResolvedPath.AsAbsoluteFilePath);

				var document = this.asposeDocumentLoader.LoadFrom(file);

				this.ReportDocumentLoaded(SourceLoadedProcessingEvent.CreateOk((string)path));

				return document;
			}
			catch (Exception)
			{
				this.ReportDocumentLoaded(SourceLoadedProcessingEvent.CreateError((string)path));

				// A bare throw keeps the original exception and its stack trace for the caller
				// after the error has been reported.
				throw;
			}
		}

		private void ReportDocumentLoaded(IStatementProcessingEvent sourceLoadedProcessingEvent)
		{
			// The sender is null; subscribers get the statement metadata passed at construction
			// together with the event.
			this.DocumentLoaded(null, new StatementProcessingEventArgs(this.statementMetadata, sourceLoadedProcessingEvent));
		}
	}
}
