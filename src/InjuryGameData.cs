public class InjuryGameData : BaseGameData
{
	/// <summary>
	/// The ID of internal injury (内伤), the injury that effect damage leaves.
	/// </summary>
	public string NeishangID;
}
