/*
 * Replaces the contents of a solution directory with the files of an uploaded zip archive. Update
 * gets the target path, checks that every archive entry can be read, empties the directory, then
 * unpacks the archive into it. Each stage adds a text to a step list before and after it runs. Any
 * exception is logged and returned as a faulty result with the steps reached so far and the
 * exception message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Appccelerate.IO;
using Ionic.Zip;
using Melrotra.Compression;
using Melrotra.IO;
using Melrotra.Logging;

namespace Melrotra.EdcServer.SolutionUploadService.SolutionUpload
{
    public class SolutionUpdater : ISolutionUpdater
    {
        /// <summary>
        /// These texts are added in start/end pairs, so a faulty result whose last entry is a
        /// "...ing" text names the stage that threw; for example, a delete failure leaves the list
        /// ending with ClearingSolutionDirectoryStep.
        /// </summary>
        public const string EvaluatingSolutionDirectoryPathStep = "evaluating solution directory path...";
        public const string SolutionDirectoryPathEvaluatedStep = "solution directory path evaluated.";
        public const string ClearingSolutionDirectoryStep = "clearing solution directory...";
        public const string SolutionDirectoryClearedStep = "solution directory cleared.";
        public const string ExtractingNewSolutionContentToSolutionDirectoryStep = "extracting new solution content to solution directory...";
        public const string NewSolutionContentToSolutionDirectoryExtractedStep = "new solution content to solution directory extracted.";
        
        private readonly ILogger logger;

        private readonly IFileSystem fileSystem;

        private readonly ZipFileExtractor zipFileExtractor;

        private readonly ISolutionDirectoryPathProvider solutionDirectoryPathProvider;

        public SolutionUpdater(ILogger logger, IFileSystem fileSystem, ZipFileExtractor zipFileExtractor, ISolutionDirectoryPathProvider solutionDirectoryPathProvider)
        {
            this.logger = logger;
            this.fileSystem = fileSystem;
            this.zipFileExtractor = zipFileExtractor;
            this.solutionDirectoryPathProvider = solutionDirectoryPathProvider;
        }

        public SolutionUpdateResult Update(byte[] newSolutionContent)
        {            
            // The list is created outside the try block so the catch block can still report
            // partial progress.
            var performedProcessingSteps = new List<string>();

            try
            {
                performedProcessingSteps.Add(EvaluatingSolutionDirectoryPathStep);
                var absoluteSolutionDirectoryPath = solutionDirectoryPathProvider.GetSolutionDirectoryPath();
                performedProcessingSteps.Add(SolutionDirectoryPathEvaluatedStep);                

                // The whole archive is read before the solution directory is cleared, so one that
                // cannot be extracted leaves the old solution in place.
                using (var zipFile = ZipFile.Read(new MemoryStream(newSolutionContent)))
                {
                    foreach (var entry in zipFile)
                    {
                        // Each entry is decompressed into a discarding stream, so no files are
                        // written while a damaged entry is still able to throw.
                        entry.Extract(Stream.Null);
                    }
                }

                performedProcessingSteps.Add(ClearingSolutionDirectoryStep);
                ClearSolutionDirectory(absoluteSolutionDirectoryPath);
                performedProcessingSteps.Add(SolutionDirectoryClearedStep);

                performedProcessingSteps.Add(ExtractingNewSolutionContentToSolutionDirectoryStep);
                // The raw bytes are handed over again and unpacked by the extractor, not reused
                // from the archive read above.
                zipFileExtractor.ExtractAllToDirectory(newSolutionContent, absoluteSolutionDirectoryPath);                
                performedProcessingSteps.Add(NewSolutionContentToSolutionDirectoryExtractedStep);

                return SolutionUpdateResult.CreateSuccessfulResult(performedProcessingSteps);
            }
            catch (Exception exception)
            {
                // Every exception is caught here, including one from the path provider, in which
                // case only the first step text is reported.
                logger.LogSolutionUpdateFailed(exception);

                return SolutionUpdateResult.CreateFaultyResult(performedProcessingSteps, exception.Message);
            }
        }

        /// <summary>
        /// An absent directory is not an error; either way the folder ends up existing and empty.
        /// </summary>
        private void ClearSolutionDirectory(AbsoluteFolderPath absoluteSolutionFolder)
        {
            if (fileSystem.DirectoryExists(absoluteSolutionFolder))
            {
                fileSystem.DeleteDirectoryRecursive(absoluteSolutionFolder);
            }

            fileSystem.CreateDirectory(absoluteSolutionFolder);
        }
    }
}
