/*
 * SmallMapUIItem is one region tile on the small map. A left click broadcasts
 * SmallMap.OnRegionClicked with the tile itself. SetMode switches the colour transition on or off
 * according to exploration. The tile keeps its marks in a list sorted by type, reparents them
 * under MapMarkRoot and lays them out in a right-aligned row. RemoveMapMark returns the mark to
 * the caller without destroying it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public enum SmallMapUIItemMode
{
    Current = 1,
    Explored,
    /// <summary>
    /// UnExplored is 0, the default for an unset field, so a fresh tile starts unexplored.
    /// </summary>
    UnExplored = 0
}

public class SmallMapUIItem : MonoBehaviour, IPointerClickHandler
{
    [DisplayOnly]
    public string MapID; // 大地图ID

    [DisplayOnly]
    public string RegionID; // 区域子地图id

    public SmallMapUIItemMode  Mode; //临时状态

    [DisplayOnly]
    public string SelectedBuildingEntityID;

    [System.NonSerialized]
    public Transform CustomMarkTransform; //自定义标记 为提升效率 需业务端进行释放

    [SerializeField]
    ColorTransition m_ColorTransition;

    public Transform MapMarkRoot;
    [System.NonSerialized]
    public List<SmallMapMark> MapMarks = null;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            EventDispatcher.Broadcast<SmallMapUIItem>("SmallMap.OnRegionClicked", this);
        }
    }

    public void ResetData()
    {
        SelectedBuildingEntityID = null;

        // Only the list is cleared; the mark objects stay under MapMarkRoot.
        if (MapMarks != null)
            MapMarks.Clear();
    }

    /// <summary>
    /// Current and Explored both make the tile interactable; UnExplored disables it.
    /// </summary>
    public void SetMode(SmallMapUIItemMode mode )
    {
        Mode = mode;
        switch (mode)
        {
            case SmallMapUIItemMode.UnExplored:
                m_ColorTransition.interactable = false;
                break;
            case SmallMapUIItemMode.Current:
            case SmallMapUIItemMode.Explored:
                m_ColorTransition.interactable = true;
                break;
        }
    }

    public void AddMapMark(SmallMapMark mapMark)
    {
        if (MapMarks == null)
            MapMarks = new List<SmallMapMark>();

        int insertIndex = 0;
        for(int i = 0;i < MapMarks.Count;++i)
        {
            // The new mark goes before the first mark with an equal or higher type. For types
            // [1,3,3], adding a 3 gives index 1, ahead of the existing 3s.
            if (mapMark.Type <= MapMarks[i].Type)
                break;
            ++insertIndex;
        }
        MapMarks.Insert(insertIndex, mapMark);

        mapMark.transform.SetParent( MapMarkRoot );
        UpdateMarksPosition();
        // Init runs after parenting and layout, using the shared ToolTip panel.
        mapMark.Init(PanelEnum.ToolTip);
    }

    public SmallMapMark RemoveMapMark(SmallMapMarkType type)
    {
        if (MapMarks == null)
            return null;

        // Only the first mark of the given type is removed.
        for (int i = 0; i < MapMarks.Count; ++i)
        {
            if (MapMarks[i].Type == type)
            {
                SmallMapMark smallMapMark = MapMarks[i];
                MapMarks.RemoveAt(i);
                UpdateMarksPosition();
                return smallMapMark;
            }
        }
        return null;
    }

    void UpdateMarksPosition()
    {
        for (int i = 0; i < MapMarks.Count; ++i)
        {
            var mark = MapMarks[i];
            RectTransform rt = mark.transform as RectTransform;
            // The last mark sits at x 0 and earlier ones step left by 24. With three marks, x is
            // -48, -24 and 0.
            rt.anchoredPosition = new Vector2( (MapMarks.Count - 1 - i) * -24, 0);
        }
    }
}
