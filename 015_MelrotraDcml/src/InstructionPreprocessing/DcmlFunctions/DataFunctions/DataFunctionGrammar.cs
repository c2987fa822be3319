/*
 * Builds an Irony grammar for nested data function calls whose arguments are single-quoted
 * strings. Each descriptor contributes its name and argument counts as one rule. BuildGrammar
 * joins these rules, marks braces, commas, quotes and names as punctuation, and turns on AST
 * creation. In that AST, strings become Literal nodes and calls are built by their descriptor.
 * GetOrCreateLanguageData builds the grammar once per instance and caches the result.
 */
using System.Collections.Generic;
using Irony.Ast;
using Irony.Parsing;
using Melrotra.Functions;

namespace Melrotra.Dcml.InstructionPreprocessing.DcmlFunctions.DataFunctions
{
    public class DataFunctionGrammar : DisposableGrammar, IFunctionGrammar
    {
        /// <summary>
        /// Static, so one lock is shared by all grammar instances even though each instance caches
        /// its own LanguageData.
        /// </summary>
        private static readonly object LanguageDataLock = new object();

        private const string OpeningBrace = "(";
        private const string ClosingBrace = ")";
        private const string ArgumentSeparator = ",";
        private const string StringDelimiter = "'";
        
        private readonly IEnumerable<IDataFunctionDescriptor> dataFunctionDescriptors;
        
        /// <summary>
        /// Starts with the fixed punctuation and gains each function name as rules are added, so it
        /// must exist before AddFunctionTerms runs.
        /// </summary>
        private List<string> punctuationList;
        
        private LanguageData languageData;
        
        public DataFunctionGrammar(IEnumerable<IDataFunctionDescriptor> dataFunctionDescriptors)
            : base(false)
        {
            this.dataFunctionDescriptors = dataFunctionDescriptors;
        }

        public LanguageData GetOrCreateLanguageData()
        {
            if (languageData == null)
            {
                lock (LanguageDataLock)
                {
                    if (languageData == null)
                    {
                        // The rules must be complete before LanguageData is built, because its
                        // constructor works from the grammar as it stands.
                        BuildGrammar();
                        languageData = new LanguageData(this);
                    }
                }
            }

            return languageData;
        }
        
        private void BuildGrammar()
        {
            var argument = CreateArgumentTerminal();

            var statement = new NonTerminal("statement");
            var functionParameter = new NonTerminal("parameter");

            punctuationList = new List<string>{ArgumentSeparator, OpeningBrace, ClosingBrace, StringDelimiter};

            var function = new NonTerminal("function");
            AddFunctionTerms(function, functionParameter);

            functionParameter.Rule = function | argument;

            Root = statement;
            statement.Rule = function;
            
            RegisterBracePair(OpeningBrace, ClosingBrace);
            MarkTransient(statement, function, functionParameter);
            MarkPunctuation(punctuationList.ToArray());
            
            LanguageFlags |= LanguageFlags.CreateAst;
        }

        /// <summary>
        /// Puts commas only between parameters: for 2 arguments the result is name ( parameter ,
        /// parameter ), and for 0 it is name ( ).
        /// </summary>
        private static BnfExpression CreateFunctionHeader(int numberOfArguments, BnfTerm functionParameterTerm, BnfTerm functionNameTerm)
        {
            BnfExpression header = functionNameTerm + OpeningBrace;

            bool isFirst = true;
            for (int i = 0; i < numberOfArguments; i++)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    header += ArgumentSeparator;
                }

                header += functionParameterTerm;
            }

            header += ClosingBrace;
            
            return header;
        }

        private static StringLiteral CreateArgumentTerminal()
        {
            // Single quotes delimit arguments, line breaks are allowed, and no escape sequences
            // are processed, so a backslash stays literal.
            return new StringLiteral("argument", StringDelimiter, StringOptions.AllowsLineBreak | StringOptions.NoEscapes, LiteralCreator());
        }
        
        private static AstNodeCreator LiteralCreator()
        {
            return (context, node) =>
            {
                node.AstNode = new Literal(node.Token.ValueString);
            };
        }

        private static AstNodeCreator EvaluableCreator(IDescriptor documentFunctionDescriptor)
        {
            return (context, node) =>
            {
                node.AstNode = documentFunctionDescriptor.Create(node);
            };
        }

        private void AddFunctionTerms(NonTerminal function, NonTerminal functionParameter)
        {
            // Empty is the starting alternative that each descriptor's rule is OR-ed onto, so with
            // no descriptors only empty input matches.
            function.Rule = Empty;

            foreach (IDataFunctionDescriptor dataFunction in dataFunctionDescriptors)
            {
                CreateFunctionTerminalForName(function, functionParameter, dataFunction);
            }
        }

        private void CreateFunctionTerminalForName(NonTerminal function, NonTerminal functionParameter, IDataFunctionDescriptor dataFunctionDescriptor)
        {
            function.Rule |= CreateFunctionTerminal(dataFunctionDescriptor, functionParameter, dataFunctionDescriptor.Name);
        }

        private NonTerminal CreateFunctionTerminal(IDataFunctionDescriptor dataFunctionDescriptor, BnfTerm functionParameterTerm, string name)
        {
            var functionTerm = new NonTerminal(name, EvaluableCreator(dataFunctionDescriptor));

            // The name is treated as punctuation, so it is dropped from the node's children and
            // only the parameters remain.
            punctuationList.Add(name);
            
            // Each signature becomes one alternative: counts {1, 2} give name ( p ) | name ( p , p
            // ).
            foreach (int numberOfArguments in dataFunctionDescriptor.ParametersPerSignature)
            {
                var functionNameTerm = ToTerm(name);
                if (functionTerm.Rule == null)
                {
                    functionTerm.Rule = CreateFunctionHeader(numberOfArguments, functionParameterTerm, functionNameTerm);
                }
                else
                {
                    functionTerm.Rule |= CreateFunctionHeader(numberOfArguments, functionParameterTerm, functionNameTerm);
                }
            }

            return functionTerm;
        }
    }
}
