/*
 * Holds one configured function call: a type key, an ordered argument list, optional failure-text
 * and event keys, and an int cache, all written to and read back from JSON by Export and the
 * static Convert. Most members look up the function's configuration from the FunctionModel
 * singleton by FuncType and pair each argument with a parameter through its ParamIndex. Non-Multi
 * parameters get one argument each, filled in by InitArgs, ToDesc or Validate; Multi parameters
 * hold lists of nested functions that the tree view shows as children. Arguments whose value is
 * another CustomFunction form a tree, which ReplaceArg, ResetFilter and Filter walk breadth-first
 * with a pooled queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class CustomFunction : ITreeViewData
{
    /// <summary>
    /// Arguments are matched to parameters by ParamIndex, not by list position, and a Multi
    /// parameter may have several entries with the same ParamIndex; Set can make two instances
    /// share this same list object.
    /// </summary>
    public List<FunctionArg> ArgList = new List<FunctionArg>();
    public string FuncType;
    /// <summary>
    /// Null when unset: SetFailedTextID turns an empty string into null, and Export leaves the key
    /// out when it is null or empty.
    /// </summary>
    public string FailedTextID;
    /// <summary>
    /// Stays null unless Convert finds the key in JSON; Export writes it only when it is non-null
    /// and non-empty.
    /// </summary>
    public Dictionary<int, int> IntCacheValues;
    /// <summary>
    /// Set by Filter and cleared by ResetFilter; ToDesc reads it only when showFilterColor is true.
    /// </summary>
    public bool Filtered;
    public string EventKey;

    /// <summary>
    /// FuncType is always written, even when null, while empty optional fields and an empty ArgList
    /// are skipped, so Convert must treat a missing key as the field's default.
    /// </summary>
    public void Export(JsonStreamWriter writer)
    {
        writer.WriteObjectStart();
        writer.WritePropertyName("FuncType");
        writer.Write(FuncType);
        if (!string.IsNullOrEmpty(FailedTextID))
        {
            writer.WritePropertyName("FailedTextID");
            writer.Write(FailedTextID);
        }

        if (!string.IsNullOrEmpty(EventKey))
        {
            writer.WritePropertyName("EventKey");
            writer.Write(EventKey);
        }

        if (ArgList.Count > 0)
        {
            writer.WritePropertyName("ArgList");
            writer.WriteArrayStart();
            var argCount = ArgList.Count;
            for (var i = 0; i < argCount; i++)
            {
                var arg = ArgList[i];
                // Array order is kept, and Convert restores the arguments in this same order.
                FunctionArg.Export(arg, writer);
            }

            writer.WriteArrayEnd();
        }

        if (IntCacheValues != null && IntCacheValues.Count > 0)
        {
            writer.WritePropertyName("IntCacheValues");
            writer.WriteObjectStart();
            foreach (var kv in IntCacheValues)
            {
                // JSON object keys are strings, so key 5 is written as "5" and turned back into 5
                // by int.Parse in Convert.
                writer.WritePropertyName(kv.Key.ToString());
                writer.Write(kv.Value);
            }

            writer.WriteObjectEnd();
        }

        writer.WriteObjectEnd();
    }

    /// <summary>
    /// Returns null for null input; a key that is absent leaves its field at the default, so
    /// FuncType may stay null and IntCacheValues stays null.
    /// </summary>
    public static CustomFunction Convert(IJsonWrapper input)
    {
        if (input == null) return null;

        var functionValue = new CustomFunction
        {
            ArgList = new List<FunctionArg>()
        };
        if (input.TryGetData("FuncType", out var node))
            functionValue.FuncType = node?.GetString();

        if (input.TryGetData("FailedTextID", out node))
            functionValue.FailedTextID = node?.GetString();

        if (input.TryGetData("EventKey", out node))
            functionValue.EventKey = node?.GetString();
        // The node is cast to IEnumerable and each element to IJsonWrapper, so an element of any
        // other type throws InvalidCastException.
        if (input.TryGetData("ArgList", out node))
            foreach (IJsonWrapper item in (IEnumerable) node)
                functionValue.ArgList.Add(FunctionArg.Convert(item));


        if (input.TryGetData("IntCacheValues", out node))
        {
            functionValue.IntCacheValues = new Dictionary<int, int>();
            foreach (DictionaryEntry kv in (IDictionary) node)
            {
                // A key that is not a decimal integer makes int.Parse throw FormatException and
                // stops the whole conversion.
                functionValue.IntCacheValues.Add(int.Parse(kv.Key as string), (kv.Value as IJsonWrapper).GetInt());
            }
        }

        return functionValue;
    }


    /// <summary>
    /// Copies FuncType and the ArgList reference, not the list's contents, so later edits to either
    /// list show up in both; FailedTextID, EventKey, IntCacheValues and Filtered are left
    /// unchanged.
    /// </summary>
    public void Set(CustomFunction triggerComponent)
    {
        FuncType = triggerComponent.FuncType;
        ArgList = triggerComponent.ArgList;
    }

    /// <summary>
    /// Indexes by list position, not by ParamIndex; returns null when index is at or past Count,
    /// but a negative index passes the check and makes the indexer throw.
    /// </summary>
    public FunctionArg GetArg(int index)
    {
        if (ArgList.Count > index)
            return ArgList[index];
        return null;
    }

    /// <summary>
    /// Appends to result without clearing it first, so callers pass in an empty list, as ToDesc and
    /// the tree Convert do with pooled lists.
    /// </summary>
    public void GetArgListByParamIndex(int paramIndex, List<FunctionArg> result)
    {
        var argCount = ArgList.Count;
        for (var i = 0; i < argCount; i++)
        {
            if (ArgList[i].ParamIndex == paramIndex)
                result.Add(ArgList[i]);
        }
    }

    public void AddArg(FunctionArg arg)
    {
        ArgList.Add(arg);
    }

    public void RemoveArg(FunctionArg arg)
    {
        ArgList.Remove(arg);
    }

    /// <summary>
    /// Uses reference equality, because == is not overloaded here, and returns the first match or
    /// null.
    /// </summary>
    public FunctionArg GetArgByFunctionValue(CustomFunction value)
    {
        var argCount = ArgList.Count;
        for (var i = 0; i < argCount; i++)
        {
            if (ArgList[i].FunctionValue == value)
            {
                return ArgList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds ArgList from scratch, with one fresh argument per non-Multi parameter; Multi
    /// parameters start with no entries.
    /// </summary>
    public void InitArgs()
    {
        ArgList.Clear();
        // 根据执行的function类型，初始化参数
        var functionModel = SingletonMonoBehaviour<FunctionModel>.Instance;
        var functionConfig = functionModel.GetFunctionConfig(FuncType);
        for (var i = 0; i < functionConfig.ParamList.Count; i++)
        {
            var param = functionConfig.ParamList[i];
            var argType = param.ArgType;
            var argConfig = functionModel.GetFunctionArgConfig(argType);
            // multi参数设置为空列表
            if (param.Multi)
            {
                continue;
            }

            // Passes the parameter position i, which GetArgListByParamIndex and Validate later use
            // to pair the argument with its parameter.
            var functionArg = FunctionArg.Get(argConfig, i);
            functionArg.InitArg(argType, this);
            ArgList.Add(functionArg);
        }
    }

    /// <summary>
    /// 转化成可显示的外显文字
    /// 格式例子：如果{0}={1}，则
    /// </summary>
    /// <returns></returns>
    public string ToDesc(bool withHref = false, bool showFilterColor = false)
    {
        // Each non-Multi parameter's placeholder {i} in config.Desc is replaced with the text of
        // the first argument whose ParamIndex is i. A parameter with no argument gets a default
        // one that is appended to ArgList, so this call can change the object and what Export
        // writes.
        var functionModel = SingletonMonoBehaviour<FunctionModel>.Instance;
        var config = functionModel.GetFunctionConfig(FuncType);
        if (config != null)
        {
            // Pooled builder, handed back at 255 only after ToString has copied its text.
            var desc = Custom.Util.GetStringBuilder();
            if (config.Obsolete)
            {
                // Obsolete configs get a fixed prefix and never get the filter color.
                desc.AppendFormat("[已弃用]{0}", config.Desc);
            }
            else
            {
                if (showFilterColor && Filtered)
                {
                    desc.AppendFormat("<color=#00ff80>{0}</color>", config.Desc);
                }
                else
                {
                    desc.Append(config.Desc);
                }
            }

            var count = config.ParamList.Count;
            for (var i = 0; i < count; i++)
            {
                var param = config.ParamList[i];
                if (param.Multi)
                {
                    continue;
                }

                // The using declaration is scoped to the loop body, so each parameter borrows a
                // fresh pooled list and returns it at the end of the iteration.
                using var listScope = ListPool<FunctionArg>.Block(out var argList);
                GetArgListByParamIndex(i, argList);
                FunctionArg detail;
                // When several arguments share this ParamIndex, only the first one is shown.
                if (argList.Count > 0)
                {
                    detail = argList[0];
                }
                else
                {
                    var argType = param.ArgType;
                    var argConfig = functionModel.GetFunctionArgConfig(argType);
                    detail = FunctionArg.Get(argConfig, i);
                    // Resets the value field that matches the argument's kind; any other kind
                    // keeps whatever FunctionArg.Get produced.
                    switch ((FunctionValueType) detail.ValueType)
                    {
                        case FunctionValueType.Function:
                            detail.FunctionValue = null;
                            break;
                        case FunctionValueType.String:
                        case FunctionValueType.Variable:
                            detail.StringValue = string.Empty;
                            break;
                        case FunctionValueType.Int:
                            detail.IntValue = 0;
                            break;
                        case FunctionValueType.Float:
                            detail.FloatValue = 0;
                            break;
                        case FunctionValueType.Bool:
                            detail.BoolValue = false;
                            break;
                    }

                    // Appended so that later calls find this argument instead of building a new
                    // one.
                    ArgList.Add(detail);
                }

                // For example, with i = 1 and withHref set, "{1}" becomes a link whose id is "1"
                // wrapping the argument's underlined, bold text.
                var placeholder = "{" + i + "}";
                var replaceText = detail.ToDesc(this, showFilterColor);
                string target;
                if (withHref)
                    target = Singleton<LocalizationManager>.Instance
                        .Format("<link={0}><u color=#E2AF63><color=#E2AF63><b>{1}</b></color></u></link>",
                            i.ToString(),
                            replaceText);
                else
                    target = replaceText;

                // Replaces every occurrence of the placeholder, one index at a time in order, so
                // text inserted for {0} that itself contains "{1}" is also replaced on the next
                // pass.
                desc.Replace(placeholder, target);
            }

            var ret = desc.ToString();
            Custom.Util.RecycleStringBuiler(desc);
            return ret;
        }

        // An unknown FuncType yields a localized notice that names the type instead of a
        // description.
        return Singleton<LocalizationManager>.Instance.Format("功能{0}已弃用，请重新编辑", FuncType);
    }

    /// <summary>
    /// Execution is handed to FunctionModel along with this instance and the caller's context.
    /// </summary>
    public FunctionReturnData Execute(Context context)
    {
        return SingletonMonoBehaviour<FunctionModel>.Instance.Execute(this, context);
    }


    public void SetFailedTextID(string value)
    {
        // An empty value is stored as null so that Export leaves the key out; a null value throws
        // on Length.
        if (value.Length > 0)
            FailedTextID = value;
        else
            FailedTextID = null;
    }


    /// <summary>
    /// Does nothing when no text key is set or the looked-up text is empty; otherwise the text is
    /// recorded, with PLAYER replaced by the triggering character's name only when the context has
    /// that argument and the character is found.
    /// </summary>
    public void ShowFailedDesc(LanguageData languageData, Context context)
    {
        if (!string.IsNullOrEmpty(FailedTextID))
        {
            var content = languageData.GetText(FailedTextID);
            if (content.Length > 0)
            {
                if (context.TryGetIntArg(ContextArgType.TriggerPlayer, out var player))
                {
                    var chr = SingletonMonoBehaviour<CharacterModel>.Instance.GetChrByID(player);
                    if (chr != null)
                    {
                        content = content.ReplaceParam("PLAYER", chr.GetName());
                    }
                }

                SingletonMonoBehaviour<RecordModel>.Instance.AddRecord(CustomColor.Normal,
                    Custom.Util.FormatTriggerFailedText(content));
            }
        }
    }

    #region TreeViewData

    /// <summary>
    /// Every instance returns the same empty ID.
    /// </summary>
    public string GetID()
    {
        return string.Empty;
    }

    /// <summary>
    /// The root node can take children and be deleted, copied and dragged. Only Multi parameters
    /// become child group nodes, each holding its arguments' nested functions, converted
    /// recursively; non-Multi arguments appear only in the node's text, and arguments with no
    /// function value are skipped.
    /// </summary>
    public TreeViewData Convert()
    {
        var root = TreeViewData
            .Get(this, true, TreeViewAttributes.CanAddChild | TreeViewAttributes.CanDelete
                                                            | TreeViewAttributes.CanCopy | TreeViewAttributes
                                                                .CanDrag);

        var functionModel = SingletonMonoBehaviour<FunctionModel>.Instance;
        var config = functionModel.GetFunctionConfig(FuncType);
        if (config != null)
        {
            var count = config.ParamList.Count;
            for (var i = 0; i < count; i++)
            {
                var param = config.ParamList[i];
                if (!param.Multi)
                {
                    continue;
                }

                var childRoot = new TriggerComponentChildRoot
                {
                    Text = param.Name,
                    ParamIndex = i,
                    ParamConfig = param,
                };
                var childRootTree = childRoot.Convert();
                childRootTree.SetParent(root);
                // Borrowed and recycled by hand here rather than through a using block, so code
                // added between Get and Recycle must not return early.
                var list = ListPool<FunctionArg>.Get();
                GetArgListByParamIndex(i, list);
                var argCount = list.Count;
                for (var j = 0; j < argCount; j++)
                {
                    var arg = list[j];
                    if (arg.FunctionValue != null)
                    {
                        var child = arg.FunctionValue.Convert();
                        child.SetParent(childRootTree);
                    }
                }

                ListPool<FunctionArg>.Recycle(list);
            }
        }

        return root;
    }

    public string GetText()
    {
        // Invalid data is shown as a red prefixed line without filter coloring; valid data is
        // shown with filter coloring on.
        if (!ValidateSingle())
        {
            return Singleton<LocalizationManager>.Instance.Format("<color=#ff0000>{0}-{1}</color>", "待修改",
                ToDesc());
        }

        return ToDesc(false, true);
    }

    public bool CanAddData(TreeViewData treeViewData)
    {
        // Accepts any child node without checking it.
        return true;
    }

    /// <summary>
    /// 验证数据完整性
    /// </summary>
    public bool Validate()
    {
        // Fails when the config is missing or obsolete. It changes ArgList even when it succeeds:
        // it drops arguments whose ParamIndex no longer fits the config and appends missing ones.
        var functionModel = SingletonMonoBehaviour<FunctionModel>.Instance;
        var functionConfig =
            functionModel.GetFunctionConfig(FuncType);
        if (functionConfig == null || functionConfig.Obsolete)
        {
            return false;
        }

        // Runs backward so RemoveAt does not skip the next entry; for example, if a config shrinks
        // from 3 to 2 parameters, an argument with ParamIndex 2 is removed. The method returns
        // false at the first invalid argument, possibly after some removals and before any missing
        // arguments are added.
        for (var i = ArgList.Count - 1; i >= 0; i--)
        {
            var arg = ArgList[i];
            if (arg.ParamIndex < functionConfig.ParamList.Count)
            {
                if (!arg.Validate(this))
                {
                    return false;
                }
            }
            else
            {
                ArgList.RemoveAt(i);
            }
        }

        for (var i = 0; i < functionConfig.ParamList.Count; i++)
        {
            var param = functionConfig.ParamList[i];
            if (param.Multi)
            {
                continue;
            }

            // The check compares the argument count, not ParamIndex values: with parameters [A, B]
            // and one argument, i = 1 finds Count 1 <= 1 and adds an argument for index 1.
            if (ArgList.Count <= i)
            {
                var argConfig = functionModel.GetFunctionArgConfig(param.ArgType);
                var newArg = FunctionArg.Get(argConfig, i);
                newArg.InitArg(param.ArgType, this);
                ArgList.Add(newArg);
            }
        }

        return true;
    }


    /// <summary>
    /// 验证数据完整性
    /// </summary>
    private bool ValidateSingle()
    {
        // Unlike Validate, this leaves ArgList untouched and skips arguments of Multi parameters.
        // It expects every ParamIndex to be within ParamList, which Validate ensures by removing
        // the others.
        var functionModel = SingletonMonoBehaviour<FunctionModel>.Instance;
        var functionConfig =
            functionModel.GetFunctionConfig(FuncType);
        if (functionConfig == null || functionConfig.Obsolete)
        {
            return false;
        }

        foreach (var arg in ArgList)
        {
            var param = functionConfig.ParamList[arg.ParamIndex];
            if (!param.Multi)
            {
                if (!arg.Validate(this))
                {
                    return false;
                }
            }
        }

        return true;
    }
    #endregion

    public bool ReplaceArg(FunctionArgType prop, int srcValue, int targetValue)
    {
        // Breadth-first over this function and every nested function reached through
        // function-valued arguments. A non-function argument whose parameter ArgType equals prop's
        // enum name and whose value equals srcValue gets targetValue; for example, all such
        // arguments holding 3 become 5. Returns true if at least one value changed.
        using var queueScope = QueuePool<CustomFunction>.Block(out var queue);
        var propName = prop.ToString();
        var ret = false;
        queue.Enqueue(this);
        while (queue.Count > 0)
        {
            var func = queue.Dequeue();
            var config =
                SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(func.FuncType);
            foreach (var functionArg in func.ArgList)
            {
                // Arguments whose ParamIndex no longer fits the config are neither compared nor
                // descended into.
                if (config.ParamList.Count > functionArg.ParamIndex)
                {
                    if (functionArg.ValueType == (int) FunctionValueType.Function)
                    {
                        if (functionArg.FunctionValue != null)
                        {
                            queue.Enqueue(functionArg.FunctionValue);
                        }
                    }
                    else
                    {
                        // Parameter types are stored as strings, so they are matched against the
                        // enum member's name.
                        var argType = config.ParamList[functionArg.ParamIndex].ArgType;
                        if (argType == propName)
                        {
                            if (functionArg.IntValue == srcValue)
                            {
                                functionArg.IntValue = targetValue;
                                ret = true;
                            }
                        }
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Same breadth-first walk and matching as the int overload, comparing and setting BoolValue.
    /// </summary>
    public bool ReplaceArg(FunctionArgType prop, bool srcValue, bool targetValue)
    {
        using var queueScope = QueuePool<CustomFunction>.Block(out var queue);
        var propName = prop.ToString();
        var ret = false;
        queue.Enqueue(this);
        while (queue.Count > 0)
        {
            var func = queue.Dequeue();
            var config =
                SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(func.FuncType);
            foreach (var functionArg in func.ArgList)
            {
                if (config.ParamList.Count > functionArg.ParamIndex)
                {
                    if (functionArg.ValueType == (int) FunctionValueType.Function)
                    {
                        if (functionArg.FunctionValue != null)
                        {
                            queue.Enqueue(functionArg.FunctionValue);
                        }
                    }
                    else
                    {
                        var argType = config.ParamList[functionArg.ParamIndex].ArgType;
                        if (argType == propName)
                        {
                            if (functionArg.BoolValue == srcValue)
                            {
                                functionArg.BoolValue = targetValue;
                                ret = true;
                            }
                        }
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Same walk as the int overload, comparing and setting FloatValue.
    /// </summary>
    public bool ReplaceArg(FunctionArgType prop, float srcValue, float targetValue)
    {
        using var queueScope = QueuePool<CustomFunction>.Block(out var queue);
        var propName = prop.ToString();
        var ret = false;
        queue.Enqueue(this);
        while (queue.Count > 0)
        {
            var func = queue.Dequeue();
            var config =
                SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(func.FuncType);
            foreach (var functionArg in func.ArgList)
            {
                if (config.ParamList.Count > functionArg.ParamIndex)
                {
                    if (functionArg.ValueType == (int) FunctionValueType.Function)
                    {
                        if (functionArg.FunctionValue != null)
                        {
                            queue.Enqueue(functionArg.FunctionValue);
                        }
                    }
                    else
                    {
                        var argType = config.ParamList[functionArg.ParamIndex].ArgType;
                        if (argType == propName)
                        {
                            // Exact float equality, so a stored value must be exactly srcValue to
                            // match.
                            if (functionArg.FloatValue == srcValue)
                            {
                                functionArg.FloatValue = targetValue;
                                ret = true;
                            }
                        }
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Same walk as the int overload, comparing and setting StringValue.
    /// </summary>
    public bool ReplaceArg(FunctionArgType prop, string srcValue, string targetValue)
    {
        using var queueScope = QueuePool<CustomFunction>.Block(out var queue);
        var propName = prop.ToString();
        var ret = false;
        queue.Enqueue(this);
        while (queue.Count > 0)
        {
            var func = queue.Dequeue();
            var config =
                SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(func.FuncType);
            foreach (var functionArg in func.ArgList)
            {
                if (config.ParamList.Count > functionArg.ParamIndex)
                {
                    if (functionArg.ValueType == (int) FunctionValueType.Function)
                    {
                        if (functionArg.FunctionValue != null)
                        {
                            queue.Enqueue(functionArg.FunctionValue);
                        }
                    }
                    else
                    {
                        var argType = config.ParamList[functionArg.ParamIndex].ArgType;
                        if (argType == propName)
                        {
                            // String == compares contents ordinally, and a null srcValue matches
                            // only null values.
                            if (functionArg.StringValue == srcValue)
                            {
                                functionArg.StringValue = targetValue;
                                ret = true;
                            }
                        }
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// 重置编辑器中显示过滤结果
    /// </summary>
    public void ResetFilter()
    {
        // Clears Filtered across the whole tree without looking up configs, so it reaches nested
        // functions whatever their ParamIndex.
        using var queueScope = QueuePool<CustomFunction>.Block(out var queue);
        queue.Enqueue(this);
        while (queue.Count > 0)
        {
            var func = queue.Dequeue();
            func.Filtered = false;
            foreach (var functionArg in func.ArgList)
            {
                if (functionArg.ValueType == (int) FunctionValueType.Function)
                {
                    if (functionArg.FunctionValue != null)
                    {
                        queue.Enqueue(functionArg.FunctionValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks each function in the tree whose FuncType equals funcName, clears the mark on all
    /// others, and returns true if any matched, including this one.
    /// </summary>
    public bool Filter(string funcName)
    {
        Filtered = false;
        var config =
            SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(funcName);
        // For an unknown funcName only this node's mark is cleared, and nested functions keep
        // their old marks.
        if (config == null) return false;
        var ret = false;
        using var queueScope = QueuePool<CustomFunction>.Block(out var queue);
        queue.Enqueue(this);
        while (queue.Count > 0)
        {
            var func = queue.Dequeue();
            if (func.FuncType == funcName)
            {
                func.Filtered = true;
                ret = true;
            }
            else
            {
                func.Filtered = false;
            }

            foreach (var functionArg in func.ArgList)
            {
                if (functionArg.ValueType == (int) FunctionValueType.Function)
                {
                    if (functionArg.FunctionValue != null)
                    {
                        queue.Enqueue(functionArg.FunctionValue);
                    }
                }
            }
        }

        return ret;
    }
}
