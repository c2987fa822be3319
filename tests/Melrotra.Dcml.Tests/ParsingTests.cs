/*
 * Checks that the statement parsers read each block of the statement XML into the statement model.
 * The Blocks fragment is placed both into a CreateDocument and into an EditDocument. One loop can
 * then assert the same values through IStatement for both. A second test checks that the validator
 * rejects a statement without outputs. Many fields are joined into one expected string, so one
 * Assert.Equal covers them and a mismatch shows them all.
 */
namespace Melrotra.Dcml.Tests
{
    using System.Linq;
    using System.Xml.Linq;
    using Melrotra.Dcml.Parsing.CreateDocuments;
    using Melrotra.Dcml.Parsing.EditDocuments;
    using Melrotra.Dcml.Validation;
    using Melrotra.Documents.DataEndpoints.Bookmarks;
    using Melrotra.Documents.DataEndpoints.BuiltInDocumentProperties;
    using Melrotra.Documents.DataEndpoints.CustomDocumentProperties;
    using Melrotra.Documents.DataEndpoints.CustomXmlParts;
    using Melrotra.Documents.DataEndpoints.DocumentVariables;
    using Melrotra.Documents.Instruction;
    using Ninject;
    using Xunit;

    public class ParsingTests
    {
        /// <summary>Every block a statement can have; the EditDocument names its document instead of a template.</summary>
        private const string Blocks = @"
      <Language>de-CH</Language>
      <MasterPropertySets>
        <MasterPropertySet>
          <Id>set1</Id><Active/><SelectedForOutput/><Profile><Default/></Profile>
          <MasterProperties>
            <MasterProperty><Id>Contactperson</Id><Where>UID</Where><Is>123</Is>
              <Fields><Field><Name>Phone</Name><Value>044 123 45 67</Value></Field></Fields>
            </MasterProperty>
          </MasterProperties>
        </MasterPropertySet>
      </MasterPropertySets>
      <Contents>
        <Content>
          <Id>c1</Id><Bookmark>bm</Bookmark><Language>de-CH</Language>
          <ContentControls>
            <Picture><Tag>logo</Tag><BinaryData>iVBORw0KGgo=</BinaryData><Size><Scale><Width>50%</Width><Height>40%</Height></Scale></Size></Picture>
            <PlainText><Tag>t1</Tag><Text>Hello</Text></PlainText>
          </ContentControls>
        </Content>
      </Contents>
      <ContentControls><PlainText><Tag>t2</Tag><Text>World</Text></PlainText></ContentControls>
      <Bookmarks><Bookmark><Name>Name</Name><Text>Anna</Text></Bookmark></Bookmarks>
      <CustomDocumentProperties><CustomDocumentProperty><Name>Client</Name><Text>42</Text></CustomDocumentProperty></CustomDocumentProperties>
      <DocumentVariables><DocumentVariable><Name>Mode</Name><Text>draft</Text></DocumentVariable></DocumentVariables>
      <BuiltInDocumentProperties><BuiltInDocumentProperty><Name>Title</Name><Text>Letter</Text></BuiltInDocumentProperty></BuiltInDocumentProperties>
      <CustomXmlParts><CustomXmlPart><Namespace>urn:x</Namespace><XPath>/x/y</XPath><Value>z</Value></CustomXmlPart></CustomXmlParts>
      <Outputs>
        <Output>
          <View>Original</View>
          <Targets>
            <Target>
              <FileName>out.pdf</FileName>
              <FileFormatOptions>EmbedFullFonts=true</FileFormatOptions>
              <Delivery><Save><Path>%out%</Path><Open/></Save><Download/></Delivery>
            </Target>
          </Targets>
        </Output>
      </Outputs>";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own kernel.
        /// </summary>
        private readonly IKernel kernel = TestKernel.Create();

        [Fact]
        public void ParsesEveryBlockOfACreateDocumentAndAnEditDocumentStatement()
        {
            // The create parser is passed true as its flag; the edit parser takes none, and its
            // result is made read-only before the asserts.
            var create = kernel.Get<ICreateDocumentStatementParserFactory>().Create()
                .Parse(XElement.Parse($"<CreateDocument CustomId=\"doc-1\"><TemplateId>letter</TemplateId>{Blocks}</CreateDocument>"), true);
            var edit = kernel.Get<IEditDocumentStatementParserFactory>().Create()
                .Parse(XElement.Parse($"<EditDocument CustomId=\"doc-2\"><DocumentId>%shortcut%\\in.docx</DocumentId>{Blocks}</EditDocument>")).AsReadOnly();

            Assert.Equal("letter", create.Template);
            // The document id keeps %shortcut% as written: the parser leaves path shortcuts
            // unresolved.
            Assert.Equal("%shortcut%\\in.docx", (string)edit.DocumentToEdit);
            // CustomId is read from the statement's attribute, not from an element.
            Assert.Equal(new[] { "doc-1", "doc-2" }, new IStatement[] { create, edit }.Select(s => s.CustomId.Value));
            foreach (var statement in new IStatement[] { create, edit })
            {
                // de-CH becomes a culture whose Name gives back the same tag.
                Assert.Equal("de-CH", statement.Language.Value.CultureInfo.Name);

                var set = statement.MasterPropertySets.Single();
                var property = set.MasterProperties.Single();
                // In order: the set id, Active and SelectedForOutput (each present as an empty
                // element, which reads as True), then the property id, Where, Is and its one field
                // as Name=Value.
                Assert.Equal("set1 True True Contactperson UID 123 Phone=044 123 45 67",
                    $"{set.IdName} {set.Active} {set.SelectedForOutput} {property.IdName} {property.Where} {property.Is} {property.Fields.Single().Name}={property.Fields.Single().Value}");

                var content = statement.Contents.Single();
                var picture = content.Pictures.Single();
                // The scale values keep their percent sign, and the picture data stays the text
                // written in the XML.
                Assert.Equal("c1 bm logo iVBORw0KGgo= 50% 40% t1=Hello",
                    $"{content.Id} {content.Bookmark.Value} {picture.ContentControlTag} {picture.BinaryData} {picture.WidthScaleRation} {picture.HeightScaleRation} {content.PlainTexts.Single().ContentControlTag}={content.PlainTexts.Single().Text}");
                // Only t2 appears, so GetContentControls returns the statement-level controls and
                // leaves out the ones inside Content, such as t1.
                Assert.Equal("t2=World", string.Join(",", statement.GetContentControls<ContentPlainText>().Select(c => $"{c.ContentControlTag}={c.Text}")));

                // Each kind of data endpoint is found by its type, and casting Source to string
                // gives its text.
                Assert.Equal("Anna", (string)statement.GetDataEndpoints<Bookmark>().Single().Source);
                Assert.Equal("42", (string)statement.GetDataEndpoints<CustomDocumentProperty>().Single().Source);
                Assert.Equal("draft", (string)statement.GetDataEndpoints<DocumentVariable>().Single().Source);
                Assert.Equal("Letter", (string)statement.GetDataEndpoints<BuiltInDocumentProperty>().Single().Source);
                var customXmlPart = statement.GetDataEndpoints<CustomXmlPart>().Single();
                // A custom XML part is identified by its namespace and its XPath together, and its
                // value is the Source.
                Assert.Equal("urn:x /x/y z", $"{customXmlPart.Identifier.NamespaceName} {customXmlPart.Identifier.XPathExpression} {(string)customXmlPart.Source}");

                var view = statement.Outputs.Views.Single();
                Assert.Equal("Original", view.Name);
                var target = statement.Outputs.GetOutputTargets(view).Single();
                // FileFormat for out.pdf is pdf, while the format options stay as the raw text.
                Assert.Equal("out.pdf pdf EmbedFullFonts=true", $"{target.FileName} {target.FileFormat} {target.FileFormatOptions}");
                // Save carries its path and the Open flag as True. Download has no path, so its
                // path is empty and two spaces appear before False.
                Assert.Equal(new[] { "Save %out% True", "Download  False" },
                    target.OutputDeliveries.Select(d => $"{d.DeliveryMethod} {(string)d.FilePath} {d.Open}"));
            }
        }

        [Fact]
        public void AStatementWithoutOutputsFailsValidation()
        {
            var statement = kernel.Get<ICreateDocumentStatementParserFactory>().Create()
                .Parse(XElement.Parse("<CreateDocument><TemplateId>letter</TemplateId></CreateDocument>"), true);

            // Parsing a statement without Outputs does not throw; the validator is what rejects
            // it.
            Assert.False(kernel.Get<DcmlStatementValidator>().IsValid(statement));
        }
    }
}
