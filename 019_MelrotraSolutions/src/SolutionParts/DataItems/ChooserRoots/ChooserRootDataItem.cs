/*
 * Describes one folder root offered in choosers. The id, label and absolute folder path are fixed
 * at construction, while the ShowIn flags are plain settable booleans that start false.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.DataItems.ChooserRoots
{
    public class ChooserRootDataItem
    {
        public ChooserRootDataItem(string id, string label, AbsoluteFolderPath absoluteFolderPath)
        {
            Id = id;
            Label = label;
            AbsoluteFolderPath = absoluteFolderPath;
        }

        public string Label { get; private set; }

        public string Id { get; private set; }

        public AbsoluteFolderPath AbsoluteFolderPath { get; private set; }

        /// <summary>
        /// All nine ShowIn flags stay false unless something sets them after construction, and the
        /// PowerPoint content parser never does.
        /// </summary>
        public bool ShowInContentChooserPowerPoint { get; set; }

        public bool ShowInPowerPointSmartObjects { get; set; }

        public bool ShowInContentChooserWord { get; set; }

        public bool ShowInTemplateChooserPowerPointSmartContentManager { get; set; }

        public bool ShowInTemplateChooserWordSmartContentManager { get; set; }

        public bool ShowInTemplateChooserPowerPoint { get; set; }

        public bool ShowInTemplateChooserWordSmartTemplateManager { get; set; }

        public bool ShowInTemplateChooserTrayMenu { get; set; }

        public bool ShowInTemplateChooserWord { get; set; }
    }
}
