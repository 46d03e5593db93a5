using System;

/// <summary>
/// The field is shown in the inspector and not edited there.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DisplayOnlyAttribute : Attribute
{
}
