/*
 * UIRegionItem is a direction button. A left click calls the assigned mOnPointerClick delegate. On
 * hover it previews the region reached by a passable exit in that Direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIRegionItem : ToolTip, IPointerClickHandler
{

    public delegate void VoidDelegate(GameObject go,PointerEventData eventData  );

    public VoidDelegate mOnPointerClick;

    public int Direction;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // mOnPointerClick is called without a null check, so it must be assigned before clicks
            // arrive.
            mOnPointerClick(gameObject, eventData);
        }
    }

    public override void ShowPanel()
    {
        // A Direction of -1 shows no tooltip.
        if( this.Direction != -1)
        {
            var regionInfo = MapModel.Instance.GetCurRegionInfo();
            ExitInfo exitInfo = regionInfo?.GetPassableExitInfo( Direction, null );
            if (exitInfo != null)
            {
                var tgtRegionInfo = MapModel.Instance.GetRegionInfo(exitInfo.LocationID,exitInfo.RegionID);
                // The preview opens only if the target region needs no exploring or has already
                // been explored.
                if (!tgtRegionInfo.CheckAttributes(RegionAttributes.NeedExplore) || MapModel.Instance.IsRegionExplored(exitInfo.LocationID, exitInfo.RegionID))
                {
                    var wnd = UIManager.Instance.OpenUnique(PanelEnum.RegionPreview, exitInfo.LocationID, exitInfo.RegionID);
                    PanelID = wnd.PanelID;
                    ShowAtFixedPosition(wnd);
                }
            }
        }
    }

}
