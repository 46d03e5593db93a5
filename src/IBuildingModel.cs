/// <summary>
/// Building model contract: buildings are added and destroyed by ID, and characters are counted,
/// unscheduled and removed by ID.
/// </summary>
public interface IBuildingModel
{
	void AddBuilding(int buildingID);
	void OnBuildingDestroyed(int buildingID);
	void UnScheduleChr(int chrID);
	int GetChrCount(int buildingID);
	string GetDispatchName(int buildingID,int chrID);
	void OnDiscipleQuitSchool(int chrID);
}
