/*
 * Serialized description of one test that VariableSystem.Evaluate and VariableState.Evaluate read.
 * The compare type decides which fields matter: VariableState uses the variable and the value
 * field matching its data type, while DayNum and StatType compare a number with ValueInt, and
 * StatType also names the stat. Fields the chosen compare type does not use are kept but ignored.
 */
using UnityEngine;

/// <summary>
/// Describes a condition. This class is editable in the inspector.
/// </summary>
[System.Serializable]
public class Condition
{
    /// <summary>
    /// If we're evaluating a condition about a variable, a stat, etc.
    /// </summary>
    [SerializeField]
    ConditionCompareTypes conditionCompareType = default;
    /// <summary>
    /// eg. Equals, NE, GT.
    /// </summary>
    [SerializeField]
    ConditionLogicTypes conditionLogicType = default;
    /// <summary>
    /// Its asset name is the key VariableSystem uses to find the live state, and its DataType picks
    /// which value field is compared.
    /// </summary>
    [SerializeField]
    VariableData variableData = default;
    [SerializeField]
    StatTypes statType = default;
    [SerializeField]
    bool valueBool = default;
    [SerializeField]
    int valueInt = default;
    [SerializeField]
    string valueString = string.Empty;

    public ConditionCompareTypes ConditionCompareType { get { return conditionCompareType; } }
    public ConditionLogicTypes ConditionLogicType { get { return conditionLogicType; } }
    public VariableData VariableData { get { return variableData; } }
    public StatTypes StatType { get { return statType;} }
    public bool ValueBool { get { return valueBool; } }
    public int ValueInt { get { return valueInt; } }
    public string ValueString { get { return valueString; } }

    /// <summary>
    /// Setters only write the field; none checks that the value fields agree with the chosen
    /// compare and logic types.
    /// </summary>
    public void InternalSetConditionCompareType(ConditionCompareTypes type)
    {
        conditionCompareType = type;
    }
    public void InternalSetConditionLogicType(ConditionLogicTypes type)
    {
        conditionLogicType = type;
    }
    public void InternalSetVariableData(VariableData d)
    {
        variableData = d;
    }
    public void InternalSetStatType(StatTypes t)
    {
        statType = t;
    }

    public void InternalSetValueBool(bool v)
    {
        valueBool = v;
    }
    public void InternalSetValueInt(int v)
    {
        valueInt = v;
    }
    public void InternalSetValueString(string v)
    {
        valueString = v;
    }
}
