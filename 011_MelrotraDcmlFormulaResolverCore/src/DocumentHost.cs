/*
 * Holds one document string that a writer sets through the host interface and readers get through
 * the provider interface, being told of each change.
 */
using System;

namespace Melrotra.DcmlFormulaResolverCore
{
    public interface IDocumentProvider
    {
        string Document { get; }
        event EventHandler DocumentChanged;
    }

    public interface IDocumentHost
    {
        string Document { set; }
    }

    public class DocumentHost : IDocumentProvider, IDocumentHost
    {
        private string document;

        /// <summary>
        /// The empty default handler lets the setter raise the event with no null check.
        /// </summary>
        public event EventHandler DocumentChanged = delegate { };

        public string Document
        {
            set
            {
                this.document = value;
                this.DocumentChanged(this, EventArgs.Empty);
            }
            get { return this.document; }
        }
    }
}
