/// <summary>
/// The error sink handed to models in InitModel; ConsoleLogService writes to Unity's console.
/// </summary>
public interface ILogService
{
	void LogError(string msg);
}
