using System;

/// <summary>
/// A property that is not written to or read from JSON.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class NonSerializedPropertyAttribute : Attribute
{
}
