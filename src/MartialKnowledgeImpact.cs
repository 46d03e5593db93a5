/// <summary>
/// The knowledge a technique depends on and the level from which it works in full.
/// </summary>
public class MartialKnowledgeImpact
{
	public string KnowledgeID;
	public int MinLvl;
}
