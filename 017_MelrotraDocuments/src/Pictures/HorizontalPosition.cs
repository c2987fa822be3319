/*
 * Holds where a picture sits horizontally: the reference it is relative to, its alignment, and an
 * offset with its unit. These are kept as raw strings plus a double, with no validation or unit
 * conversion.
 */
namespace Melrotra.Documents.Pictures
{
	public class HorizontalPosition
	{
		public HorizontalPosition(string horizontalRelativeTo, string horizontalAlignment, string unitOfHorizontalOffset, double horizontalOffset) 
		{
			HorizontalRelativeTo = horizontalRelativeTo;
			HorizontalAlignment = horizontalAlignment;
		    UnitOfHorizontalOffset = unitOfHorizontalOffset;
		    HorizontalOffset = horizontalOffset;
		}

        public string HorizontalRelativeTo { get; private set; }
        public string HorizontalAlignment { get; private set; }
        public string UnitOfHorizontalOffset { get; private set; }
        public double HorizontalOffset { get; private set; }
	}
}
