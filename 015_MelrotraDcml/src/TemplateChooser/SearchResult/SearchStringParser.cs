/*
 * Turns a free-text search into a list of template item filters by consuming the string from the
 * left, one token per loop pass. A token is a quoted phrase, a plain word, or a word containing
 * ':', whose part up to the separator is dropped and whose following word or quoted phrase becomes
 * the criteria. Filters come from the injected factory and are kept only when their criteria end
 * up non-empty.
 */
namespace Melrotra.Dcml.TemplateChooser.SearchResult
{
	using System.Collections.Generic;
	using System.Linq;
			
	public class SearchStringParser : ISearchStringParser
	{
		private const char SearchFieldSeparator = ':';

		private readonly ITemplateChooserSearchFactory templateChooserSearchFactory;
				
		public SearchStringParser(ITemplateChooserSearchFactory templateChooserSearchFactory)
		{
			this.templateChooserSearchFactory = templateChooserSearchFactory;
		}

		/// <summary>
		/// Each pass removes at least one character and trims the rest, so the loop ends; a null
		/// argument throws on the Length check. Example: name:abc "big file" gives the criteria
		/// abc, then big file.
		/// </summary>
		public IList<ITemplateItemFilter> Parse(string searchString)
		{
			var result = new List<ITemplateItemFilter>();

			while (searchString.Length > 0)
			{
				ITemplateItemFilter templateItemFilter;

				if (searchString.First() == '"')
				{
					templateItemFilter = this.templateChooserSearchFactory.CreateTemplateItemFilter();
					searchString = MoveQuotedStringFromSearchStringToFilter(searchString, templateItemFilter);
				}
				else
				{
					var stringUntilSpace = this.GetStringUntilSpace(searchString);

					if (stringUntilSpace.Contains(SearchFieldSeparator))
					{
						var templateItemFilterTypeString = this.GetStringUntilCharacterIfExists(stringUntilSpace, SearchFieldSeparator);

						searchString = searchString.Substring(templateItemFilterTypeString.Length).Trim();

						templateItemFilter = this.templateChooserSearchFactory.CreateTemplateItemFilter();

						if (searchString.Length > 0)
						{
							if (searchString.First() == '"')
							{
								searchString = MoveQuotedStringFromSearchStringToFilter(searchString, templateItemFilter);
							}
							else
							{
								var criteriaString = this.GetStringUntilSpace(searchString);
								searchString = searchString.Substring(criteriaString.Length).Trim();
								templateItemFilter.Criteria = criteriaString.Trim();
							}
						}
					}
					else
					{
						templateItemFilter = this.templateChooserSearchFactory.CreateTemplateItemFilter();

						searchString = searchString.Substring(stringUntilSpace.Length).Trim();
						templateItemFilter.Criteria = stringUntilSpace.Trim();
					}
				}

				// Drops tokens that yield nothing, such as "" or a trailing name: with no value.
				if (!string.IsNullOrEmpty(templateItemFilter.Criteria))
				{
					result.Add(templateItemFilter);
				}
			}

			return result;
		}

		private string MoveQuotedStringFromSearchStringToFilter(string searchString, ITemplateItemFilter templateItemFilter)
		{
			var quotedString = this.GetQuotedString(searchString);

			templateItemFilter.Criteria = quotedString.Trim('\"');
			return searchString.Substring(quotedString.Length).Trim();
		}

		private string GetStringUntilSpace(string searchString)
		{
			return this.GetStringUntilCharacterIfExists(searchString, ' ');
		}

		private string GetQuotedString(string searchString)
		{
			return this.GetStringUntilCharacterIfExists(searchString, '\"');
		}

		/// <summary>
		/// Returns the prefix up to and including the first match found after index 0, or the whole
		/// string when there is none; the +2 restores the skipped first character and includes the
		/// match. Example: for abc def and ' ', IndexOf in bc def is 2, so abc plus its space is
		/// returned.
		/// </summary>
		private string GetStringUntilCharacterIfExists(string searchString, char character)
		{
			string resultString;

			if (searchString.Substring(1).Contains(character))
			{
				resultString = searchString.Substring(0, searchString.Substring(1).IndexOf(character) + 2);
			}
			else
			{
				resultString = searchString;
			}

			return resultString;
		}
	}
}
