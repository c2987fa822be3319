/*
 * Builds an Irony grammar for DCML statements from three injected descriptor sets: fixed-arity
 * functions, infix binary operators and variadic functions. GetOrCreateLanguageData runs
 * BuildGrammar once and caches the resulting LanguageData. A parameter is either a single-quoted
 * literal or another call or operator expression, so calls can nest to any depth. Every name and
 * operator becomes a keyword marked as punctuation. Each call node's AST is produced by its
 * descriptor's Create from the parse node, so parsing yields evaluables directly.
 */
using System.Linq;
using System.Collections.Generic;

using Irony.Parsing;
using Irony.Ast;

using Melrotra.Functions;
using Melrotra.Functions.DcmlFunctions;
using Melrotra.Functions.Operators;
using Melrotra.Functions.VariadicFunctions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.InstructionFunctions
{
    /// <summary>
    /// DCML function grammar.
    /// <para>
    /// Grammar is not intended to be thread safe.
    /// <para>
    /// <see href="https://irony.codeplex.com/discussions/588438#post1354129"/>
    /// </para>
    /// </para>
    /// </summary>
    public class InstructionFunctionGrammar : DisposableGrammar, IFunctionGrammar
    {
        /// <summary>
        /// Static, so every grammar instance shares one lock even though languageData is per
        /// instance; builds in different instances also wait for each other.
        /// </summary>
        private static readonly object LanguageDataLock = new object();

        private const string OpeningBrace = "(";
        private const string ClosingBrace = ")";
        private const string ArgumentSeparator = ",";
        private const string StringDelimiter = "'";

        private readonly IEnumerable<IDcmlFunctionDescriptor> dcmlFunctionDescriptors;
        private readonly IEnumerable<IBinaryOperatorDescriptor> binaryOperatorDescriptors;
        private readonly IEnumerable<IVariadicFunctionDescriptor> variadicDocumentFunctionDescriptors;

        private List<string> punctuationList;
        private LanguageData languageData;

        public InstructionFunctionGrammar(
            IEnumerable<IDcmlFunctionDescriptor> dcmlFunctionDescriptors,
            IEnumerable<IBinaryOperatorDescriptor> binaryOperatorDescriptors,
            IEnumerable<IVariadicFunctionDescriptor> variadicDocumentFunctionDescriptors) : base(false)
        {
            this.dcmlFunctionDescriptors = dcmlFunctionDescriptors;
            this.binaryOperatorDescriptors = binaryOperatorDescriptors;
            this.variadicDocumentFunctionDescriptors = variadicDocumentFunctionDescriptors;
        }

        public LanguageData GetOrCreateLanguageData()
        {
            // Double-checked: the outer test skips the lock once the data is built, and the inner
            // test stops a thread that waited on the lock from building a second time.
            if (languageData == null)
            {
                lock (LanguageDataLock)
                {
                    if (languageData == null)
                    {
                        // The rules must exist before LanguageData is constructed, because its
                        // constructor builds the parser data from this grammar.
                        BuildGrammar();
                        languageData = new LanguageData(this);
                    }
                }
            }
            return languageData;
        }

        private void BuildGrammar()
        {
            // Single-quoted strings with line breaks allowed and no escape processing, so a
            // backslash stays as written, and a comma or brace inside the quotes is part of the
            // argument.
            StringLiteral argumentTerminal = CreateArgumentTerminal();

            var statement = new NonTerminal("statement");

            var functionParameter = new NonTerminal("parameter");

            // Seeded with the four fixed symbols. The Add…Terms calls below append every function
            // name and operator, so the list must exist before they run and is marked as
            // punctuation only after they finish.
            punctuationList = new List<string>
            {
                ArgumentSeparator,
                OpeningBrace,
                ClosingBrace,
                StringDelimiter
            };
            var regularFunction = new NonTerminal("function");
            AddFunctionTerms(regularFunction, functionParameter);

            var binaryOperator = new NonTerminal("BinaryOperator");
            AddBinaryOperatorTerms(binaryOperator, functionParameter);

            // The list node gets a placeholder AST node because it is only a container; the
            // variadic call above it carries the evaluable.
            var functionParameterList = new NonTerminal("functionParameterList", DummyCreator());
            // Zero or more comma-separated parameters, so a variadic call accepts Name() as well
            // as Name('a', 'b', 'c').
            functionParameterList.Rule = MakeStarRule(functionParameterList, ToTerm(ArgumentSeparator, "ArgumentSeparator"), functionParameter);

            var variadicFunction = new NonTerminal("variadicFunction");
            AddVariadicFunctionTerms(variadicFunction, functionParameterList);

            // Set lazy rule for now.
            functionParameter.Rule = regularFunction | argumentTerminal | binaryOperator | variadicFunction;

            // The function, operator and list rules referred to functionParameter before its rule
            // was assigned just above; they share the same object, which gives nesting such as
            // XPathLoop('id', '//item', XPathLoopValue('id', 'name')).
            Root = statement;
            // The literal alternative is left out here, so a bare quoted string on its own does
            // not parse as a statement.
            statement.Rule = regularFunction | binaryOperator | variadicFunction;

            RegisterBracePair(OpeningBrace, ClosingBrace);
            // Transient nodes are replaced in the tree by their single child, so the root is the
            // concrete call node whose AST the descriptor built.
            MarkTransient(statement, regularFunction, functionParameter, binaryOperator, variadicFunction);

            // Punctuation is dropped from child nodes, so a call's children are only its
            // parameters; this runs last because the list is complete only now.
            MarkPunctuation(punctuationList.ToArray());

            // Makes Irony run the AST node creators after parsing, which is how the descriptors'
            // evaluables are built.
            LanguageFlags |= LanguageFlags.CreateAst;
        }

        /// <summary>
        /// Expands one arity into a call shape. For 2 the result is name + ( + p + , + p + ). For 0
        /// it is name + ( + ), because the flag puts a separator only before the second and later
        /// parameters.
        /// </summary>
        private static BnfExpression CreateFunctionHeader(int numberOfArguments, BnfTerm functionParameterTerm, BnfTerm functionNameTerm)
        {
            BnfExpression functionDefinition = functionNameTerm + OpeningBrace;
            bool isFirstIteration = true;
            for (int i = 0; i < numberOfArguments; i++)
            {
                if(isFirstIteration)
                {
                    isFirstIteration = false;
                }
                else
                {
                    functionDefinition += ArgumentSeparator;
                }
                functionDefinition += functionParameterTerm;
            }
            functionDefinition += ClosingBrace;
            return functionDefinition;
        }

        private static AstNodeCreator DummyCreator()
        {
            return new AstNodeCreator((AstContext context, ParseTreeNode node) =>
            {
                node.AstNode = new DummyAstNode();
            });
        }

        private static StringLiteral CreateArgumentTerminal()
        {
            return new StringLiteral("argument", StringDelimiter, StringOptions.AllowsLineBreak | StringOptions.NoEscapes, LiteralCreator());
        }

        private static AstNodeCreator LiteralCreator()
        {
            return new AstNodeCreator((AstContext context, ParseTreeNode node) =>
            {
                // ValueString is the literal's text without its quotes, so 'abc' becomes a Literal
                // holding abc.
                node.AstNode = new Functions.Literal(node.Token.ValueString);
            });
        }

        private static AstNodeCreator EvaluableCreator(IDescriptor documentFunctionDescriptor)
        {
            return new AstNodeCreator((AstContext context, ParseTreeNode node) =>
            {
                // The descriptor receives the whole parse node, so it decides how the node's
                // children become arguments.
                node.AstNode = documentFunctionDescriptor.Create(node);
            });
        }

        private static NonTerminal CreateBinaryOperatorTerminal(IBinaryOperatorDescriptor binaryOperatorDescriptor, NonTerminal functionParameter)
        {
            var nonTerminal = new NonTerminal(binaryOperatorDescriptor.Operator, EvaluableCreator(binaryOperatorDescriptor));
            // Infix form: parameter, operator symbol, parameter. Either side may itself be a call
            // or another operator expression.
            nonTerminal.Rule = functionParameter + binaryOperatorDescriptor.Operator + functionParameter;
            return nonTerminal;
        }

        private void AddVariadicFunctionTerms(NonTerminal variadicFunction, NonTerminal functionParameterList)
        {
            variadicFunction.Rule = Empty;
            foreach (IVariadicFunctionDescriptor variadicFunctionDescriptor in variadicDocumentFunctionDescriptors)
            {
                variadicFunction.Rule |= CreateVariadicFunctionTerminal(functionParameterList, variadicFunctionDescriptor);
                punctuationList.Add(variadicFunctionDescriptor.Name);
            }
        }

        private NonTerminal CreateVariadicFunctionTerminal(NonTerminal functionParameterList, IVariadicFunctionDescriptor variadicFunctionDescriptor)
        {
            var nonTerminal = new NonTerminal(variadicFunctionDescriptor.Name, EvaluableCreator(variadicFunctionDescriptor));
            nonTerminal.Rule = ToTerm(variadicFunctionDescriptor.Name) + OpeningBrace + functionParameterList + ClosingBrace;
            return nonTerminal;
        }

        private void AddFunctionTerms(NonTerminal function, NonTerminal functionParameter)
        {
            function.Rule = Empty;
            foreach(IDcmlFunctionDescriptor dcmlFunctionDescriptor in dcmlFunctionDescriptors)
            {
                CreateFunctionTerminalForName(function, functionParameter, dcmlFunctionDescriptor);
            }
        }

        private void CreateFunctionTerminalForName(NonTerminal function, NonTerminal functionParameter, IDcmlFunctionDescriptor dcmlFunctionDescriptor)
        {
            function.Rule |= CreateFunctionTerminal(dcmlFunctionDescriptor, functionParameter, dcmlFunctionDescriptor.Name);
        }

        private NonTerminal CreateFunctionTerminal(IDcmlFunctionDescriptor dcmlFunctionDescriptor, BnfTerm functionParameterTerm, string name)
        {
            // One nonterminal per name, with one alternative per entry in ParametersPerSignature.
            // For example, {1, 2} gives name(p) | name(p, p).
            var nonTerminal = new NonTerminal(name, EvaluableCreator(dcmlFunctionDescriptor));
            punctuationList.Add(name);
            foreach (int parameters in dcmlFunctionDescriptor.ParametersPerSignature)
            {
                KeyTerm functionNameTerm = ToTerm(name);
                if(nonTerminal.Rule == null)
                {
                    // The first signature assigns directly because there is no rule yet to combine
                    // with; later signatures are added as alternatives.
                    nonTerminal.Rule = CreateFunctionHeader(parameters, functionParameterTerm, functionNameTerm);
                }
                else
                {
                    nonTerminal.Rule |= CreateFunctionHeader(parameters, functionParameterTerm, functionNameTerm);
                }
            }
            return nonTerminal;
        }

        private void AddBinaryOperatorTerms(NonTerminal binaryOperator, NonTerminal functionParameter)
        {
            binaryOperator.Rule = Empty;
            foreach (IBinaryOperatorDescriptor binaryOperatorDescriptor in binaryOperatorDescriptors)
            {
                binaryOperator.Rule |= CreateBinaryOperatorTerminal(binaryOperatorDescriptor, functionParameter);
                punctuationList.Add(binaryOperatorDescriptor.Operator);
            }
        }
    }
}
