using System.Collections.Generic;

/// <summary>
/// The criminals the school has caught; the answer given in each criminal's dialog is kept by dialog ID.
/// </summary>
public class CriminalModel : SingletonMonoBehaviour<CriminalModel>
{
	public readonly Dictionary<string, int> AnswerMap = new Dictionary<string, int>();

	public void OnClickDialogBtn(string dialogID, int btnID)
	{
		AnswerMap[dialogID] = btnID;
	}
}
