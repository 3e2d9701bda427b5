namespace BrideRia
{
	/// <summary>
	/// A board position; row 0 is the bottom row. Equal when row and col are equal.
	/// </summary>
	public struct Coord
	{
		public short row;
		public short col;

		public Coord(short row, short col)
		{
			this.row = row;
			this.col = col;
		}
	}
}
