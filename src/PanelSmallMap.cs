/// <summary>
/// The small map. It is an information panel and not rebuilt: like the stand-in panel it shows the
/// arguments it was set to, the mode, map and region, as text.
/// </summary>
public class PanelSmallMap : PanelStandIn
{
	private static object[] sArgs = { };

	/// <summary>
	/// What the small map shows when it opens or refreshes next.
	/// </summary>
	public static void SetArgs(SmallMapMode mode, string mapID, string regionID, bool showExits)
	{
		sArgs = new object[] { mode, mapID, regionID, showExits };
	}

	public override void Show(params object[] args)
	{
		base.Show(sArgs);
	}

	public override void Refresh(params object[] args)
	{
		base.Refresh(sArgs);
	}
}
