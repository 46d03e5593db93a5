/// <summary>
/// Value: the text is a number. Formular: the text is the ID of a formula.
/// </summary>
public enum VariableValueType
{
	Value,
	Formular,
}
