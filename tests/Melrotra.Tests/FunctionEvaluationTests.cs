/*
 * Evaluates formula strings the way a document does. The constructor loads the function and
 * operator modules and binds Translation, the translator, the language context and the master
 * property host. CreateDocument fills those singletons, then asks the kernel for a Document, whose
 * IFunctionEvaluator does the work. A theory checks single formulas, and one fact checks the text
 * replacer on [[...]] markup.
 */
namespace Melrotra.Tests
{
    using System.Collections.Generic;
    using Melrotra.Functions;
    using Melrotra.Functions.Ampersand;
    using Melrotra.Functions.And;
    using Melrotra.Functions.Block;
    using Melrotra.Functions.Equality;
    using Melrotra.Functions.Evaluating;
    using Melrotra.Functions.GreaterThan;
    using Melrotra.Functions.GreaterThanOrEqual;
    using Melrotra.Functions.If;
    using Melrotra.Functions.Inequality;
    using Melrotra.Functions.LessThan;
    using Melrotra.Functions.LessThanOrEqual;
    using Melrotra.Functions.MasterProperty;
    using Melrotra.Functions.Or;
    using Melrotra.Functions.Replacing;
    using Melrotra.Functions.Translation;
    using Melrotra.Languages;
    using Melrotra.Logging;
    using Melrotra.MasterProperties;
    using Melrotra.Translations;
    using Ninject;
    using Ninject.Extensions.Factory;
    using Xunit;

    public class FunctionEvaluationTests
    {
        private readonly IKernel kernel = new MelrotraKernel();

        public FunctionEvaluationTests()
        {
            kernel.Load(new LoggerModule(), new EvaluablesModule(), new TextFunctionReplacerModule(), new IfFunctionModule(), new OrFunctionModule(), new AndFunctionModule(), new BlockFunctionModule(),
                new AmpersandFunctionModule(), new EqualityOperatorModule(), new InequalityOperatorModule(), new LessThanOperatorModule(), new LessThanOrEqualOperatorModule(),
                new GreaterThanOperatorModule(), new GreaterThanOrEqualOperatorModule(), new MasterPropertyFunctionModule());

            // Translation is bound as the document functions bind it.
            kernel.Bind<IEvaluable, IFunction>().To<TranslationEvaluable>().InTransientScope().NamedLikeFactoryMethod((ITranslationEvaluableFactory f) => f.GetTranslateEvaluable());
            kernel.Bind<ITranslationEvaluableFactory>().ToFactory().InTransientScope();
            kernel.Bind<IFunctionDescriptor>().To<TranslationEvaluableDescriptor>().InTransientScope();

            // These are singletons, so the translations, language and master properties that
            // CreateDocument sets are the ones the evaluator sees. One instance serves all the
            // listed interfaces.
            kernel.Bind<Translator, ITranslator, ITranslatorModifier>().To<Translator>().InSingletonScope();
            kernel.Bind<LanguageContext, ILanguageContext>().To<LanguageContext>().InSingletonScope();
            kernel.Bind<IActiveMasterProperties, IMasterPropertySetsHost>().To<MasterPropertySetsHost>().InSingletonScope();
            kernel.Bind<Document>().ToSelf().DefinesDocumentScope();
        }

        /// <summary>
        /// The cases show the rules. 'a'='A' gives y, so equality ignores case. '9' &lt; '10' and
        /// '1.5' &gt; '1.25' compare as numbers. 'a' &gt;= 'B' is false, so text compares without
        /// case. Or() with no argument is false. Block joins with its first argument and skips the
        /// empty value. MasterProperty matches RECIPIENT to Recipient. An unknown function gives an
        /// empty text.
        /// </summary>
        [Theory]
        [InlineData("If('a'='A','y','n')", "y")]
        [InlineData("If('a'<>'a',\"y\",\"n\")", "n")]
        [InlineData("'x' & 'y'", "xy")]
        [InlineData("'9' < '10'", "true")]
        [InlineData("'b' <= 'a'", "false")]
        [InlineData("'1.5' > '1.25'", "true")]
        [InlineData("'a' >= 'B'", "false")]
        [InlineData("And('true','TRUE')", "true")]
        [InlineData("And('true','no')", "false")]
        [InlineData("Or('no','true')", "true")]
        [InlineData("Or()", "false")]
        [InlineData("Block(', ','a','','b')", "a, b")]
        [InlineData("'x' & MasterProperty('RECIPIENT','Name')", "xAnna")]
        [InlineData("Translate('Greeting','de-CH')", "Grüezi")]
        [InlineData("Translation('Greeting')", "Hello")]
        [InlineData("Unknown('a')", "")]
        public void EvaluatesFormulas(string formula, string expected)
        {
            Assert.Equal(expected, Evaluate(formula));
        }

        [Fact]
        public void ReplacesEachFunctionMarkupInAText()
        {
            var document = CreateDocument();
            var replacer = kernel.Get<ITextFunctionReplacerFactory>().Create(document.Evaluator);

            // '1'='1.0' holds as numbers, the field name 'name' matches Name, and each of the two
            // identical markups is replaced.
            Assert.Equal("Dear Anna, yes and yes.", replacer.ReplaceIn("Dear [[MasterProperty('Recipient','name')]], [[If('1'='1.0','yes','no')]] and [[If('1'='1.0','yes','no')]]."));
        }

        private string Evaluate(string formula) => CreateDocument().Evaluator.Evaluate(formula);

        /// <summary>
        /// Each test has a new kernel and calls this once, so the translations are added and the
        /// language pushed once per test.
        /// </summary>
        private Document CreateDocument()
        {
            var translator = kernel.Get<ITranslatorModifier>();
            translator.Add("Greeting", new Language("en-US"), "Hello");
            // Translate('Greeting','de-CH') finds this entry, so the language de-CH matches this
            // one given as 2055.
            translator.Add("Greeting", new Language("2055"), "Grüezi");
            // With 1033 pushed, Translation without a language gives the en-US text Hello.
            kernel.Get<LanguageContext>().PushLanguage(new Language("1033"));

            var recipient = new MasterProperty("Recipient", new[] { new MasterPropertyField("Name", "Anna") });
            kernel.Get<IMasterPropertySetsHost>().MasterPropertySets = new List<MasterPropertySet> { new MasterPropertySet("Set", false, false, new[] { recipient }) };

            return kernel.Get<Document>();
        }

        /// <summary>
        /// Only carries the evaluator the kernel injects, giving the document binding something to
        /// construct.
        /// </summary>
        public class Document
        {
            public Document(IFunctionEvaluator evaluator)
            {
                Evaluator = evaluator;
            }

            public IFunctionEvaluator Evaluator { get; }
        }
    }
}
