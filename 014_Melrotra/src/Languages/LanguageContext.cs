/*
 * Keeps a stack of languages so a nested scope can push its own language and restore the previous
 * one by popping.
 */
using System.Collections.Generic;

namespace Melrotra.Languages
{
	public class LanguageContext : ILanguageContext, ILanguageContextHost
	{
		private readonly Stack<Language> languages = new Stack<Language>();

		public Language Language
		{
			// Stack.Peek throws InvalidOperationException when no language has been pushed.
			get { return this.languages.Peek(); }
		}

		public void PushLanguage(Language language)
		{
			this.languages.Push(language);
		}

		public void PopLanguage()
		{
			this.languages.Pop();
		}
	}
}
