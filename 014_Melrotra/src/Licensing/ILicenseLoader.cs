/*
 * Declares a license loader that has a separate Initialize call besides Load.
 */
namespace Melrotra.Licensing
{
    public interface ILicenseLoader
    {
        void Initialize();

        LicenseLoadResult Load();
    }
}
