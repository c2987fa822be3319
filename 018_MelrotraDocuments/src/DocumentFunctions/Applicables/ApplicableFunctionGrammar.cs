/*
 * Builds an Irony grammar that accepts a single function call of the form Name("arg","arg"), where
 * Name is any descriptor's name and both arguments are double-quoted strings that may span lines.
 * BuildGrammar runs lazily on the first call to GetOrCreateLanguageData, and the LanguageData is
 * then cached on the instance. When the tree is built, each argument becomes a Literal, and the
 * call node is turned into an applicable by its descriptor's Create.
 */
using System.Collections.Generic;
using Irony.Ast;
using Irony.Parsing;
using Melrotra.Functions;

namespace Melrotra.Documents.DocumentFunctions.Applicables
{
    public class ApplicableFunctionGrammar : DisposableGrammar, IFunctionGrammar
    {
        private static readonly object LanguageDataLock = new object();

        private readonly List<IApplicableDescriptor> applicableDescriptors;

        private List<string> punctuationList;

        private LanguageData languageData;

        public ApplicableFunctionGrammar(List<IApplicableDescriptor> applicableDescriptors)
            : base(false)
        {
            this.applicableDescriptors = applicableDescriptors;
        }

        public LanguageData GetOrCreateLanguageData()
        {
            if (languageData == null)
            {
                // The lock is static, so building is serialized across every instance, while the
                // cached result stays per instance. The second null check stops a thread that
                // waited on the lock from building again.
                lock (LanguageDataLock)
                {
                    if (languageData == null)
                    {
                        BuildGrammar();
                        languageData = new LanguageData(this);
                    }
                }
            }
            return languageData;
        }

        private void BuildGrammar()
        {
            StringLiteral parameter = CreateArgumentTerminal();

            var statement = new NonTerminal("statement");

            // Names are appended to this list later in AddFunctionTerms, so it must exist before
            // that call.
            punctuationList = new List<string> { ",", "(", ")", "\"" };

            var function = new NonTerminal("function");
            AddFunctionTerms(function, parameter);

            Root = statement;
            statement.Rule = function;

            RegisterBracePair("(", ")");

            // Transient nodes are replaced by their child, so the root of a parsed tree is the
            // descriptor's own node.
            MarkTransient(statement, function);
            // Commas, parentheses, quotes and every descriptor name are left out of the tree's
            // child nodes, which leaves the two argument literals as the call node's children.
            MarkPunctuation(punctuationList.ToArray());

            // Without this flag Irony would not run the AstNodeCreator delegates, and no Literal
            // or applicable would be attached to the nodes.
            LanguageFlags |= LanguageFlags.CreateAst;
        }

        private static StringLiteral CreateArgumentTerminal()
        {
            return new StringLiteral("argument", "\"", StringOptions.AllowsLineBreak, LiteralCreator());
        }

        private static AstNodeCreator ApplicableCreator(IDescriptor descriptor)
        {
            return delegate (AstContext context, ParseTreeNode node)
            {
                node.AstNode = descriptor.Create(node);
            };
        }

        private static AstNodeCreator LiteralCreator()
        {
            return delegate (AstContext context, ParseTreeNode node)
            {
                node.AstNode = new Literal(node.Token.ValueString);
            };
        }

        private void AddFunctionTerms(NonTerminal function, Terminal parameter)
        {
            // Starts from Empty and adds one alternative per descriptor, so with descriptors A and
            // B the rule becomes Empty | A(...) | B(...).
            function.Rule = Empty;

            foreach (IApplicableDescriptor applicableDescriptor in applicableDescriptors)
            {
                function.Rule = function.Rule | CreateFunctionTerminal(applicableDescriptor, parameter);

                punctuationList.Add(applicableDescriptor.Name);
            }
        }

        private NonTerminal CreateFunctionTerminal(IApplicableDescriptor applicableDescriptor, BnfTerm parameter)
        {
            return new NonTerminal(applicableDescriptor.Name, ApplicableCreator(applicableDescriptor))
            {
                Rule = ToTerm(applicableDescriptor.Name) + "(" + parameter + "," + parameter + ")"
            };
        }
    }
}
