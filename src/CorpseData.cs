/// <summary>
/// What a corpse entity stands for; StopDecay keeps it from decaying.
/// </summary>
public class CorpseData
{
	public bool StopDecay;
}
