/*
 * Serialized description of one write to a variable, applied by VariableSystem.Evaluate.
 * AssignmentType picks where the value comes from: a literal field matching the target's data
 * type, another variable, a fixed or variable increment, or a bool toggle.
 */
using UnityEngine;

[System.Serializable]
public class VariableAssignment
{
    [SerializeField]
    VariableData variableData = default;
    [SerializeField]
    VariableAssignmentLogicTypes assignmentType = default;
    [SerializeField]
    bool valueBool = default;
    /// <summary>
    /// Read by SetTo on Int targets and used as the amount for IncrementByVal.
    /// </summary>
    [SerializeField]
    int valueInt = default;
    /// <summary>
    /// Source variable for SetToVar and IncrementByVar, looked up by its asset name.
    /// </summary>
    [SerializeField]
    VariableData valueVariableData = default;
    [SerializeField]
    string valueString = string.Empty;

    public VariableData VariableData { get { return variableData; } }
    public VariableAssignmentLogicTypes AssignmentType { get { return assignmentType; } }
    public bool ValueBool { get { return valueBool; } }
    public int ValueInt { get { return valueInt; } }
    public string ValueString { get { return valueString; }}
    public VariableData ValueVariableData { get { return valueVariableData; } }

    public void InternalSetVariableData(VariableData d)
    {
        variableData = d;
    }
    public void InternalSetAssignmentType(VariableAssignmentLogicTypes type)
    {
        assignmentType = type;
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
    public void InternalSetValueVariableData(VariableData data)
    {
        valueVariableData = data;
    }
}
