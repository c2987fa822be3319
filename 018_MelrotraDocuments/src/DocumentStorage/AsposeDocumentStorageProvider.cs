/*
 * Stores formulas in Aspose.Words documents and merges data endpoint mappings from one document
 * into another. It builds every collaborator by hand instead of through the container. Storing
 * parses the formula text as XML and hands it to a custom XML part access under a fixed namespace.
 * Merging builds a reader for each document, runs the legacy mapping converter on the target,
 * combines the source's mappings into the target's and writes the result to the target. Each
 * factory call creates fresh instances, so calls share no state beyond the documents they wrap.
 */
namespace Melrotra.Documents.DocumentStorage
{
	using System.Collections.Generic;
	using System.Xml.Linq;
	using Aspose.Words;
	using global::Melrotra.Documents.DataEndpoints;
	using global::Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;
	using global::Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties.Mapping;
	using global::Melrotra.Documents.DataEndpoints.ContentControlTitles;
	using global::Melrotra.Documents.DataEndpoints.ContentControlTitles.Mapping;
	using global::Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
	using global::Melrotra.Documents.DataEndpoints.CustomDocumentProperties.Mapping;
	using global::Melrotra.Documents.DataEndpoints.CustomXmlParts;
	using global::Melrotra.Documents.DataEndpoints.CustomXmlParts.Mapping;
	using global::Melrotra.Documents.DataEndpoints.DocumentVariables;
	using global::Melrotra.Documents.DataEndpoints.DocumentVariables.Mapping;
	using global::Melrotra.Documents.DataEndpoints.Mapping.Converting;
	using global::Melrotra.Documents.DataEndpoints.Mapping.Reading;
	using global::Melrotra.Documents.DataEndpoints.Mappings;
	using global::Melrotra.Documents.DataEndpoints.Mappings.Compatibility;
	using global::Melrotra.Documents.DataEndpoints.MasterProperties.Mapping;
	using global::Melrotra.Documents.DataEndpoints.Bookmarks.Mapping;
	using global::Melrotra.Documents.DataEndpoints.Bookmarks;
	using global::Melrotra.Documents.DataEndpoints.MasterProperties;
	using global::Melrotra.Documents.DataEndpoints.SharePointMetadata;
	using global::Melrotra.Documents.DataEndpoints.SharePointMetadata.Mapping;
	using global::Melrotra.Documents.Pictures.DocumentConfigurations;
	using Bookmark = global::Melrotra.Documents.DataEndpoints.Bookmarks.Bookmark;

	public class AsposeDocumentStorageProvider : IAsposeDocumentStorageProvider
	{
		/// <summary>
		/// A new storer is created per call, so nothing carries over between documents.
		/// </summary>
		public void StoreFormulas(Document document, string formula)
		{
			var storer = new FormulasStorer(document);
			storer.Store(formula);
		}

		/// <summary>
		/// Only the target gets a converter and a writer; the source is passed only to a reader.
		/// </summary>
		public void MergeFormulas(Document sourceDocument, Document targetDocument)
		{
			var merger = new FormulasMerger(sourceDocument, targetDocument);
			merger.Merge();
		}

		/// <summary>
		/// Wraps one document with a custom XML part access that is given a ZipXElementCompressor.
		/// </summary>
		private class FormulasStorer
		{
			private readonly AsposeDocumentCustomXmlPartAccess customXmlPartAccess;

			private readonly Document document;

			public FormulasStorer(Document document)
			{
				this.document = document;
				var xElementCompressor = new ZipXElementCompressor();
				// The dependency is a lambda over this.document, so the access always resolves the
				// document this storer was built for.
				this.customXmlPartAccess = new AsposeDocumentCustomXmlPartAccess(
					new RuntimeContainerDependency<Document>(() => this.document),
					xElementCompressor);
			}

			public void Store(string formulas)
			{
				// XElement.Parse throws on empty or malformed text and on text with more than one
				// root element. In those cases Store is never reached and nothing is written.
				this.customXmlPartAccess.Store(XElement.Parse(formulas), (XNamespace)"http://schemas.melrotra.com/Formulas");
			}
		}

		/// <summary>
		/// Holds the two documents; the static factories below build the readers, the converter and
		/// the writer per document.
		/// </summary>
		private class FormulasMerger
		{
			private readonly Document source;

			private readonly Document target;

			public FormulasMerger(Document source, Document target)
			{
				this.source = source;
				this.target = target;
			}

			public void Merge()
			{
				// Both readers are created before conversion, but the target reader's Read runs
				// only after Convert, so it reads the target as the converter left it.
				var sourceReader = CreateDataEndpointMappingReader(this.source);
				var targetReader = CreateDataEndpointMappingReader(this.target);

				//Convert legacy mappings
				CreateDataEndpointMappingConverter(this.target).Convert();

				// The target's mappings form the base collection, and MergeMappings adds the
				// source's mappings to it.
				var mergedMapping = new DataEndpointMappings(targetReader.Read());
				var conditionalMappingsOfSource = sourceReader.Read();
				mergedMapping.MergeMappings(conditionalMappingsOfSource);

				//Store merged mappings
				CreateDataEndpointMappingWriter(this.target).Write(mergedMapping);
			}

			/// <summary>
			/// Builds a converter for one document. It takes a legacy reader made from eight
			/// per-kind legacy readers and a configuration variable reader, plus a mapping writer
			/// and a custom XML part access, all bound to the same document.
			/// </summary>
			private static DataEndpointMappingStorageConverter CreateDataEndpointMappingConverter(Document document)
			{
				// This list repeats the one in CreateDataEndpointMappingReader, so adding or
				// removing an endpoint kind means editing both.
				var legacyDataEndpointMappingsDocumentConfigurationReaders = new List<ILegacyDataEndpointMappingsDocumentConfigurationReader>
				{
					new LegacyBookmarkMappingDocumentConfigurationReader(),
					new LegacyBuiltInDocumentPropertyMappingDocumentConfigurationReader(),
					new LegacyContentControlTitleMappingDocumentConfigurationReader(),
					new LegacyCustomDocumentPropertyMappingDocumentConfigurationReader(),
					new LegacyCustomXmlPartMappingDocumentConfigurationReader(),
					new LegacyDocumentVariableMappingDocumentConfigurationReader(),
					new LegacyMasterPropertyMappingDocumentConfigurationReader(),
					new LegacySharePointMetadataMappingDocumentConfigurationReader()
				};

				return
					new DataEndpointMappingStorageConverter(
						new LegacyDataEndpointMappingsFromDocumentConfigurationReader(
							legacyDataEndpointMappingsDocumentConfigurationReaders,
							new AsposeDocumentConfigurationVariableReader(
								new RuntimeContainerDependency<Document>(() => document))),
						CreateDataEndpointMappingWriter(document),
						CreateDocumentCustomXmlPartAccess(document));
			}

			/// <summary>
			/// The reader gets two sources for the same document: mappings kept in a custom XML
			/// part and legacy mappings read through the configuration variable reader.
			/// </summary>
			private static DataEndpointMappingReader CreateDataEndpointMappingReader(Document document)
			{
				var legacyDataEndpointMappingsDocumentConfigurationReaders = new List<ILegacyDataEndpointMappingsDocumentConfigurationReader>
				{
					new LegacyBookmarkMappingDocumentConfigurationReader(),
					new LegacyBuiltInDocumentPropertyMappingDocumentConfigurationReader(),
					new LegacyContentControlTitleMappingDocumentConfigurationReader(),
					new LegacyCustomDocumentPropertyMappingDocumentConfigurationReader(),
					new LegacyCustomXmlPartMappingDocumentConfigurationReader(),
					new LegacyDocumentVariableMappingDocumentConfigurationReader(),
					new LegacyMasterPropertyMappingDocumentConfigurationReader(),
					new LegacySharePointMetadataMappingDocumentConfigurationReader()
				};

				return
					new DataEndpointMappingReader(
						CreateDataEndpointMappingsFromCustomXmlPartReader(),
						CreateDocumentCustomXmlPartAccess(document),
						new LegacyDataEndpointMappingsFromDocumentConfigurationReader(
							legacyDataEndpointMappingsDocumentConfigurationReaders,
							new AsposeDocumentConfigurationVariableReader(
								new RuntimeContainerDependency<Document>(() => document))));
			}

			/// <summary>
			/// One element creator per endpoint kind pairs the endpoint type with its identifier
			/// type and descriptor. Custom XML parts use an XPath identifier, master properties
			/// their own identifier type, and the other six kinds a name identifier.
			/// </summary>
			private static IDataEndpointMappingWriter CreateDataEndpointMappingWriter(Document document)
			{
				// Each entry has a counterpart with the same type arguments and descriptor in the
				// reader list of CreateDataEndpointMappingsFromCustomXmlPartReader, so change the
				// two lists together.
				var conditionalDataEndpointMappingElementCreators = new List<IConditionalDataEndpointMappingElementCreator>
				{
					new ConditionalDataEndpointMappingElementCreator<Bookmark, NameDataEndpointIdentifier, BookmarkMappingInCustomXmlPartDescriptor>(new BookmarkMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingElementCreator<BuiltInDocumentProperty, NameDataEndpointIdentifier, BuiltInDocumentPropertyMappingInCustomXmlPartDescriptor>(new BuiltInDocumentPropertyMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingElementCreator<ContentControlTitle, NameDataEndpointIdentifier, ContentControlTitleMappingInCustomXmlPartDescriptor>(new ContentControlTitleMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingElementCreator<CustomDocumentProperty, NameDataEndpointIdentifier, CustomDocumentPropertyMappingInCustomXmlPartDescriptor>(new CustomDocumentPropertyMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingElementCreator<CustomXmlPart, XPathDataEndpointIdentifier, CustomXmlPartMappingInCustomXmlPartDescriptor>(new CustomXmlPartMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingElementCreator<DocumentVariable, NameDataEndpointIdentifier, DocumentVariableMappingInCustomXmlPartDescriptor>(new DocumentVariableMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingElementCreator<MasterProperty, MasterPropertyDataEndpointIdentifier, MasterPropertyMappingInCustomXmlPartDescriptor>(new MasterPropertyMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingElementCreator<SharePointMetadata, NameDataEndpointIdentifier, SharePointMetadataMappingInCustomXmlPartDescriptor>(new SharePointMetadataMappingInCustomXmlPartDescriptor())
				};
				return
					new DataEndpointMappingWriter(conditionalDataEndpointMappingElementCreators, CreateDocumentCustomXmlPartAccess(document));
			}

			/// <summary>
			/// Takes no document; CreateDataEndpointMappingReader supplies the document separately
			/// through a custom XML part access.
			/// </summary>
			private static DataEndpointMappingsFromCustomXmlPartReader CreateDataEndpointMappingsFromCustomXmlPartReader()
			{
				var conditionalDataEndpointMappingReaders = new List<IConditionalDataEndpointMappingReader>
				{
					new ConditionalDataEndpointMappingReader<Bookmark,NameDataEndpointIdentifier, BookmarkMappingInCustomXmlPartDescriptor>(new BookmarkMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingReader<BuiltInDocumentProperty, NameDataEndpointIdentifier, BuiltInDocumentPropertyMappingInCustomXmlPartDescriptor>(new BuiltInDocumentPropertyMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingReader<ContentControlTitle, NameDataEndpointIdentifier, ContentControlTitleMappingInCustomXmlPartDescriptor>(new ContentControlTitleMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingReader<CustomDocumentProperty, NameDataEndpointIdentifier, CustomDocumentPropertyMappingInCustomXmlPartDescriptor>(new CustomDocumentPropertyMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingReader<CustomXmlPart, XPathDataEndpointIdentifier, CustomXmlPartMappingInCustomXmlPartDescriptor>(new CustomXmlPartMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingReader<DocumentVariable, NameDataEndpointIdentifier, DocumentVariableMappingInCustomXmlPartDescriptor>(new DocumentVariableMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingReader<MasterProperty, MasterPropertyDataEndpointIdentifier, MasterPropertyMappingInCustomXmlPartDescriptor>(new MasterPropertyMappingInCustomXmlPartDescriptor()),
					new ConditionalDataEndpointMappingReader<SharePointMetadata, NameDataEndpointIdentifier, SharePointMetadataMappingInCustomXmlPartDescriptor>(new SharePointMetadataMappingInCustomXmlPartDescriptor())
				};
				return
					new DataEndpointMappingsFromCustomXmlPartReader(conditionalDataEndpointMappingReaders);
			}

			/// <summary>
			/// Each call returns a new access with its own compressor, so the reader, the converter
			/// and the writer for one document each hold separate instances over it.
			/// </summary>
			private static AsposeDocumentCustomXmlPartAccess CreateDocumentCustomXmlPartAccess(Document document)
			{
				return
					new AsposeDocumentCustomXmlPartAccess(
						new RuntimeContainerDependency<Document>(() => document),
						new ZipXElementCompressor());
			}
		}
	}
}
