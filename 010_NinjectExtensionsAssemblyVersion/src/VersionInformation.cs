namespace Ninject.Extensions.AssemblyVersionInformation
{
    /// <summary>
    /// Provides a strongly typed object that contains an assembly's product version number.
    /// </summary>
    public struct VersionInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInformation"/> struct.
        /// </summary>
        /// <param name="productVersion">The product version.</param>
        public VersionInformation(string productVersion)
            : this()
        {
            // Calling this() first lets the struct assign its auto-property, which a struct
            // constructor cannot do before all fields are set.
            this.ProductVersion = productVersion;
        }

        /// <summary>
        /// Gets the product version.
        /// </summary>
        public string ProductVersion { get; private set; }
    }
}
