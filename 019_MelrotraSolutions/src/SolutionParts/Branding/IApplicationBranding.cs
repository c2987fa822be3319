/*
 * Absolute paths of the three branding images, resolved by ApplicationBrandingParser.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.Branding
{
    public interface IApplicationBranding
    {
        AbsoluteFilePath TopImagePath { get; }
        AbsoluteFilePath BottomImagePath { get; }
        AbsoluteFilePath BackgroundImagePath { get; }
    }
}
