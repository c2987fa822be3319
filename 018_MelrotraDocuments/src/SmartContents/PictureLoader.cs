/*
 * Turns a picture instruction into file bytes, preferring inline Base64 data over a source path. A
 * source is passed through the path resolver and must point to an existing file. An empty
 * instruction, malformed Base64, an unresolved path or a missing file each yield a not-loaded
 * result rather than an exception.
 */
using Melrotra.Documents.Instruction;
using Melrotra.IO;
using Melrotra.IO.PathResolving.Resolving;
using System;
using Appccelerate.IO;

namespace Melrotra.Documents.SmartContents
{
    /// <summary>
    ///    Loads the picture from a content picture instruction.
    /// </summary>
    public class PictureLoader
    {
        private readonly IFileSystem fileSystem;
        private readonly IPathResolver pathResolver;

        /// <summary>
        ///     Initializes a new instance of a <see cref="PictureLoader" /> class.
        /// </summary>
        public PictureLoader(IFileSystem fileSystem, IPathResolver pathResolver)
        {
            this.fileSystem = fileSystem;
            this.pathResolver = pathResolver;
        }

        /// <summary>
        ///     Loads the picture from the instruction.
        /// </summary>
        /// <param name="contentPicture">The <see cref="ContentPicture" /> instruction containing the load information.</param>
        public virtual LoadResult<File> Load(ContentPicture contentPicture)
        {
            // Blank or whitespace-only BinaryData counts as absent; when both fields are filled,
            // Source is ignored even if the Base64 later fails to decode.
            if (!string.IsNullOrWhiteSpace(contentPicture.BinaryData))
            {
                return this.LoadBinaryData(contentPicture.BinaryData);
            }

            if (!string.IsNullOrWhiteSpace(contentPicture.Source))
            {
                return this.LoadSource((ShortcutPath)contentPicture.Source);
            }

            return LoadResult<File>.CreateNotLoaded();
        }

        private LoadResult<File> LoadBinaryData(string binaryData)
        {
            try
            {
                // Convert.FromBase64String throws a FormatException on malformed input, which the
                // catch below turns into a not-loaded result.
                var bytes = Convert.FromBase64String(binaryData);

                return LoadResult<File>.CreateLoaded(bytes);
            }
            catch (Exception)
            {
                return LoadResult<File>.CreateNotLoaded();
            }
        }

        private LoadResult<File> LoadSource(ShortcutPath path)
        {
            // An unresolved result ends the load before the file system is touched.
            var resolveResult = this.pathResolver.Resolve((string)path);
            if (!resolveResult.Resolved)
            {
                return LoadResult<File>.CreateNotLoaded();
            }

            var resolvedFilePath = resolveResult.ResolvedPath.AsAbsoluteFilePath;
            // Checking existence first keeps a resolved but missing path from reaching LoadFrom,
            // returning not loaded instead.
            var isFile = this.fileSystem.FileExists(resolvedFilePath);
            if (!isFile)
            {
                return LoadResult<File>.CreateNotLoaded();
            }

            var file = this.fileSystem.LoadFrom(resolvedFilePath);
            return LoadResult<File>.CreateLoaded(file);
        }
    }
}
