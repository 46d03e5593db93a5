/*
 * Holds one trigger as three lists of CustomFunction (events, conditions, actions), writes it to
 * JSON through JsonStreamWriter, checks it, and rewrites matching argument values across its
 * functions. The ReplaceProperty overloads walk every top-level function and every function nested
 * in a Function-typed argument, using FunctionModel's configs to find each argument's declared
 * type. The trigger's text comes from a LanguageData that is created on first use.
 * TriggerComponentChildRoot is a tree-view node that accepts only functions whose configured
 * return type matches its parameter's type. DelayTrigger is a plain record of fields.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Trigger
{
    public ulong ModID;

    public string ID;

    public bool Enable;

    public bool AutoDisable;
    
    public bool Ignore = false;

    public List<CustomFunction> mEvents;

    public List<CustomFunction> mConditions;

    public List<CustomFunction> mActions;

    public string TriggerName;

    public string Comment;

    public string Catalog;
    
    /// <summary>
    /// Set by Validate: true after the first failing function, false when all of them pass; Export
    /// does not write it.
    /// </summary>
    public bool NeedFix;

    /// <summary>
    /// Created lazily by GetLanguageData unless SetLanguageData supplies one first.
    /// </summary>
    private LanguageData mLanguageData;

    /// <summary>
    /// Writes one JSON object. The five scalar fields are always written and the three string
    /// fields only when non-empty. Each function list is written only when non-null, so an empty
    /// list still gives an empty array. The validation flag and the language data are not written.
    /// </summary>
    public static void Export(Trigger trigger, JsonStreamWriter writer)
    {
        writer.WriteObjectStart();
        
        writer.WritePropertyName("ID");
        writer.Write(trigger.ID);
        
        writer.WritePropertyName("ModID");
        writer.Write(trigger.ModID);
        
        writer.WritePropertyName("Enable");
        writer.Write(trigger.Enable);
        
        writer.WritePropertyName("AutoDisable");
        writer.Write(trigger.AutoDisable);
        
        writer.WritePropertyName("Ignore");
        writer.Write(trigger.Ignore);
        
        if (!string.IsNullOrEmpty(trigger.TriggerName))
        {
            writer.WritePropertyName("TriggerName");
            writer.Write(trigger.TriggerName);
        }

        if (!string.IsNullOrEmpty(trigger.Comment))
        {
            writer.WritePropertyName("Comment");
            writer.Write(trigger.Comment);
        }

        if (!string.IsNullOrEmpty(trigger.Catalog))
        {
            writer.WritePropertyName("Catalog");
            writer.Write(trigger.Catalog);
        }

        if (trigger.mEvents != null)
        {
            writer.WritePropertyName("mEvents");
            writer.WriteArrayStart();
            foreach (var f in trigger.mEvents)
            {
                // Each element writes its own JSON into the open array.
                f.Export(writer);
            }
            // The flag passed is whether any element was written, e.g. false for an empty list.
            writer.WriteArrayEnd(trigger.mEvents.Count > 0);
        }
        
        if (trigger.mConditions != null)
        {
            writer.WritePropertyName("mConditions");
            writer.WriteArrayStart();
            foreach (var f in trigger.mConditions)
            {
                f.Export(writer);
            }
            writer.WriteArrayEnd(trigger.mConditions.Count > 0);
        }
        
        if (trigger.mActions != null)
        {
            writer.WritePropertyName("mActions");
            writer.WriteArrayStart();
            foreach (var f in trigger.mActions)
            {
                f.Export(writer);
            }
            writer.WriteArrayEnd(trigger.mActions.Count > 0);
        }
        
        writer.WriteObjectEnd(true);
    }

    /// <summary>
    /// Once this is set, later GetText and SetText calls use the supplied object and no default is
    /// built.
    /// </summary>
    public void SetLanguageData(LanguageData languageData)
    {
        mLanguageData = languageData;
    }

    public LanguageData GetLanguageData()
    {
        // On the first call with nothing set, builds Trigger-type data with an empty map and the
        // trigger's ID as it is at that moment; a later change to ID is not carried into it.
        if (mLanguageData == null)
        {
            mLanguageData = new LanguageData()
            {
                ID = ID,
                Type = LanguageDataType.Trigger,
                Map = new Dictionary<string, string>()
            };
        }

        return mLanguageData;
    }

    /// <summary>
    /// Goes through GetLanguageData, so even reading text can create the language data.
    /// </summary>
    public string GetText(string textName)
    {
        return GetLanguageData().GetText(textName);
    }

    public void SetText(string textID, string text)
    {
        GetLanguageData().SetText(textID, text);
    }

    /// <summary>
    /// Checks functions in the order events, conditions, actions and stops at the first whose
    /// Validate fails, setting the flag. Functions after it are not checked.
    /// </summary>
    public bool Validate()
    {
        if (mEvents != null)
        {
            foreach (var function in mEvents)
            {
                if (function.Validate() == false)
                {
                    NeedFix = true;
                    return false;
                }
            }
        }

        foreach (var function in mConditions)
        {
            if (function.Validate() == false)
            {
                NeedFix = true;
                return false;
            }
        }

        foreach (var function in mActions)
        {
            if (function.Validate() == false)
            {
                NeedFix = true;
                return false;
            }
        }

        NeedFix = false;
        return true;
    }

    #region 替换属性
    /// <summary>
    /// Replaces, in every function of this trigger, each non-function argument whose parameter type
    /// equals propertyStr and whose IntValue equals srcValue, and returns whether any was replaced.
    /// For example, with srcValue 3 and targetValue 5, an argument holding 3 becomes 5, one holding
    /// 4 is left, and the result is true.
    /// </summary>
    public bool ReplaceProperty(string propertyStr, int srcValue, int targetValue)
    {
        bool isChange = false;
        // The queue is borrowed from a pool and handed back before returning.
        var queue = QueuePool<CustomFunction>.Get();
        // Seeding order is events, conditions, actions, and nested functions are appended behind
        // them, so the walk is breadth-first.
        if (mEvents != null)
        {
            foreach (var function in mEvents)
            {
                queue.Enqueue(function);
            }
        }

        if (mConditions != null)
        {
            foreach (var function in mConditions)
            {
                queue.Enqueue(function);
            }
        }

        if (mActions != null)
        {
            foreach (var function in mActions)
            {
                queue.Enqueue(function);
            }
        }

        while (queue.Count > 0)
        {
            var function = queue.Dequeue();
            // The config supplies the parameter list that gives each argument its declared type.
            var functionConfig = SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(function.FuncType);
            // A function with no config is skipped whole, so the functions nested in its arguments
            // are never reached.
            if (functionConfig == null)
            {
                continue;
            }

            foreach (var argValue in function.ArgList)
            {
                // An argument whose ParamIndex is past the config's parameter list has no declared
                // type and is left alone; e.g. with 2 params, index 2 is skipped.
                if (functionConfig.ParamList.Count <= argValue.ParamIndex)
                {
                    continue;
                }

                // When ValueType is not Function, the argument holds a plain value and is compared
                // against the target. When it is Function, only its nested function, if any, is
                // queued for the walk.
                if (argValue.ValueType != (int)FunctionValueType.Function)
                {
                    var argType = functionConfig.ParamList[argValue.ParamIndex].ArgType;
                    if (argType != propertyStr)
                    {
                        continue;
                    }

                    // Only arguments still holding srcValue change, so a second call with the same
                    // values returns false.
                    if (argValue.IntValue != srcValue)
                    {
                        continue;
                    }

                    argValue.IntValue = targetValue;
                    isChange = true;
                    continue;
                }

                // A Function-typed argument is never compared itself; only its nested function is
                // queued, when one is present.
                if (argValue.FunctionValue != null)
                {
                    queue.Enqueue(argValue.FunctionValue);
                }
            }
        }

        QueuePool<CustomFunction>.Recycle(queue);
        return isChange;
    }

    /// <summary>
    /// Float variant of the same walk. Values match only on exact equality, so 0.1f does not match
    /// a value that differs from it in the last bit.
    /// </summary>
    public bool ReplaceProperty(string propertyStr, float srcValue, float targetValue)
    {
        bool isChange = false;
        var queue = QueuePool<CustomFunction>.Get();
        if (mEvents != null)
        {
            foreach (var function in mEvents)
            {
                queue.Enqueue(function);
            }
        }

        if (mConditions != null)
        {
            foreach (var function in mConditions)
            {
                queue.Enqueue(function);
            }
        }

        if (mActions != null)
        {
            foreach (var function in mActions)
            {
                queue.Enqueue(function);
            }
        }

        while (queue.Count > 0)
        {
            var function = queue.Dequeue();
            var functionConfig = SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(function.FuncType);
            if (functionConfig == null)
            {
                continue;
            }

            foreach (var argValue in function.ArgList)
            {
                if (functionConfig.ParamList.Count <= argValue.ParamIndex)
                {
                    continue;
                }

                if (argValue.ValueType != (int)FunctionValueType.Function)
                {
                    var argType = functionConfig.ParamList[argValue.ParamIndex].ArgType;
                    if (argType != propertyStr)
                    {
                        continue;
                    }

                    // Exact comparison with no tolerance.
                    if (argValue.FloatValue != srcValue)
                    {
                        continue;
                    }

                    argValue.FloatValue = targetValue;
                    isChange = true;
                    continue;
                }

                if (argValue.FunctionValue != null)
                {
                    queue.Enqueue(argValue.FunctionValue);
                }
            }
        }

        QueuePool<CustomFunction>.Recycle(queue);
        return isChange;
    }

    /// <summary>
    /// Bool variant of the same walk; with srcValue false and targetValue true, every matching
    /// false argument is set to true.
    /// </summary>
    public bool ReplaceProperty(string propertyStr, bool srcValue, bool targetValue)
    {
        bool isChange = false;
        var queue = QueuePool<CustomFunction>.Get();
        if (mEvents != null)
        {
            foreach (var function in mEvents)
            {
                queue.Enqueue(function);
            }
        }

        if (mConditions != null)
        {
            foreach (var function in mConditions)
            {
                queue.Enqueue(function);
            }
        }

        if (mActions != null)
        {
            foreach (var function in mActions)
            {
                queue.Enqueue(function);
            }
        }

        while (queue.Count > 0)
        {
            var function = queue.Dequeue();
            var functionConfig = SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(function.FuncType);
            if (functionConfig == null)
            {
                continue;
            }

            foreach (var argValue in function.ArgList)
            {
                if (functionConfig.ParamList.Count <= argValue.ParamIndex)
                {
                    continue;
                }

                if (argValue.ValueType != (int)FunctionValueType.Function)
                {
                    var argType = functionConfig.ParamList[argValue.ParamIndex].ArgType;
                    if (argType != propertyStr)
                    {
                        continue;
                    }

                    if (argValue.BoolValue != srcValue)
                    {
                        continue;
                    }

                    argValue.BoolValue = targetValue;
                    isChange = true;
                    continue;
                }

                if (argValue.FunctionValue != null)
                {
                    queue.Enqueue(argValue.FunctionValue);
                }
            }
        }

        QueuePool<CustomFunction>.Recycle(queue);
        return isChange;
    }

    /// <summary>
    /// String variant of the same walk. Matching uses string value equality, which is
    /// case-sensitive, and a null srcValue matches arguments whose StringValue is null.
    /// </summary>
    public bool ReplaceProperty(string propertyStr, string srcValue, string targetValue)
    {
        bool isChange = false;
        var queue = QueuePool<CustomFunction>.Get();
        if (mEvents != null)
        {
            foreach (var function in mEvents)
            {
                queue.Enqueue(function);
            }
        }

        if (mConditions != null)
        {
            foreach (var function in mConditions)
            {
                queue.Enqueue(function);
            }
        }

        if (mActions != null)
        {
            foreach (var function in mActions)
            {
                queue.Enqueue(function);
            }
        }

        while (queue.Count > 0)
        {
            var function = queue.Dequeue();
            var functionConfig = SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(function.FuncType);
            if (functionConfig == null)
            {
                continue;
            }

            foreach (var argValue in function.ArgList)
            {
                if (functionConfig.ParamList.Count <= argValue.ParamIndex)
                {
                    continue;
                }

                if (argValue.ValueType != (int)FunctionValueType.Function)
                {
                    var argType = functionConfig.ParamList[argValue.ParamIndex].ArgType;
                    if (argType != propertyStr)
                    {
                        continue;
                    }

                    if (argValue.StringValue != srcValue)
                    {
                        continue;
                    }

                    argValue.StringValue = targetValue;
                    isChange = true;
                    continue;
                }

                if (argValue.FunctionValue != null)
                {
                    queue.Enqueue(argValue.FunctionValue);
                }
            }
        }

        QueuePool<CustomFunction>.Recycle(queue);
        return isChange;
    }
    #endregion
    
    /// <summary>
    /// Calls ResetFilter on every function of all three lists, events first.
    /// </summary>
    public void ResetFilter()
    {
        foreach (var function in mEvents)
        {
            function.ResetFilter();
        }
        foreach (var function in mConditions)
        {
            function.ResetFilter();
        }
        foreach (var function in mActions)
        {
            function.ResetFilter();
        }
    }

    /// <summary>
    /// Appends to the list for the given type; any other enum value adds nothing.
    /// </summary>
    public void AddFunction(TriggerComponentType componentType,CustomFunction function)
    {
        switch (componentType)
        {
            case TriggerComponentType.Event:
                mEvents.Add(function);
                break;
            case TriggerComponentType.Condition:
                mConditions.Add(function);
                break;
            case TriggerComponentType.Action:
                mActions.Add(function);
                break;
        }
    }

    /// <summary>
    /// Returns the live list, not a copy, so changes made through it change the trigger. Any type
    /// not matched falls back to the action list.
    /// </summary>
    public List<CustomFunction> GetFunctions(TriggerComponentType componentType)
    {
        switch (componentType)
        {
            case TriggerComponentType.Event:
                return mEvents;
            case TriggerComponentType.Condition:
                return mConditions;
            case TriggerComponentType.Action:
                return mActions;
        }

        return mActions;
    }
}

/// <summary>
/// Tree-view node standing for one parameter slot; items dropped on it are checked against the
/// slot's declared type.
/// </summary>
public class TriggerComponentChildRoot : ITreeViewData
{
    public string Text;
    public int ParamIndex;
    public FunctionParamConfig ParamConfig;

    /// <summary>
    /// Always returns an empty id.
    /// </summary>
    public string GetID()
    {
        return string.Empty;
    }

    public TreeViewData Convert()
    {
        // Wraps this node with line, checkbox and expand attributes.
        return TreeViewData.Get(this, true, TreeViewAttributes.Line | TreeViewAttributes.Checkbox | TreeViewAttributes.Expand);
    }

    public string GetText()
    {
        return Text;
    }

    /// <summary>
    /// Accepts only CustomFunction content, and only when its config's ReturnType equals this
    /// slot's ArgType; e.g. a function returning type T fits only a parameter of type T.
    /// </summary>
    public bool CanAddData(TreeViewData treeViewData)
    {
        if (treeViewData.mContent is CustomFunction function)
        {
            var functionConfig = SingletonMonoBehaviour<FunctionModel>.Instance.GetFunctionConfig(function.FuncType);
            if (ParamConfig.ArgType == functionConfig.ReturnType)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Plain data record with public fields and no logic.
/// </summary>
public class DelayTrigger
{
    public int Type;

    public int ID;
    
    public int QuarterTime;
    
    public string TriggerID;
    
    public bool SetEnabled;
}
