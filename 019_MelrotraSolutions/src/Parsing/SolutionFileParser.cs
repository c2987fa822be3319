/*
 * Fills a SolutionContainer from a parsed solution document. For each public instance property of
 * the container, it asks the factory for ISolutionPartParser<property type>. It then runs the
 * parsers in ascending Dependencies order and stores each result in its property. Running them in
 * this order is what lets later parsers read earlier results through the container.
 */
using Melrotra.Solutions.SolutionParts;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Melrotra.Logging;

namespace Melrotra.Solutions.Parsing
{
    public class SolutionFileParser
    {
        private readonly ParserFactory parserFactory;
        private readonly ILogger logger;

        public SolutionFileParser(ParserFactory parserFactory, ILogger logger)
        {
            this.parserFactory = parserFactory;
            this.logger = logger;
        }

        public virtual void ParseSolutionFileIntoSolutionContainer(string path, string location, SolutionContainer solutionContainer, XDocument solutionFileDocument)
        {
            this.logger.LogParsingSolutionWithLocationType(location);

            var parserPropertyPairs = new List<ParserPropertyPair>();

            // A property whose type has no bound parser is still paired, since the factory's
            // as-cast yields null for an unusable result.
            foreach (var property in solutionContainer.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var typeOfParser = typeof(ISolutionPartParser<>).MakeGenericType(property.PropertyType);
                var parser = this.parserFactory.Get(typeOfParser);

                parserPropertyPairs.Add(new ParserPropertyPair(parser, property));
            }

            // OrderBy is stable, so parsers with equal Dependencies keep the order in which
            // reflection returned their properties. For example, a shortcut-dependent parser (1)
            // runs after all with None (0).
            foreach (var pair in parserPropertyPairs.OrderBy(p => p.Parser.Dependencies))
            {
                var parsed = pair.Parser.Parse(solutionFileDocument, path, location);

                // Setting each property immediately makes it visible to later parsers resolving
                // their dependency from the container.
                pair.Property.SetValue(solutionContainer, parsed, null);
            }
        }

        private class ParserPropertyPair
        {
            public ParserPropertyPair(ISolutionPartParser parser, PropertyInfo property)
            {
                this.Parser = parser;
                this.Property = property;
            }

            public ISolutionPartParser Parser { get; }

            public PropertyInfo Property { get; }
        }
    }
}
