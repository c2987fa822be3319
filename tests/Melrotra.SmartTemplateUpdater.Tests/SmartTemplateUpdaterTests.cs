/*
 * Tests the smart template updater feature through its view models, which are resolved from a
 * MelrotraKernel with the feature's modules loaded. Each test writes packages into its own random
 * temporary folder: master templates (.owt) and smart templates (.ows) as zips, then a
 * Solution.owp whose chooser roots are subfolders. It opens that solution through
 * OpenSolutionViewModel. The tests check the master template tree, the smart template lists and
 * the messages, or run an update and read the saved .ows back. Update starts the run through the
 * function buttons and blocks until button toggles and message changes show the run has ended.
 */
namespace Melrotra.SmartTemplateUpdater.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Xml.Linq;
    using DocumentFormat.OpenXml.Wordprocessing;
    using Ionic.Zip;
    using Melrotra.SmartTemplateUpdater.FunctionButtons;
    using Melrotra.SmartTemplateUpdater.MasterTemplates;
    using Melrotra.SmartTemplateUpdater.Messages;
    using Melrotra.SmartTemplateUpdater.OpenSolution;
    using Melrotra.SmartTemplateUpdater.SmartTemplates;
    using Melrotra.Tests;
    using Ninject;
    using Ninject.Features;
    using Xunit;

    public class SmartTemplateUpdaterTests
    {
        /// <summary>
        /// A new random folder per test, so the chooser roots of different tests never see each
        /// other's files.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly IKernel kernel = new MelrotraKernel();
        private readonly OpenSolutionViewModel openSolution;
        private readonly MasterTemplatesViewModel masterTemplates;
        private readonly SmartTemplatesViewModel smartTemplates;
        private readonly MessagesViewModel messages;
        private readonly FunctionButtonsHostModel functionButtons;

        public SmartTemplateUpdaterTests()
        {
            // Registers the feature's bindings so the view models and host models below resolve in
            // this kernel.
            new FeatureModuleLoader(kernel).Load(new SmartTemplateUpdaterFeature());

            // In the shell's order: OpenSolution first, so the template commands are set when SmartTemplatesViewModel copies them.
            openSolution = kernel.Get<OpenSolutionViewModel>();
            masterTemplates = kernel.Get<MasterTemplatesViewModel>();
            smartTemplates = kernel.Get<SmartTemplatesViewModel>();
            messages = kernel.Get<MessagesViewModel>();
            functionButtons = kernel.Get<FunctionButtonsHostModel>();
        }

        /// <summary>
        /// The tree has a single root, named after the solution's IDName; Single throws if there is
        /// none or more than one.
        /// </summary>
        private MasterTemplateModel Root => masterTemplates.MasterTemplateList.Single();

        private string Write(string relativePath, byte[] content)
        {
            var path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>
        /// A master package whose Templ.dot defines the MasterHeading style and an A4 landscape
        /// section, plus an empty 1.0.ver entry.
        /// </summary>
        private string Master(string relativePath) => Write(relativePath, TestPackages.Package(
            ("Templ.dot", TestTemplates.Word(TestTemplates.ContentParagraph("MasterHeading", "Content") + TestTemplates.LandscapeA4, "MasterHeading", true)),
            ("1.0.ver", new byte[0])));

        /// <summary>
        /// A smart package whose Props.xml names the master template and a language 1031 titled
        /// Brief, with one Body bookmark and matching content and template documents.
        /// </summary>
        private string Smart(string relativePath, string masterTemplate) => Write(relativePath, TestPackages.Package(
            ("Props.xml", Encoding.UTF8.GetBytes($"<TemplProps MasterTemplate=\"{masterTemplate}\"><Language LangID=\"1031\" Title=\"Brief\"/></TemplProps>")),
            ("Bm.xml", Encoding.UTF8.GetBytes("<Bookmarks><Bookmark Name=\"Body\"/></Bookmarks>")),
            ("Content/1031.doc", TestTemplates.Word(TestTemplates.ContentParagraph("Body", "Dear customer"), "Body", false)),
            ("Templates/1031.dot", TestTemplates.Word(TestTemplates.ContentParagraph("Body", "Dear customer"), "Body", false)),
            ("1.0.ver", new byte[0])));

        /// <summary>Opens a solution whose chooser roots are the given folders below the test folder.</summary>
        private void OpenSolution(params string[] chooserRoots)
        {
            // Each item locates its entry by Path, the test folder, and Filename, the given name;
            // so a chooser root named Letters is folder/Letters, and its label is "Letters label".
            string DataItem(string type, string name) =>
                $"<DataItem uid=\"{name}\"><Type Name=\"{type}\"/><IDName>{name}</IDName><Label>{name} label</Label><Location Type=\"1\" Path=\"{folder}\" Filename=\"{name}\"/></DataItem>";
            var solution = Write("Solution.owp", Encoding.UTF8.GetBytes("<DataDefinitionTable><IDName>Demo</IDName>" + DataItem("OawDatabase", "Language")
                + string.Concat(chooserRoots.Select(x => DataItem("OawChooserRoot", x))) + "</DataDefinitionTable>"));
            openSolution.OpenSolutionFile(solution);
        }

        /// <summary>Starts the update of the listed smart templates and waits until the buttons are enabled again and the closing message is set.</summary>
        private void Update()
        {
            // The buttons toggle once when the run starts and once when it ends; the first message
            // change after the second toggle is the closing message, which releases the wait.
            var toggles = 0;
            using (var done = new ManualResetEventSlim())
            {
                functionButtons.Toggle += (sender, args) => toggles++;
                kernel.Get<MessagesHostModel>().Changed += (sender, args) =>
                {
                    if (toggles == 2)
                    {
                        done.Set();
                    }
                };
                functionButtons.Update();
                // Fails the test if the run has not ended within two minutes, instead of hanging.
                Assert.True(done.Wait(TimeSpan.FromMinutes(2)));
            }
        }

        [Fact]
        public void LoadsTheTemplatesOfTheChooserRootsAndDisablesSameNamedAndDotMasterTemplates()
        {
            Master("Letters/Letter.owt");
            var memo = Master("Letters/Memo.owt");
            var otherMemo = Master("Memos/Memo.owt");
            // Its Templ.dot holds these raw bytes rather than a Word package; the test expects it
            // to be disabled and reported with the .dot warning.
            var old = Write("Letters/Old.owt", TestPackages.Package(("Templ.dot", new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 })));
            Smart("Letters/Offer.ows", "Letter.owt");

            OpenSolution("Letters", "Memos");

            Assert.Equal("Demo", Root.Name);
            // Letter.owt stays enabled. Memo.owt exists in both roots, so both copies are
            // disabled, and Old.owt is disabled for its .dot format; the names are sorted so tree
            // order does not matter.
            Assert.Equal(new[] { "Letter.owt True", "Memo.owt False", "Memo.owt False", "Old.owt False" }, Root.Children.Select(x => x.Name + " " + x.IsEnabled).OrderBy(x => x));
            // Only Offer.ows is listed, and it carries the label of the chooser root it was found
            // in.
            Assert.Equal("Offer.ows Letter.owt Letters label", ReferenceHolder.SmartTemplateList.Select(x => string.Join(" ", x.Name, x.MasterTemplateName, x.ChooserRootLabel)).Single());
            // Expects two message lines in this order: the .dot warning with Old.owt's path, then
            // the duplicate warning with both Memo.owt paths joined by ", ".
            Assert.Equal(
                new[] { MessagesResource.MASTER_TEMPLATE_IN_DOT_FORMAT_WARNING.Replace("%FILE%", old), MessagesResource.MASTER_TEMPLATE_DUPLICATED_WARNING.Replace("%FILES%", memo + ", " + otherMemo) },
                messages.Message.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }

        [Fact]
        public void CheckingTheMasterTemplateTreeListsTheSmartTemplatesOfTheCheckedMasterTemplates()
        {
            // A .dot master template, listed first and disabled.
            Write("Drafts/Draft.owt", TestPackages.Package(("Templ.dot", new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 })));
            Master("Letters/Letter.owt");
            Master("Letters/Memo.owt");
            Smart("Letters/Offer.ows", "Letter.owt");
            Smart("Letters/Reminder.ows", "LETTER.owt");
            Smart("Letters/Note.ows", "Memo.owt");
            OpenSolution("Drafts", "Letters");

            Root.IsChecked = true;
            // Checking the root checks its children, so all three smart templates, Offer, Reminder
            // and Note, are counted.
            Assert.Equal(3, smartTemplates.Total);
            Root.Children.Single(x => x.Name == "Memo.owt").IsChecked = false;

            // With one child unchecked, the root becomes indeterminate, shown as null.
            Assert.Null(Root.IsChecked);
            Assert.Equal("Letter.owt: Offer.ows Reminder.ows", smartTemplates.SmartTemplateList.Select(x => x.MasterTemplateName + ": " + string.Join(" ", x.SmartTemplateList.Select(y => y.Name).OrderBy(y => y))).Single());
            Assert.Equal(2, smartTemplates.Total);
            Root.Children.Single(x => x.Name == "Memo.owt").IsChecked = true;
            // The root is checked again once both enabled children are checked, even though
            // Draft.owt stays disabled.
            Assert.True(Root.IsChecked);
        }

        [Fact]
        public void UpdateWritesTheStylesAndPageLayoutOfTheMasterTemplateIntoTheSavedSmartTemplate()
        {
            Master("Letters/Letter.owt");
            var offer = Smart("Letters/Offer.ows", "Letter.owt");
            OpenSolution("Letters");
            Root.IsChecked = true;

            Update();

            Assert.Equal(UpdateState.Finished, ReferenceHolder.SmartTemplateList.Single().State);
            // No smart template is counted as not updated after a complete run.
            Assert.Equal(0, smartTemplates.NotUpdated);
            Assert.Equal(MessagesResource.UPDATING_COMPLETED_MESSAGE, messages.Message);
            // Opens the Templates/1031.dot entry of the saved Offer.ows package and reads what the
            // update wrote into it.
            var saved = TestTemplates.ReadEntry(offer, "Templates/1031.dot", document => new
            {
                Styles = document.MainDocumentPart.StyleDefinitionsPart.Styles.Elements<Style>().Select(x => x.StyleId.Value).ToList(),
                PageSize = document.MainDocumentPart.Document.Body.Descendants<PageSize>().Select(x => x.Width + "x" + x.Height + " " + x.Orient.InnerText).Single(),
                document.PackageProperties.Title,
                Text = document.MainDocumentPart.Document.Body.InnerText,
            });
            Assert.Contains("MasterHeading", saved.Styles);
            // A4 is 11906 × 16838 twips (210 × 297 mm); landscape swaps them, so width 16838 and
            // height 11906 show the master's layout was taken over.
            Assert.Equal("16838x11906 landscape", saved.PageSize);
            // The title comes from Props.xml's Title="Brief" for language 1031.
            Assert.Equal("Brief", saved.Title);
            Assert.Contains("Dear customer", saved.Text);
            using (var zip = ZipFile.Read(offer))
            {
                // Bm.xml must still list the Body bookmark; XDocument re-serialises it, which is
                // why the expected text has a space before "/>".
                Assert.Equal("<Bookmarks><Bookmark Name=\"Body\" /></Bookmarks>", XDocument.Load(zip["Bm.xml"].OpenReader()).ToString(SaveOptions.DisableFormatting));
            }
        }

        [Fact]
        public void UpdateInsertsTheContentInTheFirstCellOfAContentBookmarkThatSpansTwoTableCells()
        {
            // The master's content bookmark zOawContent starts in the left cell and ends in the
            // right cell of the same row.
            Write("Letters/Form.owt", TestPackages.Package(
                ("Templ.dot", TestTemplates.Word("<w:tbl><w:tr><w:tc><w:p><w:bookmarkStart w:id=\"0\" w:name=\"zOawContent\"/><w:r><w:t>Left</w:t></w:r></w:p></w:tc>"
                    + "<w:tc><w:p><w:r><w:t>Right</w:t></w:r><w:bookmarkEnd w:id=\"0\"/></w:p></w:tc></w:tr></w:tbl><w:p/>", "MasterHeading", true)),
                ("1.0.ver", new byte[0])));
            var offer = Smart("Letters/Offer.ows", "Form.owt");
            OpenSolution("Letters");
            Root.IsChecked = true;

            Update();

            Assert.Equal(UpdateState.Finished, ReferenceHolder.SmartTemplateList.Single().State);
            // The smart template's text lands in the first cell, and the second cell ends up
            // empty: both "Left" and "Right" of the master are gone.
            Assert.Equal(new[] { "Dear customer", string.Empty }, TestTemplates.ReadEntry(offer, "Templates/1031.dot", document => document.MainDocumentPart.Document.Body.Descendants<TableCell>().Select(x => x.InnerText).ToArray()));
        }

        [Fact]
        public void ReportsTheTemplatesThatCannotBeLoaded()
        {
            Master("Letters/Letter.owt");
            // A file that is not a zip package at all, which must be reported rather than listed.
            var broken = Write("Letters/Broken.ows", Encoding.UTF8.GetBytes("not a package"));

            OpenSolution("Letters");

            Assert.Empty(ReferenceHolder.SmartTemplateList);
            // Three message lines: the loading error naming the log file, the header of the error
            // file list, then the broken file's path.
            Assert.Equal(
                new[] { MessagesResource.LOADING_WITH_ERROR.Replace("%LOG_FILE%", OpenSolutionHostModel.LogFilePath), MessagesResource.LOADING_ERROR_FILE_LIST_MESSAGE, broken },
                messages.Message.Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }

        [Fact]
        public void CancelStopsTheUpdateBeforeTheNextSmartTemplate()
        {
            Master("Letters/Letter.owt");
            Smart("Letters/A.ows", "Letter.owt");
            Smart("Letters/B.ows", "Letter.owt");
            OpenSolution("Letters");
            Root.IsChecked = true;
            // Taken before the run so the states of A.ows and B.ows can be read afterwards in
            // listed order.
            var listed = smartTemplates.SmartTemplateList.Single().SmartTemplateList.ToList();
            // Cancels as soon as a template enters Processing, so the first one still finishes and
            // the next is never started.
            kernel.Get<SmartTemplatesHostModel>().StateChanged += (sender, args) =>
            {
                if (args.Value.State == UpdateState.Processing)
                {
                    functionButtons.Cancel();
                }
            };

            Update();

            // The first template finished; the second kept its initial state None because the
            // cancel took effect before it.
            Assert.Equal(new[] { UpdateState.Finished, UpdateState.None }, listed.Select(x => x.State).ToArray());
            Assert.Equal(MessagesResource.UPDATING_CANCELLED_MESSAGE, messages.Message);
        }
    }
}
