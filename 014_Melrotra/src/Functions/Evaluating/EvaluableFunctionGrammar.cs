/*
 * Builds an Irony grammar from the injected function, binary operator, constant and variadic
 * function descriptors, then compiles it into LanguageData once and caches it. Each descriptor
 * adds a nonterminal whose AST creator calls that descriptor's Create with the matched parse node,
 * so a parse yields a tree of evaluables. Function names, operators and constants are collected as
 * punctuation while the grammar is built. Once they are dropped from the parse tree, a
 * descriptor's node holds only its arguments. A statement must be a function, operator or variadic
 * call, while arguments may also be quoted strings or constants.
 */
using System.Collections.Generic;
using Melrotra.Functions.Operators;
using Melrotra.Functions.Unknown;
using Melrotra.Functions.VariadicFunctions;
using Irony.Ast;
using Irony.Parsing;

namespace Melrotra.Functions.Evaluating
{
	public class EvaluableFunctionGrammar : DisposableGrammar, IFunctionGrammar
	{
		private const string OpeningBrace = "(";
		private const string ClosingBrace = ")";
		
		private const string ArgumentSeparator = ",";
		
		/// <summary>
		/// Double-quoted strings are accepted next to single-quoted ones, and both become Literal
		/// nodes.
		/// </summary>
		private const string LegacyStringDelimiter = "\"";
		private const string StringDelimiter = "'";

		private readonly IEnumerable<IFunctionDescriptor> documentFunctionDescriptors;
		private readonly IEnumerable<IBinaryOperatorDescriptor> binaryOperatorDescriptors;
		private readonly IEnumerable<IConstantDescriptor> constantDescriptors;
		private readonly IEnumerable<IVariadicFunctionDescriptor> variadicDocumentFunctionDescriptors;

		/// <summary>
		/// Filled only during BuildGrammar; every Add* call has to finish before MarkPunctuation
		/// reads it.
		/// </summary>
		private List<string> punctuationList;
		/// <summary>
		/// Stays null until the first GetOrCreateLanguageData call and is reused after that.
		/// </summary>
		private LanguageData languageData;

		public EvaluableFunctionGrammar(IEnumerable<IFunctionDescriptor> documentFunctionDescriptors,
			IEnumerable<IBinaryOperatorDescriptor> binaryOperatorDescriptors,
			IEnumerable<IConstantDescriptor> constantDescriptors,
			IEnumerable<IVariadicFunctionDescriptor> variadicDocumentFunctionDescriptors
			) : base(false)
		{
			this.documentFunctionDescriptors = documentFunctionDescriptors;
			this.binaryOperatorDescriptors = binaryOperatorDescriptors;
			this.constantDescriptors = constantDescriptors;
			this.variadicDocumentFunctionDescriptors = variadicDocumentFunctionDescriptors;
		}

		/// <summary>
		/// Double-checked locking: the outer check skips the lock once the data exists, and the
		/// inner check stops a second thread from building the grammar again after waiting on the
		/// lock.
		/// </summary>
		public LanguageData GetOrCreateLanguageData()
		{
			if (this.languageData is null)
			{
				lock (LanguageDataLock)
				{
					if (this.languageData is null)
					{
						// The rules and Root must be complete before LanguageData is constructed
						// from this grammar.
						this.BuildGrammar();

						this.languageData = new LanguageData(this);
					}
				}
			}

			return this.languageData;
		}

		private void BuildGrammar()
		{
			var argumentLegacyStringLiteral = CreateLegacyArgumentTerminal();
			var argumentStringLiteral = CreateArgumentTerminal();

			var statement = new NonTerminal("statement");
			var functionParameter = new NonTerminal("parameter");

			// Holds the fixed separator, brace and quote tokens; descriptor names and operators
			// are appended by the Add* methods below.
			this.punctuationList = new List<string>
			{
				",",
				"(",
				")",
				"\"",
				"'"
			};

			var function = new NonTerminal("function");
			// These rules refer to the functionParameter object before its Rule is set further
			// down; the rule is attached to that same object, so the order is safe.
			this.AddFunctionTerms(function, functionParameter);

			var binaryOperator = new NonTerminal("BinaryOperator");
			this.AddBinaryOperatorTerms(binaryOperator, functionParameter);

			var constant = new NonTerminal("constant");
			this.AddConstantTerms(constant);

			// MakeStarRule allows zero or more comma-separated parameters, so a variadic call such
			// as Name() with no arguments also parses.
			var functionParameterList = new NonTerminal("functionParameterList",
				DummyCreator());
			functionParameterList.Rule = this.MakeStarRule(functionParameterList, ToTerm(ArgumentSeparator, "ArgumentSeparator"), functionParameter);

			var variadicFunction = new NonTerminal("variadicFunction");
			this.AddVariadicFunctionTerms(variadicFunction, functionParameterList);

			// Any expression can appear as an argument, so calls and operators nest, e.g. If(a =
			// 'x', 'y', 'z').
			functionParameter.Rule = function |
			                    argumentLegacyStringLiteral |
			                    argumentStringLiteral |
			                    binaryOperator |
			                    constant|
			                    variadicFunction;

			this.Root = statement;

			// A bare literal or constant is not a valid statement; such input fails to parse, and
			// EvaluableFunctionParser falls back to an unknown evaluable.
			statement.Rule = function |
			                 binaryOperator |
			                 variadicFunction;

			this.RegisterBracePair(OpeningBrace, ClosingBrace);
			
			// Transient nodes are replaced by their single child, so the AST node comes from the
			// concrete descriptor nonterminal rather than from these wrappers.
			this.MarkTransient(statement, function, functionParameter, binaryOperator, constant, variadicFunction);

			// Removes names, operators, braces and separators from the parse tree; for
			// If('a','b','c'), the If node keeps only the three literals as children.
			this.MarkPunctuation(this.punctuationList.ToArray());

			// Without this flag Irony does not run the AST node creators, and Root would carry no
			// evaluables.
			this.LanguageFlags |= LanguageFlags.CreateAst;
		}

		/// <summary>
		/// Builds one call signature: for 3 arguments it yields name ( p , p , p ), and for 0 it
		/// yields name ( ).
		/// </summary>
		private static BnfExpression CreateFunctionHeader(int numberOfArguments, BnfTerm functionParameterTerm, BnfTerm functionNameTerm)
		{
			var functionExpression = functionNameTerm + OpeningBrace;

			var firstArgument = true;

			for (var i = 0; i < numberOfArguments; i++)
			{
				if (firstArgument)
				{
					firstArgument = false;
				}
				else
				{
					functionExpression += ArgumentSeparator;
				}

				functionExpression += functionParameterTerm;
			}

			functionExpression += ClosingBrace;

			return functionExpression;
		}

		/// <summary>
		/// Attaches a placeholder AST node to the parameter list node.
		/// </summary>
		private static AstNodeCreator DummyCreator()
		{
			return delegate(AstContext context, ParseTreeNode node) { node.AstNode = new DummyAstNode(); };
		}

		private static StringLiteral CreateLegacyArgumentTerminal()
		{
			return new StringLiteral("argument", LegacyStringDelimiter, StringOptions.AllowsLineBreak, LiteralCreator());
		}

		private static StringLiteral CreateArgumentTerminal()
		{
			return new StringLiteral("argument", StringDelimiter, StringOptions.AllowsLineBreak, LiteralCreator());
		}
		
		private static AstNodeCreator LiteralCreator()
		{
			return delegate(AstContext context, ParseTreeNode node)
			{
				// ValueString holds the literal's content without its delimiters.
				node.AstNode = new Literal(node.Token.ValueString);
			};
		}
		
		/// <summary>
		/// The closure captures one descriptor, so every node matched by that nonterminal is turned
		/// into an evaluable by calling that descriptor's Create.
		/// </summary>
		private static AstNodeCreator EvaluableCreator(IDescriptor documentFunctionDescriptor)
		{
			return delegate(AstContext context, ParseTreeNode node)
			{
				node.AstNode = documentFunctionDescriptor.Create(node);
			};
		}
		
		private static NonTerminal CreateBinaryOperatorTerminal(IBinaryOperatorDescriptor binaryOperatorDescriptor,
		                                                        NonTerminal functionParameter)
		{
			// Both operands are full parameters, so either side may itself be a call, a literal, a
			// constant or another operator expression.
			return new NonTerminal(binaryOperatorDescriptor.Operator, EvaluableCreator(binaryOperatorDescriptor))
			{
				Rule = functionParameter + binaryOperatorDescriptor.Operator + functionParameter
			};
		}
		
		private NonTerminal CreateConstantTerminal(IConstantDescriptor constantDescriptor)
		{
			return new NonTerminal(constantDescriptor.Name, EvaluableCreator(constantDescriptor))
			{
				Rule = ToTerm(constantDescriptor.Name)
			};
		}

		private void AddConstantTerms(NonTerminal constant)
		{
			// Starts from Empty so the first |= has an expression to extend, and an empty
			// descriptor list still leaves a rule.
			constant.Rule = this.Empty;

			foreach (var constantDescriptor in this.constantDescriptors)
			{
				constant.Rule |= this.CreateConstantTerminal(constantDescriptor);
				punctuationList.Add(constantDescriptor.Name);
			}
		}

		private void AddVariadicFunctionTerms(NonTerminal variadicFunction, NonTerminal functionParameterList)
		{
			variadicFunction.Rule = this.Empty;

			foreach (var variadicDocumentFunctionDescriptor in this.variadicDocumentFunctionDescriptors)
			{
				variadicFunction.Rule |= this.CreateVariadicFunctionTerminal(functionParameterList,
					variadicDocumentFunctionDescriptor);
				punctuationList.Add(variadicDocumentFunctionDescriptor.Name);
			}
		}

		private NonTerminal CreateVariadicFunctionTerminal(NonTerminal functionParameterList, IVariadicFunctionDescriptor variadicFunctionDescriptor)
		{
			return new NonTerminal(variadicFunctionDescriptor.Name, EvaluableCreator(variadicFunctionDescriptor))
			{
				Rule = ToTerm(variadicFunctionDescriptor.Name)
				       + OpeningBrace
				       + functionParameterList
				       + ClosingBrace
			};
		}

		private void AddBinaryOperatorTerms(NonTerminal binaryOperator,
		                                    NonTerminal functionParameter)
		{
			binaryOperator.Rule = this.Empty;

			foreach (var binaryOperatorDescriptor in this.binaryOperatorDescriptors)
			{
				binaryOperator.Rule |= CreateBinaryOperatorTerminal(binaryOperatorDescriptor, functionParameter);
				punctuationList.Add(binaryOperatorDescriptor.Operator);
			}
		}
		
		/// <summary>
		/// Each function gets one nonterminal for its name and one for each alias, and all of them
		/// create evaluables through the same descriptor.
		/// </summary>
		private void AddFunctionTerms(NonTerminal function, NonTerminal functionParameter)
		{
			function.Rule = this.Empty;

			foreach (var functionDescriptor in this.documentFunctionDescriptors)
			{
				this.CreateFunctionTerminalForName(function, functionParameter, functionDescriptor);
				this.CreateFunctionTerminalForAliases(function, functionParameter, functionDescriptor);
			}
		}

		private void CreateFunctionTerminalForAliases(NonTerminal function, NonTerminal functionParameter, IFunctionDescriptor functionDescriptor)
		{
			foreach (var alias in functionDescriptor.Aliases)
			{
				function.Rule |= this.CreateFunctionTerminal(functionDescriptor, functionParameter, alias);
			}
		}

		private void CreateFunctionTerminalForName(NonTerminal function, NonTerminal functionParameter, IFunctionDescriptor functionDescriptor)
		{
			function.Rule |= this.CreateFunctionTerminal(functionDescriptor, functionParameter, functionDescriptor.Name);
		}

		private NonTerminal CreateFunctionTerminal(IFunctionDescriptor functionDescriptor,
		                                           BnfTerm functionParameterTerm, string name)
		{
			var functionTerminal = new NonTerminal(name, EvaluableCreator(functionDescriptor));

			// Names and aliases are punctuation, so they are removed from the call's parse node.
			this.punctuationList.Add(name);

			// Adds one alternative per supported argument count; for example, {1, 2} gives name(p)
			// | name(p, p).
			foreach (var parameterCount in functionDescriptor.ParametersPerSignature)
			{
				var functionNameTerm = this.ToTerm(name);

				// The first signature is assigned directly because Rule is still null; later ones
				// are OR-ed onto it. If no signatures are given, Rule stays null.
				if (functionTerminal.Rule is null)
				{
					functionTerminal.Rule = CreateFunctionHeader(parameterCount, functionParameterTerm, functionNameTerm);
				}
				else
				{
					functionTerminal.Rule |= CreateFunctionHeader(parameterCount, functionParameterTerm, functionNameTerm);
				}
			}

			return functionTerminal;
		}
		
		/// <summary>
		/// Static, so builds are serialized across every grammar instance, not only within this
		/// one.
		/// </summary>
		private static readonly object LanguageDataLock = new object();
	}
}
