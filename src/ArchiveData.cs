using System.Collections.Generic;

/// <summary>
/// The record of one game: its school, leader and difficulty, and its save slots.
/// </summary>
public class ArchiveData
{
	public long ID;
	public string LeaderName;
	public string SchoolName;
	public GameDifficulty Difficulty;
	public int FixVersion;
	public int MaxAutoSlotID;
	public List<ArchiveSlotData> ManualSlots;
	public List<ArchiveSlotData> AutoSlots;

	public void SetMaxAutoSlotID(int id)
	{
		MaxAutoSlotID = id;
	}

	public void SetManualSlots(List<ArchiveSlotData> slots)
	{
		ManualSlots = slots;
	}

	public void SetAutoSlots(List<ArchiveSlotData> slots)
	{
		AutoSlots = slots;
	}
}
