namespace Events
{
	/// <summary>
	/// Game-wide events that EventDispatcher sends under their names.
	/// </summary>
	public enum EventType
	{
		TravelPrepare_UpdateDefaultItems,
		PopupMenu_SetItem,
	}
}
