/*
 * Owns every variable's live state, and applies and tests data-driven assignments and conditions.
 * The constructor builds one VariableState per VariableData asset under Resources/GameData, keyed
 * by asset name, and subscribes to each one. State changes are relayed as a typed event followed
 * by OnAnyVariableChanged. The Evaluate overloads for assignment lists and assignments write
 * through SetVariable. Those for condition lists and conditions read variable states,
 * Game.Instance.DayNum or a stat from Game.Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class VariableSystem
{
    // Event for internal variables being changed
    // External subscribers can use this.
    public System.Action<VariableData, int> OnIntVariableChanged = default;
    /// <summary>
    /// Each typed event is raised with the asset and its new value. These are public fields, so
    /// assigning with = replaces any other handlers.
    /// </summary>
    public System.Action<VariableData, bool> OnBoolVariableChanged = default;
    public System.Action<VariableData, string> OnStringVariableChanged = default;
    /// <summary>
    /// Raised after the typed event for every change to an Int, Bool or String variable.
    /// </summary>
    public System.Action OnAnyVariableChanged = default;

    /// <summary>
    /// Keyed by VariableData asset name, so Set and Get need the asset's name to match a loaded
    /// one.
    /// </summary>
    Dictionary<string, VariableState> variableStates = new Dictionary<string, VariableState>();

    /// <summary>
    /// Returns the live dictionary, so changes made through it affect this system.
    /// </summary>
    public Dictionary<string, VariableState> VariableStates
    {
        get { return variableStates; }
    }

    public VariableSystem()
    {
        // Defaults are applied inside each VariableState constructor before the handler is added,
        // so no change events fire during loading.
        foreach (VariableData data in Resources.LoadAll<VariableData>("GameData"))
        {
            VariableState s = new VariableState(data);
            // If two assets share a name, the one loaded later replaces the earlier one in the
            // table.
            variableStates[data.name] = s;
            s.OnValueWasChanged += VariableWasChanged;
        }
    }

    /// <summary>
    /// A variable whose type is none of the three raises no event at all.
    /// </summary>
    void VariableWasChanged(VariableState state)
    {
        if (state.Data.DataType == VariableDataTypes.Int)
        {
            if (OnIntVariableChanged != null)
            {
                OnIntVariableChanged(state.Data, state.GetValueInt());
            }
            if (OnAnyVariableChanged != null)
            {
                OnAnyVariableChanged();
            }
        }
        else if (state.Data.DataType == VariableDataTypes.Bool)
        {
            if (OnBoolVariableChanged != null)
            {
                OnBoolVariableChanged(state.Data, state.GetValueBool());
            }
            if (OnAnyVariableChanged != null)
            {
                OnAnyVariableChanged();
            }
        }
        else if (state.Data.DataType == VariableDataTypes.String)
        {
            if (OnStringVariableChanged != null)
            {
                OnStringVariableChanged(state.Data, state.GetValueString());
            }
            if (OnAnyVariableChanged != null)
            {
                OnAnyVariableChanged();
            }
        }
    }

    public void Evaluate(VariableAssignmentList assignmentList)
    {
        for (int i = 0; i < assignmentList.Assignments.Count; i++)
        {
            // Order matters: with score 3, incrementing it by 2 and then copying it into another
            // Int variable copies 5.
            Evaluate(assignmentList.Assignments [i]);
        }
    }
    public void Evaluate(VariableAssignment assignment)
    {
        // Each branch dispatches on the target's data type; a type outside the three makes SetTo
        // and SetToVar do nothing.
        if (assignment.AssignmentType == VariableAssignmentLogicTypes.SetTo)
        {
            if (assignment.VariableData.DataType == VariableDataTypes.Bool)
            {
                SetVariable(assignment.VariableData, assignment.ValueBool);
            }
            else if (assignment.VariableData.DataType == VariableDataTypes.Int)
            {
                SetVariable(assignment.VariableData, assignment.ValueInt);
            }
            else if (assignment.VariableData.DataType == VariableDataTypes.String)
            {
                SetVariable(assignment.VariableData, assignment.ValueString);
            }
        }
        else if (assignment.AssignmentType == VariableAssignmentLogicTypes.SetToVar)
        {
            if (assignment.VariableData.DataType == VariableDataTypes.Bool)
            {
                // The source is read through the target's type, so a source of another type yields
                // its slot for the target's type, not a converted value.
                SetVariable(assignment.VariableData, GetBoolVariable(assignment.ValueVariableData));
            }
            else if (assignment.VariableData.DataType == VariableDataTypes.Int)
            {
                SetVariable(assignment.VariableData, GetIntVariable(assignment.ValueVariableData));
            }
            else if (assignment.VariableData.DataType == VariableDataTypes.String)
            {
                SetVariable(assignment.VariableData, GetStringVariable(assignment.ValueVariableData));
            }
        }
        else if (assignment.AssignmentType == VariableAssignmentLogicTypes.IncrementByVal)
        {
            if(assignment.VariableData.DataType == VariableDataTypes.Int)
            {
                // Example: score 3 with ValueInt 2 becomes 5; a negative ValueInt subtracts.
                SetVariable(assignment.VariableData, GetIntVariable(assignment.VariableData) + assignment.ValueInt);
            }
            else
            {
                Debug.LogError("Can't do an increment by val with a non-int variable: " + assignment.VariableData.name);
            }
        }
        else if (assignment.AssignmentType == VariableAssignmentLogicTypes.IncrementByVar)
        {
            if(assignment.VariableData.DataType == VariableDataTypes.Int)
            {
                // Adds the source variable's int slot to the target's, with both read at this
                // moment.
                SetVariable(assignment.VariableData, GetIntVariable (assignment.VariableData) + GetIntVariable(assignment.ValueVariableData));
            }
            else
            {
                Debug.LogError("Can't do an increment by val with a non-int variable: " + assignment.VariableData.name);
            }
        }
        else if (assignment.AssignmentType == VariableAssignmentLogicTypes.Toggle)
        {
            if (assignment.VariableData.DataType == VariableDataTypes.Bool)
            {
                // Reads the current bool and writes its negation, so an unset variable without a
                // default, stored as false, becomes true.
                SetVariable(assignment.VariableData, !GetBoolVariable(assignment.VariableData));
            }
            else
            {
                Debug.LogError("Can't do a toggle with a non-bool variable: " + assignment.VariableData.name);
            }
        }
    }
    
    public bool Evaluate(ConditionList conditionList)
        {
            // An empty list counts as true under All and as false under AnyTrue.
            if (conditionList.LogicType == ConditionListLogicTypes.All)
            {
                // loop and return false if anything is false
                bool allTrue = true;
                for (int i = 0; i < conditionList.Conditions.Count; i++)
                {
                    // Stops at the first false, so later conditions are not evaluated.
                    if (Evaluate(conditionList.Conditions [i]) == false)
                    {
                        allTrue = false;
                        break;
                    }
                }
                return allTrue;
            }
            else if (conditionList.LogicType == ConditionListLogicTypes.AnyTrue)
            {
                // loop and return as soon as anything is true
                for (int i = 0; i < conditionList.Conditions.Count; i++)
                {
                    // Stops at the first true.
                    if (Evaluate(conditionList.Conditions [i]) == true)
                    {
                        return true;
                    }
                }
                // return false if we didn't find anything true
                return false;
            }
            else
            {
                Debug.LogError("Unsupported logic type: "+conditionList.LogicType);
                return false;
            }
        }
    
    /// <summary>
    /// Evaluates a single condition.
    /// </summary>
    public bool Evaluate(Condition condition)
    {
        if (condition.ConditionCompareType == ConditionCompareTypes.VariableState)
        {
            // A variable that is not in the table falls through to the final false without
            // logging.
            if (variableStates.ContainsKey(condition.VariableData.name))
            {
                VariableState state = variableStates [condition.VariableData.name];
                return state.Evaluate(condition);
            }
        }
        else if (condition.ConditionCompareType == ConditionCompareTypes.DayNum || condition.ConditionCompareType == ConditionCompareTypes.StatType)
        {
            // DayNum and StatType share one integer comparison; only the source of the value
            // differs.
            int value = 0;
            if (condition.ConditionCompareType == ConditionCompareTypes.DayNum)
            {
                value = Game.Instance.DayNum;
            }
            if (condition.ConditionCompareType == ConditionCompareTypes.StatType)
            {
                value = Game.Instance.GetStat(condition.StatType);
            }

            // Example: on day 3, GTE 3 and LTE 3 are true, and GT 3 is false.
            if (condition.ConditionLogicType == ConditionLogicTypes.Equals)
            {
                return value == condition.ValueInt;
            }
            else if (condition.ConditionLogicType == ConditionLogicTypes.GT)
            {
                return value > condition.ValueInt;
            }
            else if (condition.ConditionLogicType == ConditionLogicTypes.GTE)
            {
                return value >= condition.ValueInt;
            }
            else if (condition.ConditionLogicType == ConditionLogicTypes.LT)
            {
                return value < condition.ValueInt;
            }
            else if (condition.ConditionLogicType == ConditionLogicTypes.LTE)
            {
                return value <= condition.ValueInt;
            }
            else if (condition.ConditionLogicType == ConditionLogicTypes.NE)
            {
                return value != condition.ValueInt;
            }
            else
            {
                Debug.LogError("Unsupported logictype " + condition.ConditionLogicType + " for dataType int");
                return false;
            }
        }
        // Reached for a missing variable or an unknown compare type; nothing is logged.
        return false;
    }

    public void SetVariable(VariableData data, int valueInt)
    {
        // The dictionary indexer throws KeyNotFoundException for a name that was not loaded.
        // Setting an equal value still raises the change events.
        variableStates [data.name].SetValueInt(valueInt);
    }
    public void SetVariable(VariableData data, bool valueBool)
    {
        variableStates [data.name].SetValueBool(valueBool);
    }
    public void SetVariable(VariableData data, string valueString)
    {
        variableStates [data.name].SetValueString(valueString);
    }
    
    public int GetIntVariable(VariableData data)
    {
        // Returns the int slot whatever the variable's declared type; missing names throw just as
        // they do in SetVariable.
        return variableStates [data.name].GetValueInt();
    }
    public bool GetBoolVariable(VariableData data)
    {
        return variableStates [data.name].GetValueBool();
    }
    public string GetStringVariable(VariableData data)
    {
        return variableStates [data.name].GetValueString();
    }
}
