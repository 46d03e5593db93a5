using UnityEngine;

/// <summary>
/// The on-screen figure of a battle entity; AnimPlayer is the object its effects play on.
/// </summary>
public class BattleEntityView : MonoBehaviour
{
	public int EntityID;
	public GameObject AnimPlayer;
}
