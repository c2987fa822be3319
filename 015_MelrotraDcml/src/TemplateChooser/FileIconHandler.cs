/*
 * Asks the Windows shell through SHGetFileInfo for the icon of a file or folder path, large or
 * small. Both public methods share one path. That path fills a ShellFileInfo struct whose layout
 * must match the native one, clones an Icon from the returned handle, then destroys the native
 * handle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Melrotra.Dcml.TemplateChooser
{
    /// <summary>
    /// Gets the icons the Windows shell shows for files and folders.
    /// </summary>
    public class FileIconHandler : IFileIconHandler
    {
        /// <summary>
        /// These are the SHGetFileInfo flags that request an icon handle and, when combined, the
        /// small icon instead of the large one.
        /// </summary>
        private const uint IconFlag = 0x100;
        private const uint SmallIconFlag = 0x1;

        public Icon GetIconFromFile(string filename, bool getSmallIcon)
        {
            return GetShellIcon(filename, getSmallIcon);
        }

        public Icon GetIconFromDirectory(string path, bool getSmallIcon)
        {
            return GetShellIcon(path, getSmallIcon);
        }

        private static Icon GetShellIcon(string path, bool getSmallIcon)
        {
            var fileInfo = new ShellFileInfo();
            // Without the small flag the shell returns the large icon. The struct size is passed
            // so the shell knows how much it may write.
            SHGetFileInfo(path, 0, ref fileInfo, (uint)Marshal.SizeOf(fileInfo), IconFlag | (getSmallIcon ? SmallIconFlag : 0));
            // The icon is copied so the shell's handle can be released at once.
            var icon = (Icon)Icon.FromHandle(fileInfo.IconHandle).Clone();
            // The returned clone owns its own copy, so destroying the shell's handle here leaves
            // the caller's icon intact.
            DestroyIcon(fileInfo.IconHandle);
            return icon;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string path, uint fileAttributes, ref ShellFileInfo fileInfo, uint fileInfoSize, uint flags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr iconHandle);

        /// <summary>
        /// Sequential layout with fixed Unicode strings of 260 and 80 characters mirrors the native
        /// wide-character SHFILEINFO. This keeps Marshal.SizeOf equal to the size the shell writes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct ShellFileInfo
        {
            public IntPtr IconHandle;
            public int IconIndex;
            public uint Attributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string TypeName;
        }
    }
}
