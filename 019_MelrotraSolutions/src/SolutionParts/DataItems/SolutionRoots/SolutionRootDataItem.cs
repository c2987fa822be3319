/*
 * Describes one solution root: its id, label and absolute folder, plus the names of the solution
 * items it permits, which are added after construction.
 */
using System.Collections.Generic;
using Appccelerate.IO;
namespace Melrotra.Solutions.SolutionParts.DataItems.SolutionRoots
{
    public class SolutionRootDataItem
    {
        /// <summary>
        /// Starts empty. AddAllowedSolutionItem appends without checking for duplicates, and
        /// AllowedSolutionItems exposes this same list, so later additions are visible to readers.
        /// </summary>
        private readonly List<string> allowedSolutionItems;
        
        
        public SolutionRootDataItem(string id, string label, AbsoluteFolderPath absoluteFolderPath)
        {
            Id = id;
            Label = label;
            AbsoluteFolderPath = absoluteFolderPath;

            allowedSolutionItems = new List<string>();
        }

        
        public virtual string Id { get; private set; }

        
        public virtual string Label { get; private set; }

        
        public virtual AbsoluteFolderPath AbsoluteFolderPath { get; private set; }

        
        public virtual IReadOnlyCollection<string> AllowedSolutionItems => allowedSolutionItems;


        public virtual void AddAllowedSolutionItem(string solutionItem)
        {
            allowedSolutionItems.Add(solutionItem);
        }
    }
}
