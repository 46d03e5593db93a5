using System.Collections.Generic;

/// <summary>
/// A function's config from data/Function/Functions.json: its text with "{i}" placeholders, its
/// parameters and the FunctionArgType name it returns.
/// </summary>
public class FunctionConfig
{
	public string Desc;

	public string ReturnType;

	public bool Obsolete;

	public List<FunctionParamConfig> ParamList = new List<FunctionParamConfig>();
}
