/*
 * Holds the top, bottom and background image file paths as settable absolute file paths, with no
 * logic of its own.
 */
using Appccelerate.IO;

namespace Melrotra.Solutions.SolutionParts.Branding
{
    public class ApplicationBranding : IApplicationBranding
    {
        #region IApplicationBranding Members

        public AbsoluteFilePath TopImagePath { get; set; }

        public AbsoluteFilePath BottomImagePath { get; set; }

        public AbsoluteFilePath BackgroundImagePath { get; set; }

        #endregion
    }
}
