using UnityEngine;

namespace BrideRia
{
	/// <summary>
	/// One board cell: where it is, its local position on the board and the tile on it, if any.
	/// </summary>
	public class Cell<T> where T : Tile
	{
		public Coord coord;
		public Vector3 position;
		public T tile;

		public Cell(Coord coord, Vector3 position)
		{
			this.coord = coord;
			this.position = position;
		}
	}
}
