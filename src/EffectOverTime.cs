/// <summary>
/// A modifier's change to a property on every turn while it lasts.
/// </summary>
public class EffectOverTime
{
	public CharacterPropertyType property;
	public VariableValue Value;
}
