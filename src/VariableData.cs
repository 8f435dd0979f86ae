/*
 * Asset that defines one variable: its data type and an optional starting value. VariableSystem
 * loads every such asset under Resources/GameData and keys its state by the asset name.
 * VariableState copies only the default field that matches DataType.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Custom/VariableData")]
public class VariableData : ScriptableObject
{
    [SerializeField]
    VariableDataTypes dataType = default;
    /// <summary>
    /// When false, the variable starts unset, and every VariableState condition on it is false
    /// until something writes it.
    /// </summary>
    [SerializeField]
    bool hasDefaultValue = default;
    [SerializeField]
    bool defaultValueBool = default;
    [SerializeField]
    int defaultValueInt = default;
    [SerializeField]
    string defaultValueString = string.Empty;

    public VariableDataTypes DataType { get { return dataType; } }
    public bool HasDefaultValue { get { return hasDefaultValue; } }
    public bool DefaultValueBool { get { return defaultValueBool; } }
    public int DefaultValueInt { get { return defaultValueInt; } }
    public string DefaultValueString { get { return defaultValueString; } }

    public void InternalSetDataType(VariableDataTypes t)
    {
        dataType = t;
    }
    public void InternalSetHasDefaultValue(bool v)
    {
        hasDefaultValue = v;
    }
    public void InternalSetDefaultValueBool(bool v)
    {
        defaultValueBool = v;
    }
    public void InternalSetDefaultValueInt(int v)
    {
        defaultValueInt = v;
    }
    public void InternalSetDefaultValueString(string v)
    {
        defaultValueString = v;
    }
}
