/*
 * Declares a static class with no members.
 */
namespace Melrotra
{
    public static class NinjectBindingExtensionMethods
    {
    }
}
