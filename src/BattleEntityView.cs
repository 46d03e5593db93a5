using UnityEngine;

/// <summary>
/// The on-screen figure of a battle entity; AnimPlayer is the object its effects play on.
/// </summary>
public class BattleEntityView : MonoBehaviour
{
	public int EntityID;
	public GameObject AnimPlayer;

	/// <summary>
	/// The state the figure is in, set by the battle as the entity acts.
	/// </summary>
	public object CurrentState;

	public bool IsCurrentState<T>()
	{
		return CurrentState is T;
	}
}
