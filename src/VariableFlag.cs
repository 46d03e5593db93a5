/// <summary>
/// The owner kind of an inner trigger variable; (int)flag - 1 is its slot in InnerVariableMaps.
/// </summary>
public enum VariableFlag
{
	Character = 1,
	Item,
	Modifier,
	GridCell,
}
