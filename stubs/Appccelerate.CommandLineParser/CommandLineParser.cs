// Stand-in for Appccelerate.CommandLineParser, which no package registry serves: named arguments given as "-name value", required or not.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Appccelerate.CommandLineParser
{
    public class NamedArgument
    {
        public string Name { get; set; }

        public Action<string> Callback { get; set; }

        public bool IsRequired { get; set; }
    }

    public class CommandLineConfiguration
    {
        public CommandLineConfiguration(IEnumerable<NamedArgument> namedArguments)
        {
            NamedArguments = namedArguments.ToList();
        }

        public IReadOnlyList<NamedArgument> NamedArguments { get; }
    }

    public class CommandLineParserConfigurator
    {
        private readonly List<NamedArgument> namedArguments = new List<NamedArgument>();

        public static CommandLineParserConfigurator Create() => new CommandLineParserConfigurator();

        public CommandLineParserConfigurator WithNamed(string name, Action<string> callback)
        {
            namedArguments.Add(new NamedArgument { Name = name, Callback = callback });
            return this;
        }

        /// <summary>
        /// Makes the argument named last required.
        /// </summary>
        public CommandLineParserConfigurator Required()
        {
            namedArguments.Last().IsRequired = true;
            return this;
        }

        public CommandLineConfiguration BuildConfiguration() => new CommandLineConfiguration(namedArguments);
    }

    public class ParseResult
    {
        public ParseResult(bool succeeded, string message)
        {
            Succeeded = succeeded;
            Message = message;
        }

        public bool Succeeded { get; }

        public string Message { get; }
    }

    public class CommandLineParser
    {
        private readonly CommandLineConfiguration configuration;

        public CommandLineParser(CommandLineConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public ParseResult Parse(string[] args)
        {
            var given = new HashSet<NamedArgument>();
            for (var i = 0; i < args.Length; i += 2)
            {
                var argument = configuration.NamedArguments.FirstOrDefault(x => "-" + x.Name == args[i]);
                // Any token that is not a configured "-name", such as a positional value or a
                // switch, makes the parse fail here. The library itself can also configure unnamed
                // arguments and switches.
                if (argument == null || i + 1 == args.Length)
                {
                    return new ParseResult(false, $"unknown argument or missing value: {args[i]}");
                }

                argument.Callback(args[i + 1]);
                given.Add(argument);
            }

            var missing = configuration.NamedArguments.Where(x => x.IsRequired && !given.Contains(x)).Select(x => x.Name).ToList();
            return missing.Any()
                ? new ParseResult(false, "required arguments missing: " + string.Join(", ", missing))
                : new ParseResult(true, string.Empty);
        }
    }

    public class Usage
    {
        public Usage(string arguments, string options)
        {
            Arguments = arguments;
            Options = options;
        }

        public string Arguments { get; }

        public string Options { get; }
    }

    public class UsageComposer
    {
        private readonly CommandLineConfiguration configuration;

        public UsageComposer(CommandLineConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public Usage Compose()
        {
            var arguments = configuration.NamedArguments.Select(x => x.IsRequired ? $"-{x.Name} <value>" : $"[-{x.Name} <value>]");
            var options = configuration.NamedArguments.Select(x => $"-{x.Name} <value>" + (x.IsRequired ? " (required)" : string.Empty));
            return new Usage(" " + string.Join(" ", arguments), string.Join(Environment.NewLine, options));
        }
    }

    public static class Indenter
    {
        public static string IndentBy(string text, int indentation)
        {
            var indent = new string(' ', indentation);
            return indent + text.Replace(Environment.NewLine, Environment.NewLine + indent);
        }
    }
}
