/*
 * A component for one board piece, carrying an integer ID.
 */
namespace BrideRia
{
	public class Tile : MonoBehaviour
	{
		public int ID;
	}
}
