/*
 * An ILogService that sends error messages to Unity's console through Debug.LogError.
 */
using UnityEngine;

public class ConsoleLogService : ILogService
{
	public void LogError(string msg)
	{
		Debug.LogError(msg);
	}
}
