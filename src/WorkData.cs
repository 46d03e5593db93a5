/// <summary>
/// A disciple's duty in the school.
/// </summary>
public class WorkData
{
	public DispatchType Dispatch;
}
