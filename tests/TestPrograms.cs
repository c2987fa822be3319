// Shared by the test projects that start a program as built, with a command line: compiled into each of them.
namespace Melrotra.Tests
{
    using System;
    using System.Diagnostics;

    internal static class TestPrograms
    {
        /// <summary>
        /// Runs the program that holds the type (under Mono where the tests run on it) and returns its exit code and
        /// what it printed. The program as built, with its App.config, not the copy the test runner may have made of it.
        /// </summary>
        public static (int ExitCode, string Printed) Run(Type typeOfProgram, string arguments)
        {
            var program = new Uri(typeOfProgram.Assembly.CodeBase).LocalPath;
            var onMono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(onMono ? "mono" : program, (onMono ? $"\"{program}\" " : string.Empty) + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };

            using (var process = Process.Start(start))
            {
                var printed = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, printed);
            }
        }
    }
}
