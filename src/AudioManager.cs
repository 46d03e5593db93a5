/// <summary>
/// The game's sound. No sound plays in this build, so there is nothing to stop.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
	public void StopAll()
	{
	}
}
