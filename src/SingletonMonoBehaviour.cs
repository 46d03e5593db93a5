using UnityEngine;

/// <summary>
/// One shared component of its type: the first one made is the instance. The boot adds it; a first
/// use before that makes its own object.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	private static T sInstance;

	public static T Instance
	{
		get
		{
			if (sInstance == null)
				new GameObject(typeof(T).Name).AddComponent<T>();
			return sInstance;
		}
	}

	protected SingletonMonoBehaviour()
	{
		if (sInstance == null)
			sInstance = (T)this;
	}
}
