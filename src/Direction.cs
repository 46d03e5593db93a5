/// <summary>
/// A step between neighbouring cells of a map grid.
/// </summary>
public class Direction
{
	public int x;

	public int y;

	public bool IsStraight()
	{
		return x == 0 || y == 0;
	}
}
