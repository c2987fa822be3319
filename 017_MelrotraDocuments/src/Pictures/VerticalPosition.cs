/*
 * Holds where a picture sits vertically: the reference it is relative to, its alignment, and an
 * offset with its unit. These are stored as raw strings plus a double, without validation or
 * conversion.
 */
namespace Melrotra.Documents.Pictures
{
	public class VerticalPosition
	{
		public VerticalPosition(string verticalRelativeTo, string verticalAlignment, string unitOfVerticalOffset, double verticalOffset)
		{
			VerticalRelativeTo = verticalRelativeTo;
			VerticalAlignment = verticalAlignment;
            UnitOfVerticalOffset = unitOfVerticalOffset;
            VerticalOffset = verticalOffset;
		}

        public string VerticalRelativeTo { get; private set; }
        public string VerticalAlignment { get; private set; }
        public string UnitOfVerticalOffset { get; private set; }
        public double VerticalOffset { get; private set; }
	}
}
