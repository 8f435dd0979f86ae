// Only the members the scripts use, in this order: assets store them as numbers.

public enum StatTypes
{
    Happiness
}

public enum ConditionCompareTypes
{
    VariableState,
    DayNum,
    StatType
}

public enum ConditionLogicTypes
{
    Equals,
    NE,
    GT,
    GTE,
    LT,
    LTE
}

public enum ConditionListLogicTypes
{
    All,
    AnyTrue
}

public enum VariableDataTypes
{
    Bool,
    Int,
    String
}

public enum VariableAssignmentLogicTypes
{
    SetTo,
    SetToVar,
    IncrementByVal,
    IncrementByVar,
    Toggle
}

public enum IssuePriorityLevels
{
    Low,
    Normal,
    High
}
