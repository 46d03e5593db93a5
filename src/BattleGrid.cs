using System.Collections.Generic;

/// <summary>
/// The battlefield's cells by ID.
/// </summary>
public class BattleGrid
{
	public Dictionary<int, BattleGridCell> CellMap = new Dictionary<int, BattleGridCell>();

	public bool TryGetCell(int cellID, out BattleGridCell cell)
	{
		return CellMap.TryGetValue(cellID, out cell);
	}
}
