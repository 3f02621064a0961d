/*
 * Pairs a column with a row range; NoSelection marks column -1 with IteratedRange.Invalid.
 */
using CalvoTia;

namespace SSAdmin.Model
{
	public struct SelectionRange
	{
		public int column;
		public IteratedRange rows;
		public static SelectionRange NoSelection = new SelectionRange { column = -1, rows = IteratedRange.Invalid };
	}
}
