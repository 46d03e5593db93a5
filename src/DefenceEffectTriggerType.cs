/// <summary>
/// When a defence effect fires; read from the effect data as an int. No timing is named in the code.
/// </summary>
public enum DefenceEffectTriggerType
{
}
