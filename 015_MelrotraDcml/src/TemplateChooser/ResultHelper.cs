/*
 * Supplies XML result templates and a helper that inserts an item by caption order among the
 * entries matching a condition, offset by a start position.
 */
namespace Melrotra.Dcml.TemplateChooser
{
	using System;
	using System.Linq;
	using System.Collections.Generic;

	public static class ResultHelper
	{
		/// <summary>
		/// Placeholders fill Solution, TemplateID, TemplatePath, TemplateFilename and
		/// TemplateFullname in that order; the other elements are fixed.
		/// </summary>
		public const string SuccessfulResultSyntax = @"<?xml version=""1.0"" encoding=""ISO-8859-1""?><Results><Successful>-1</Successful><Solution>{0}</Solution><TemplateID>{1}</TemplateID><TemplatePath>{2}</TemplatePath><TemplateFilename>{3}</TemplateFilename><TemplateFullname>{4}</TemplateFullname><DefaultFolder>02 Sales</DefaultFolder><DefaultSearchPattern>letter*Offer.dotx</DefaultSearchPattern><DefaultChooserProtectedMode>1</DefaultChooserProtectedMode></Results>";
		public const string UnsuccessfulResultSyntax = @"<?xml version=""1.0"" encoding=""ISO-8859-1""?><Results><Successful>0</Successful><Solution>{0}</Solution></Results>";
		public const string TemporaryTemplateName = @"TemporaryTemplate";

		public static void AddAndSort( this IList<ITemplateChooserItemViewModel> list, ITemplateChooserItemViewModel item, Func<ITemplateChooserItemViewModel, bool> condition, int startInsertingPosition = 0 )
		{
			List<ITemplateChooserItemViewModel> itemsMatchingCondition = list.Where( condition ).ToList();
			itemsMatchingCondition.Add( item );

			// Rank of the new item among the matches sorted by Caption: matches A and C plus new B
			// give 1, so with startInsertingPosition 2 it lands at index 3.
			int indexOfNewItemInMatchingList = itemsMatchingCondition.OrderBy( x => x.Caption ).ToList().IndexOf( item );

			// An empty list or a target index past the end appends instead.
			if( !list.Any() || indexOfNewItemInMatchingList + startInsertingPosition > list.Count - 1 )
			{
				list.Add( item );
			}
			else
			{
				if( list[ indexOfNewItemInMatchingList + startInsertingPosition ] != null )
				{
					list.Insert( indexOfNewItemInMatchingList + startInsertingPosition, item );
				}
			}
		}
	}
}
