using System.Collections.Generic;

/// <summary>
/// A battle as it is set up: its type, the name of its log, the enemies and assistants by
/// character ID, and its rules.
/// </summary>
public class BattleSetting
{
	public BattleType Type;

	public string LogName;

	public List<int> EnemyIDList = new List<int>();

	public List<int> AssistantIDList = new List<int>();

	public bool NoEscape;

	public bool NoDeath;
}
