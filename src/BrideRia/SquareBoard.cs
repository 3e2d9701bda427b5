using System.Collections.Generic;
using UnityEngine;

namespace BrideRia
{
	/// <summary>
	/// A rows×cols grid centred on the board's own position, row 0 at the bottom. rows, cols and
	/// gridSize must be set before OnAwake builds the cells.
	/// </summary>
	public class SquareBoard<T> : MonoBehaviour where T : Tile
	{
		public int rows;
		public int cols;
		public Vector2 gridSize;

		private Cell<T>[,] cells;

		public override void OnAwake()
		{
			base.OnAwake();
			cells = new Cell<T>[rows, cols];
			for (short row = 0; row < rows; row++)
			{
				for (short col = 0; col < cols; col++)
				{
					Vector3 position = new Vector3((col - (cols - 1) / 2f) * gridSize.x, (row - (rows - 1) / 2f) * gridSize.y, 0);
					cells[row, col] = new Cell<T>(new Coord(row, col), position);
				}
			}
		}

		/// <summary>
		/// Null for a coord outside the board.
		/// </summary>
		public Cell<T> GetCell(Coord coord)
		{
			if (coord.row < 0 || coord.row >= rows || coord.col < 0 || coord.col >= cols)
			{
				return null;
			}
			return cells[coord.row, coord.col];
		}

		/// <summary>
		/// The nearest cell's coord for a point in board space; it may lie outside the board.
		/// </summary>
		public Coord CoordByPosition(Vector2 localPoint)
		{
			double row = System.Math.Round(localPoint.y / gridSize.y + (rows - 1) / 2f);
			double col = System.Math.Round(localPoint.x / gridSize.x + (cols - 1) / 2f);
			return new Coord((short)row, (short)col);
		}

		public List<Cell<T>> emptyCells
		{
			get { return CellsWhere(false); }
		}

		public List<Cell<T>> nonEmptyCells
		{
			get { return CellsWhere(true); }
		}

		private List<Cell<T>> CellsWhere(bool hasTile)
		{
			List<Cell<T>> list = new List<Cell<T>>();
			foreach (Cell<T> cell in cells)
			{
				if ((cell.tile != null) == hasTile)
				{
					list.Add(cell);
				}
			}
			return list;
		}
	}
}
