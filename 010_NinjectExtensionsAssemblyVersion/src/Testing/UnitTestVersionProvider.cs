namespace Ninject.Extensions.AssemblyVersionInformation.Testing
{
    using Activation;

    /// <summary>
    /// Provides a <see cref="VersionInformation"/> with a fixed product version, for use in unit tests.
    /// </summary>
    public class UnitTestVersionProvider : Provider<VersionInformation>
    {
        private readonly string productVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitTestVersionProvider"/> class.
        /// </summary>
        /// <param name="productVersion">
        /// The product version that should be returned in the <see cref="VersionInformation"/> object.
        /// </param>
        public UnitTestVersionProvider(string productVersion)
        {
            // The value is kept as given, null included, and is not checked or parsed, so any text
            // can be returned to code under test.
            this.productVersion = productVersion;
        }

        /// <summary>
        /// Creates an instance of <see cref="VersionInformation"/>.
        /// </summary>
        /// <param name="context">The Ninject context.</param>
        /// <returns>An instance of <see cref="VersionInformation"/></returns>
        protected override VersionInformation CreateInstance(IContext context)
        {
            // Each activation builds a new value from the same stored string, so every request for
            // VersionInformation sees an identical product version.
            return new VersionInformation(this.productVersion);
        }
    }
}
