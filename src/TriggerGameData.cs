/*
 * Data holders for trigger variables: game-level type info and named variables, a mod-level
 * variable map beside an obsolete string-to-string map, and a class wrapping a private dictionary.
 */
using System.Collections.Generic;

public class TriggerGameData : BaseGameData
{
    public Dictionary<int, TriggerVariableTypeInfo> TriggerVariableTypeInfoMap;
    public Dictionary<string, TriggerVariableInfo> VariableMap;
}

public class TriggerModGameData
{
    [System.Obsolete]
    public Dictionary<string, string> DefinedVariableMap;
    public Dictionary<string, TriggerVariableInfo> VariableMap;
}

public class VariableMap
{
    private Dictionary<string, TriggerVariableData> DataMap;
}
