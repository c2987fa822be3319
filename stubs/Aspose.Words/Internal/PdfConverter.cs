// Stand-in for Aspose.Words (paid licence): only the members this project calls, working on .docx through DocumentFormat.OpenXml.
namespace Aspose.Words.Internal
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Aspose.Words.Saving;

    /// <summary>PDF and PDF/A through LibreOffice: soffice --headless --convert-to pdf.</summary>
    internal static class PdfConverter
    {
        private const string PdfFilterFormat = "pdf:writer_pdf_Export:{{\"SelectPdfVersion\":{{\"type\":\"long\",\"value\":\"{0}\"}}}}";

        /// <summary>
        /// Aspose.Words writes PDF itself, but this stub needs LibreOffice's soffice program and
        /// throws NotSupportedException without it. It also stops after five minutes, and every
        /// compliance value other than PdfA1b gives plain PDF 1.5 here.
        /// </summary>
        public static byte[] Convert(byte[] docx, PdfCompliance compliance)
        {
            var soffice = FindSoffice();
            if (soffice == null)
            {
                throw new NotSupportedException(
                    "Saving as PDF needs LibreOffice: the 'soffice' program was not found (install libreoffice-writer-nogui).");
            }

            var folder = Path.Combine(Path.GetTempPath(), "aspose-words-stand-in-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var input = Path.Combine(folder, "document.docx");
                File.WriteAllBytes(input, docx);
                // SelectPdfVersion: 1 is PDF/A-1b, 15 is PDF 1.5.
                var filter = string.Format(PdfFilterFormat, compliance == PdfCompliance.PdfA1b ? 1 : 15);
                var profile = new Uri(Path.Combine(folder, "profile")).AbsoluteUri;
                var start = new ProcessStartInfo(
                    soffice,
                    $"\"-env:UserInstallation={profile}\" --headless --norestore --convert-to \"{filter.Replace("\"", "\\\"")}\" --outdir \"{folder}\" \"{input}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                };
                using (var process = Process.Start(start))
                {
                    var output = process.StandardOutput.ReadToEndAsync();
                    var error = process.StandardError.ReadToEndAsync();
                    if (!process.WaitForExit(300000))
                    {
                        process.Kill();
                        throw new TimeoutException("LibreOffice did not convert the document to PDF within 5 minutes.");
                    }

                    var pdf = Path.Combine(folder, "document.pdf");
                    if (!File.Exists(pdf))
                    {
                        throw new InvalidOperationException(
                            $"LibreOffice did not produce a PDF (exit code {process.ExitCode}): {output.Result} {error.Result}".Trim());
                    }

                    return File.ReadAllBytes(pdf);
                }
            }
            finally
            {
                try
                {
                    Directory.Delete(folder, true);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private static string FindSoffice()
        {
            var candidates = (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator)
                .Where(p => p.Length > 0).Select(p => Path.Combine(p, "soffice"))
                .Concat(new[] { "/usr/bin/soffice", "/usr/lib/libreoffice/program/soffice", "/opt/libreoffice/program/soffice" });
            return candidates.FirstOrDefault(File.Exists);
        }
    }
}
