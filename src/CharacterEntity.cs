/*
 * A map entity for a character, which it resolves through CharacterModel by TargetID. It keeps a
 * set of EntityProperty values that callers add, remove and test, and because it is a set, adding
 * a property twice has no effect.
 */
using System.Collections.Generic;

/// <summary>
/// A character on the map; TargetID is the character's ID.
/// </summary>
public class CharacterEntity : MapEntityData
{
	public HashSet<EntityProperty> PropertySet = new HashSet<EntityProperty>();

	protected override object GetTargetObject()
	{
		return SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(TargetID);
	}

	public void AddProperty(EntityProperty property)
	{
		PropertySet.Add(property);
	}

	public void RemoveProperty(EntityProperty property)
	{
		PropertySet.Remove(property);
	}

	public bool HasProperty(EntityProperty property)
	{
		return PropertySet.Contains(property);
	}

	public string GetName()
	{
		// Returns null instead of throwing when GetTarget yields no character.
		return GetTarget<Character>()?.GetName();
	}
}
