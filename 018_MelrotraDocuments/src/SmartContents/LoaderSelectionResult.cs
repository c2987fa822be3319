using System;

namespace Melrotra.Documents.SmartContents
{
    /// <summary>
    ///     Represents a result of a selection of a smart content loader.
    /// </summary>
    public class LoaderSelectionResult
    {
        private readonly ISmartContentLoader smartContentLoader;

        /// <summary>
        /// The constructor is private so that only the factory methods create instances. This keeps
        /// Selected true exactly when a loader was supplied.
        /// </summary>
        private LoaderSelectionResult(ISmartContentLoader smartContentLoader, bool selected)
        {
            this.smartContentLoader = smartContentLoader;
            this.Selected = selected;
        }

        /// <summary>
        ///     Gets a value indicating whether this loader is selected.
        /// </summary>
        public virtual bool Selected { get; private set; }

        /// <summary>
        ///     Gets the smart content loader.
        /// </summary>
        public virtual ISmartContentLoader SmartContentLoader
        {
            get
            {
                // Guards against reading the loader of a not-selected result, whose loader is
                // null.
                if (!this.Selected)
                {
                    throw new InvalidOperationException("Smart content loader is not available when it is not selected");
                }

                return this.smartContentLoader;
            }
        }

        /// <summary>
        ///     Creates a selected loader selection result.
        /// </summary>
        public static LoaderSelectionResult CreateSelected(ISmartContentLoader smartContentLoader)
        {
            return new LoaderSelectionResult(smartContentLoader, true);
        }

        /// <summary>
        ///     Creates a not selected loader selection result.
        /// </summary>
        public static LoaderSelectionResult CreateNotSelected()
        {
            return new LoaderSelectionResult(null, false);
        }
    }
}
