using UnityEngine;

/// <summary>
/// One cell of the battlefield; its transform is where effects on the cell play.
/// </summary>
public class BattleGridCell : MonoBehaviour
{
	public int ID;
}
