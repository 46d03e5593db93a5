/// <summary>
/// The panels UIManager opens; a member X opens the class PanelX when the build has it.
/// </summary>
public enum PanelEnum
{
	CreateSchool,
	DefaultTravelItems,
	DiscipleToolTip,
	EditorMapOverview,
	EntityDetail,
	Dialog,
	Prompt,
	Prologue,
	InputAmount,
	PopupMenu,
	SelectMap,
	CreateRegion,
	EditorRegion,
	EditorRegionEntity,
	EditMapEntityData,
	CharacterImageConfig,
	CharacterDetailWithList,
	ToolTip,
	ItemDetail,
	KnowledgeInfo,
	PropertyDetail,
	ChrSettingInfo,
	CharacteristicDetail,
	RegionPreview,
	SmallMap,
	EditorInteger,
	MartialDetail,
	Region,
}
