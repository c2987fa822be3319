using System;

namespace Melrotra.Documents.SmartContents
{
    /// <summary>
    ///     Represents a load smart content result.
    /// </summary>
    public class LoadSmartContentResult
    {
        private readonly SmartContentData smartContentData;

        /// <summary>
        /// The constructor is private so that only the factory methods create instances. This keeps
        /// Loaded true exactly when data was supplied.
        /// </summary>
        private LoadSmartContentResult(SmartContentData smartContentData, bool loaded)
        {
            this.smartContentData = smartContentData;
            this.Loaded = loaded;
        }

        /// <summary>
        ///     Gets a value indicating whether this result was loaded.
        /// </summary>
        public virtual bool Loaded { get; private set; }

        /// <summary>
        ///     Gets the loaded smart content data.
        /// </summary>
        public virtual SmartContentData SmartContentData
        {
            get
            {
                // Guards against reading the data of a not-loaded result, whose data is null.
                if (!this.Loaded)
                {
                    throw new InvalidOperationException("Smart content data is not available when it is not loaded");
                }

                return this.smartContentData;
            }
        }

        /// <summary>
        ///     Creates a loaded result.
        /// </summary>
        public static LoadSmartContentResult CreateLoaded(SmartContentData smartContentData)
        {
            return new LoadSmartContentResult(smartContentData, true);
        }

        /// <summary>
        ///     Creates a not loaded result.
        /// </summary>
        public static LoadSmartContentResult CreateNotLoaded()
        {
            return new LoadSmartContentResult(null, false);
        }
    }
}
