/// <summary>
/// One save slot of an archive: its number and when it was written.
/// </summary>
public class ArchiveSlotData
{
	public int ID;
	public long Time;
}
