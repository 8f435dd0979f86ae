/*
 * Live value of one VariableData during play. It has three value slots, but only the one matching
 * the data type is meaningful. wasSet tracks whether any value has been written, either a default
 * in the constructor or a setter. Each setter raises OnValueWasChanged, which VariableSystem
 * relays, and Evaluate compares the matching slot with a Condition's literal value.
 */
using UnityEngine;

public class VariableState
{
    VariableData data = default;
    /// <summary>
    /// Stays false until a default or a setter writes a value; Evaluate returns false for any
    /// condition while it is false.
    /// </summary>
    bool wasSet = false;
    bool valueBool = default;
    int valueInt = default;
    string valueString = string.Empty;

    public VariableData Data { get { return data; } }
    public bool WasSet { get { return wasSet; } } 
    
    /// <summary>
    /// Public field, so any code can add or replace handlers; VariableSystem adds its relay right
    /// after construction.
    /// </summary>
    public System.Action<VariableState> OnValueWasChanged = default;

    public VariableState(VariableData _data)
    {
        data = _data;
        // set as default value.
        if (_data.HasDefaultValue)
        {
            wasSet = true;
            // Only the slot matching DataType gets the default. Any other type leaves every slot
            // at its initial value but still marks the state as set.
            if (_data.DataType == VariableDataTypes.Bool)
            {
                valueBool = _data.DefaultValueBool;
            }
            else if (_data.DataType == VariableDataTypes.Int)
            {
                valueInt = _data.DefaultValueInt;
            }
            else if (_data.DataType == VariableDataTypes.String)
            {
                valueString = _data.DefaultValueString;
            }
            // No one can have subscribed yet inside the constructor, so this raises nothing and
            // defaults never reach VariableSystem's events.
            ValueChangedEvent();
        }
    }

    /// <summary>
    /// Sets internal value and calls event.
    /// </summary>
    public void SetValueInt (int i)
    {
        // Setters neither check the data type nor compare with the old value, so writing the same
        // number again still raises the event.
        wasSet = true;
        valueInt = i;
        ValueChangedEvent();
    }
    /// <summary>
    /// Gets internal value.
    /// </summary>
    public int GetValueInt()
    {
        return valueInt;
    }

    public void SetValueBool(bool b)
    {
        wasSet = true;
        valueBool = b;
        ValueChangedEvent();
    }
    public bool GetValueBool()
    {
        return valueBool;
    }
    public void SetValueString(string s)
    {
        wasSet = true;
        valueString = s;
        ValueChangedEvent();
    }
    public string GetValueString()
    {
        return valueString;
    }

    private void ValueChangedEvent()
    {
        if (OnValueWasChanged != null)
        {
            OnValueWasChanged(this);
        }
    }
    
    /// <summary>
    /// Actually checks internal state against the passed condition.
    /// </summary>
    public bool Evaluate(Condition condition)
    {
        if (condition.ConditionCompareType == ConditionCompareTypes.VariableState)
        {
            // if not set, return - the variable has no meaning yet.
            if (wasSet == false)
            {
                // This holds for NE too: an unset variable is not "not equal" to anything.
                return false;
            }

            // The type comes from the condition's variable; VariableSystem picks this state by
            // that asset's name.
            if (condition.VariableData.DataType == VariableDataTypes.Bool)
            {
                if (condition.ConditionLogicType == ConditionLogicTypes.Equals)
                {
                    return GetValueBool() == condition.ValueBool;
                }
                else if (condition.ConditionLogicType == ConditionLogicTypes.NE)
                {
                    return GetValueBool() != condition.ValueBool;
                }
                else
                {
                    Debug.LogError("Unsupported logictype "+condition.ConditionLogicType+" for dataType bool");
                    return false;
                }
            }
            else if (condition.VariableData.DataType == VariableDataTypes.Int)
            {
                if (condition.ConditionLogicType == ConditionLogicTypes.Equals)
                {
                    // Example: a stored 5 with condition value 5 gives true for Equals, GTE and
                    // LTE, and false for GT, LT and NE.
                    return GetValueInt() == condition.ValueInt;
                }
                else if (condition.ConditionLogicType == ConditionLogicTypes.GT)
                {
                    return GetValueInt() > condition.ValueInt;
                }
                else if (condition.ConditionLogicType == ConditionLogicTypes.GTE)
                {
                    return GetValueInt() >= condition.ValueInt;
                }
                else if (condition.ConditionLogicType == ConditionLogicTypes.LT)
                {
                    return GetValueInt() < condition.ValueInt;
                }
                else if (condition.ConditionLogicType == ConditionLogicTypes.LTE)
                {
                    return GetValueInt() <= condition.ValueInt;
                }
                else if (condition.ConditionLogicType == ConditionLogicTypes.NE)
                {
                    return GetValueInt() != condition.ValueInt;
                }
                else
                {
                    Debug.LogError ("Unsupported logictype "+condition.ConditionLogicType+" for dataType int");
                    return false;
                }
            }
            else if (condition.VariableData.DataType == VariableDataTypes.String)
            {
                if (condition.ConditionLogicType == ConditionLogicTypes.Equals)
                {
                    // C# string equality compares contents ordinally, not references.
                    return GetValueString() == condition.ValueString;
                }
                else if (condition.ConditionLogicType == ConditionLogicTypes.NE)
                {
                    return GetValueString() != condition.ValueString;
                }
                else
                {
                    Debug.LogError ("Unsupported logictype "+condition.ConditionLogicType+" for dataType string");
                    return false;
                }
            }
            else
            {
                Debug.LogError ("Unsupported dataType: " + condition.VariableData.DataType);
                return false;
            }
            
        }
        else
        {
            // DayNum and StatType conditions are handled in VariableSystem.Evaluate instead.
            Debug.LogError("You called Evaluate() on a VariableState but the Condition wants to compare "+condition.ConditionCompareType);
            return false;
        }
    }
}
