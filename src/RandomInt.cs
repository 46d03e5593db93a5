/// <summary>
/// A whole number drawn from Min to Max, both included.
/// </summary>
public class RandomInt
{
	public int Min;
	public int Max;

	public int GetValue()
	{
		return UnityEngine.Random.Range(Min, Max + 1);
	}
}
