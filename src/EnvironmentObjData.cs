using UnityEngine;

/// <summary>
/// A thing standing on the map (a well, a sign...), shown by its own picture when it has one.
/// </summary>
public class EnvironmentObjData
{
	public string SpriteName;

	public bool TryGetSprite(out Sprite sprite)
	{
		sprite = string.IsNullOrEmpty(SpriteName) ? null : Resources.Load<Sprite>(SpriteName);
		return sprite != null;
	}
}
