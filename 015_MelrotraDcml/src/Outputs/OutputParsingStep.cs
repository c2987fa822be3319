/*
 * Reads the Outputs section of a statement element into an OutputStatements collection and stores
 * it on the statement. Each Output element picks a view. Each of its Target elements becomes an
 * OutputTarget with a file name, format and options, plus its Save and Download deliveries.
 * Lookups go through the OutputXmlExtensionMethods helpers, which return null or empty sequences
 * for absent children.
 */
using Appccelerate.IO;
using Melrotra.Dcml.Instruction;
using Melrotra.Dcml.Parsing;
using Melrotra.Documents.Instruction.OutputInstructions;
using Melrotra.Documents.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Melrotra.Dcml.Outputs
{
    public class OutputParsingStep : IStatementParsingStep<IModifiableStatement>
    {
        public void Parse(XElement statementElement, IModifiableStatement statement)
        {
            ParseOutputProfiles(statementElement, statement);
        }

        static void ParseOutputProfiles(XElement createDocumentElement, IModifiableStatement statement)
        {
            XElement outputsElement = createDocumentElement.OutputsElement();
            // Without an Outputs element, the statement's Outputs is left as it was. An Outputs
            // element with no Output children replaces it with an empty collection.
            if (outputsElement == null)
            {
                return;
            }

            IEnumerable<XElement> outputElements = outputsElement.OutputElements();
            var parsedOutputProfiles = new OutputStatements();
            foreach (XElement outputElement in outputElements)
            {
                View outputView = DetermineView(outputElement);
                XElement targetsElement = outputElement.TargetsElement();
                if (targetsElement == null)
                {
                    // An Output without Targets is skipped; the other Output elements are still read.
                    continue;
                }

                IEnumerable<XElement> targetElements = targetsElement.TargetElements();
                foreach (XElement targetElement in targetElements)
                {
                    OutputTarget outputTarget = ParseOutputTarget(targetElement);
                    foreach (OutputDelivery outputDelivery in ParseDeliveries(targetElement))
                    {
                        outputTarget.AddDelivery(outputDelivery);
                    }
                    // Each target is added under the view of its enclosing Output, so one view can
                    // collect several targets.
                    parsedOutputProfiles.AddOutputTargetForView(outputView, outputTarget);
                }
            }

            statement.Outputs = parsedOutputProfiles;
        }

        static OutputTarget ParseOutputTarget(XElement targetElement)
        {
            string fileName = GetElementValueDefaultStringEmpty(targetElement.FileNameElement());
            string fileFormatOptions = GetElementValueDefaultStringEmpty(targetElement.FileFormatOptionsElement());
            string fileFormat = DetermineFileFormatByAttributeOrFileExtension(targetElement, fileName);
            return new OutputTarget(fileName, fileFormat, fileFormatOptions);
        }

        static IEnumerable<OutputDelivery> ParseDeliveries(XElement targetElement)
        {
            // Each Save child gives a Save delivery. Its path comes from its Path child, or is
            // empty when that is absent, and its open flag is set when it has an Open child.
            IEnumerable<OutputDelivery> saveDeliveries = targetElement.DeliveryElement().SaveElements()
                .Select(
                    saveElement =>
                    new OutputDelivery(
                        (ShortcutPath) GetFilePath(saveElement), DeliveryMethod.Save, HasOpenTag(saveElement), true));
            // Download children carry no data: each yields a delivery with an empty path and the
            // open flag off.
            IEnumerable<OutputDelivery> downLoadDeliveries = targetElement.DeliveryElement().DownloadElements()
                .Select(current => new OutputDelivery((ShortcutPath) string.Empty, DeliveryMethod.Download, false, true));
            // Union lists saves before downloads and drops any delivery that OutputDelivery's
            // equality finds equal to one already yielded. It runs lazily, when the caller
            // iterates it.
            return saveDeliveries.Union(downLoadDeliveries);
        }

        static bool HasOpenTag(XElement saveElement)
        {
            return saveElement.OpenElement() != null;
        }

        static string GetFilePath(XElement current)
        {
            return GetElementValueDefaultStringEmpty(current.PathElement());
        }

        static View DetermineView(XElement outputElement)
        {
            // An Output with no View child is tied to View.UseDocumentView.
            if (outputElement.View() == null)
            {
                return View.UseDocumentView;
            }
            return new View(outputElement.View().Value);
        }

        static string DetermineFileFormatByAttributeOrFileExtension(XElement targetElement, string fileName)
        {
            string fileFormat = GetElementValueDefaultStringEmpty(targetElement.FileFormatElement());
            // An explicit FileFormat wins, and an empty or missing one falls back to the
            // extension. So FileName report.pdf gives pdf, archive.tar.gz gives gz, and a name
            // without an extension gives an empty format.
            if (string.IsNullOrEmpty(fileFormat) && !string.IsNullOrEmpty(fileName))
            {
                fileFormat = System.IO.Path.GetExtension(fileName).TrimStart('.');
            }
            return fileFormat;
        }

        static string GetElementValueDefaultStringEmpty(XElement element)
        {
            // Value joins all the text inside the element, including that of nested children.
            return element != null ? element.Value : string.Empty;
        }
    }
}
