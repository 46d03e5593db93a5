/// <summary>
/// What a disciple is set to do.
/// </summary>
public enum DispatchType
{
	Idle,
	Sleeping,
	Introspection,
}
