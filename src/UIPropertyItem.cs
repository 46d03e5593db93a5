using UnityEngine.UI;

/// <summary>
/// A property bar: its value on the slider, and a tooltip with the property's details.
/// </summary>
public class UIPropertyItem : ToolTip
{
	public CharacterPropertyType ChrProperty;
	public int ChrID;

	public int Value
	{
		set => GetComponent<Slider>().value = value;
	}

	public void Init(PanelEnum panelEnum)
	{
		Init(panelEnum, new object[] { ChrProperty, ChrID });
	}
}
