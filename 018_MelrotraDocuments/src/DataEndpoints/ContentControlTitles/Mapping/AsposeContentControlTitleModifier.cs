/*
 * Sets the title of each content control whose tag matches the identifier's name, asking a
 * callback for each control's value with the page setup of that control's section. No processing
 * events are published. A tag with no match is only logged.
 */
namespace Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping;

using System;
using System.Linq;

using Aspose.Words;
using Aspose.Words.Markup;

using Melrotra.Documents.SectionFormats;

public class AsposeContentControlTitleModifier : IValueCallbackDataEndpointModifier<NameDataEndpointIdentifier>
{
	private readonly RuntimeContainerDependency<Document> document;
	private readonly AsposeSectionFormatReader asposeSectionFormatReader;
	private readonly Logging.ILogger logger;

	public AsposeContentControlTitleModifier(
		RuntimeContainerDependency<Document> document,
		AsposeSectionFormatReader asposeSectionFormatReader,
		Logging.ILogger logger)
	{
		this.document = document;
		this.asposeSectionFormatReader = asposeSectionFormatReader;
		this.logger = logger;
	}

	public void Update(NameDataEndpointIdentifier identifier, Func<SectionFormat, Mappings.EvaluationResult> valueCallback)
	{
		var tag = identifier.Name;
		// isDeep searches the whole node tree, and EqualsIgnoringCaseCultureInvariant does the tag
		// match. ToList fixes the list of candidates before any title is changed.
		var contentControlCandidates = document.Value.GetChildNodes(NodeType.StructuredDocumentTag, isDeep: true).Cast<StructuredDocumentTag>().Where(contentControl => contentControl.Tag.EqualsIgnoringCaseCultureInvariant(tag)).ToList();
		if (contentControlCandidates.Any() is false)
		{
			logger.LogContentControlWithTagDoesNotExist(tag);
			return;
		}

		foreach (var contentControl in contentControlCandidates)
		{
			// The callback runs once per control, so controls in sections with different page
			// setups may get different values. A result that is not evaluated leaves that
			// control's title untouched.
			var valueResult = valueCallback.Invoke(this.GetSectionFormat(contentControl));
			if (valueResult.Evaluated)
			{
				contentControl.Title = valueResult.Value;
			}
		}
	}

	private SectionFormat GetSectionFormat(StructuredDocumentTag contentControl)
	{
		var section = (Section)contentControl.GetAncestor(NodeType.Section);
		return this.asposeSectionFormatReader.Read(section.PageSetup);
	}
}
