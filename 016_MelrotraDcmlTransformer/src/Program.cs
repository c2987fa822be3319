/*
 * Console entry point that reads the input and output folders from the command line, resolves a
 * transformer from a freshly built container, runs it and exits with a WorkState code. Dependency
 * assemblies embedded as resources are loaded through a resolve handler that is hooked up before
 * Main runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Appccelerate.CommandLineParser;
using Appccelerate.IO;
using Ninject;
using Melrotra.DcmlTransformer.Transforming;
using NLog;

namespace Melrotra.DcmlTransformer
{
    public class Program
    {
        static Program()
        {
            // Registered in the static constructor so the handler is in place before Main first
            // needs an assembly the runtime cannot find on its own.
            AppDomain.CurrentDomain.AssemblyResolve += HandleResolveAssembly;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                var parsedArguments = ParseCommandLineArguments(args);
                Transform(parsedArguments.InputFolder, parsedArguments.OutputFolder);
                // Exit code 0 is reported whenever Transform returns, because per-file failures
                // are logged inside the transformer and do not reach this point.
                Environment.Exit((int)WorkState.Done);
            }
            catch(Exception exception)
            {
                // Only failures outside the per-file loop get here, such as container setup; they
                // are logged as fatal and the process exits with Error.
                HandleException(exception);
            }
        }

        private static void Transform(AbsoluteFolderPath inputFolder, AbsoluteFolderPath outputFolder)
        {
            var kernelCreator = new KernelCreator();
            var kernel = kernelCreator.CreateKernel();
            var dcmlTransformerFactory = kernel.Get<IDcmlTransformerFactory>();
            var dcmlTransformer = dcmlTransformerFactory.Create();
            dcmlTransformer.Transform(inputFolder, outputFolder);
        }

        private static void HandleException(Exception ex)
        {
            LogManager.GetCurrentClassLogger().Fatal("unhandled exception", ex);
            Environment.Exit((int)WorkState.Error);
        }

        /// <summary>
        /// Both named arguments are required. The lambdas store the parsed values in the locals,
        /// which are read only after Parse has succeeded.
        /// </summary>
        private static ParsedArguments ParseCommandLineArguments(string[] args)
        {
            string outputFolder = null;
            string inputFolder = null;
            var commandLineConfiguration = CommandLineParserConfigurator.Create()
                .WithNamed("inputFolder", s => inputFolder = s).Required()
                .WithNamed("outputFolder", s => outputFolder = s).Required()
                .BuildConfiguration();
            var commandLineParser = new CommandLineParser(commandLineConfiguration);
            var result = commandLineParser.Parse(args);
            if (!result.Succeeded)
            {
                var usageComposer = new UsageComposer(commandLineConfiguration);
                var usage = usageComposer.Compose();
                Console.WriteLine(result.Message);
                Console.WriteLine("usage:" + usage.Arguments);
                Console.WriteLine("options");
                Console.WriteLine(Indenter.IndentBy(usage.Options, 4));
                // Without both folders nothing can be transformed; going on would mirror the files to wrong places.
                Environment.Exit((int)WorkState.Error);
            }

            // The strings become AbsoluteFolderPath values only here, after success is known,
            // because the failure branch has already ended the process.
            return new ParsedArguments((AbsoluteFolderPath)inputFolder, (AbsoluteFolderPath)outputFolder);
        }

        private static Assembly HandleResolveAssembly(object sender, ResolveEventArgs e)
        {
            var thisAssembly = Assembly.GetExecutingAssembly();
            // Only the simple name is used: a request for "NLog, Version=..., Culture=neutral"
            // looks for the first resource whose name ends in "NLog.dll".
            var assemblyName = new AssemblyName(e.Name).Name;
            var dllName = assemblyName + ".dll";
            var resourceName = thisAssembly.GetManifestResourceNames().FirstOrDefault(s => s.EndsWith(dllName));
            if (resourceName != null)
            {
                using (var stream = thisAssembly.GetManifestResourceStream(resourceName))
                {
                    if (stream == null)
                    {
                        return null;
                    }

                    return LoadAssembly(stream);
                }
            }

            // Returning null tells the runtime this handler cannot supply the assembly, so the
            // usual resolution failure follows.
            return null;
        }

        private static Assembly LoadAssembly(Stream stream)
        {
            var assemblyData = new Byte[stream.Length];

            try
            {
                stream.Read(assemblyData, 0, assemblyData.Length);
                return Assembly.Load(assemblyData);
            }
            catch (IOException)
            {
                // A read failure or a resource that is not a valid assembly image is treated like
                // a missing resource and yields null.
                return null;
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Holds the two parsed folders. The constructor chains to this() so the auto-property
        /// backing fields are initialized before the setters run, as a struct constructor requires.
        /// </summary>
        private struct ParsedArguments
        {
            public ParsedArguments(AbsoluteFolderPath inputFolder, AbsoluteFolderPath outputFolder)
                : this()
            {
                this.InputFolder = inputFolder;
                this.OutputFolder = outputFolder;
            }

            public AbsoluteFolderPath InputFolder { get; private set; }

            public AbsoluteFolderPath OutputFolder { get; private set; }
        }
    }
}
