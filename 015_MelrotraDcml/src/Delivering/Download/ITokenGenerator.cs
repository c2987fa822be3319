namespace Melrotra.Dcml.Delivering.Download
{
    /// <summary>
    /// Generates a token
    /// </summary>
    public interface ITokenGenerator
    {
        /// <summary>
        /// Generates a new token
        /// </summary>
        /// <returns>The new token</returns>
        string New();
    }
}
