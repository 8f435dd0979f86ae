/*
 * Checks VariableSystem against the variables in the GameData assets. xUnit builds a new instance
 * of this class for each test, so each test gets a fresh system holding the four loaded variables,
 * reached by name through Data. The helpers build assignments and conditions through the Internal
 * setters. The tests cover assignment order and events, wrong-type assignments, comparisons of
 * bool, int and string variables and of day and stat, and list logic.
 */
using System.Collections.Generic;
using Xunit;

public class VariableSystemTests
{
    /// <summary>
    /// A new instance per test means each test starts from the asset defaults: Gold 10, Title
    /// Princess and Crowned unset.
    /// </summary>
    VariableSystem variables = new VariableSystem();

    VariableData Data(string name)
    {
        // Looks a VariableData up by its asset name; a name that was not loaded makes the
        // dictionary indexer throw KeyNotFoundException.
        return variables.VariableStates[name].Data;
    }

    /// <summary>
    /// valueData is passed to its setter even when null, so an assignment without a variable source
    /// holds null there.
    /// </summary>
    static VariableAssignment Assignment(VariableData data, VariableAssignmentLogicTypes type, int valueInt = 0, VariableData valueData = null)
    {
        VariableAssignment assignment = new VariableAssignment();
        assignment.InternalSetVariableData(data);
        assignment.InternalSetAssignmentType(type);
        assignment.InternalSetValueInt(valueInt);
        assignment.InternalSetValueVariableData(valueData);
        return assignment;
    }

    /// <summary>
    /// data may be null for DayNum and StatType compares, which test the day and a stat rather than
    /// a variable.
    /// </summary>
    static Condition Compare(ConditionCompareTypes compare, ConditionLogicTypes logic, VariableData data = null, int valueInt = 0)
    {
        Condition condition = new Condition();
        condition.InternalSetConditionCompareType(compare);
        condition.InternalSetConditionLogicType(logic);
        condition.InternalSetVariableData(data);
        condition.InternalSetValueInt(valueInt);
        return condition;
    }

    [Fact]
    public void LoadsEveryVariableWithItsDefault()
    {
        Assert.Equal(4, variables.VariableStates.Count);
        Assert.False(variables.VariableStates["Crowned"].WasSet);
        Assert.Equal(10, variables.GetIntVariable(Data("Gold")));
        Assert.Equal("Princess", variables.GetStringVariable(Data("Title")));
    }

    [Fact]
    public void AppliesEachAssignmentTypeInListOrderWithTheTypedEventFirst()
    {
        List<string> events = new List<string>();
        variables.OnIntVariableChanged += (data, value) => events.Add(data.name + " " + value);
        variables.OnBoolVariableChanged += (data, value) => events.Add(data.name + " " + value);
        variables.OnStringVariableChanged += (data, value) => events.Add(data.name + " " + value);
        variables.OnAnyVariableChanged += () => events.Add("any");
        VariableAssignment title = Assignment(Data("Title"), VariableAssignmentLogicTypes.SetTo);
        title.InternalSetValueString("Queen");
        VariableAssignmentList list = new VariableAssignmentList();
        list.Assignments.AddRange(new[] {
            Assignment(Data("Gold"), VariableAssignmentLogicTypes.SetTo, 5),
            Assignment(Data("Gold"), VariableAssignmentLogicTypes.IncrementByVal, 2),
            Assignment(Data("Gold"), VariableAssignmentLogicTypes.IncrementByVar, 0, Data("Tax")),
            Assignment(Data("Tax"), VariableAssignmentLogicTypes.SetToVar, 0, Data("Gold")),
            Assignment(Data("Crowned"), VariableAssignmentLogicTypes.Toggle),
            title,
        });

        variables.Evaluate(list);

        // Gold is set to 5, then 5 + 2 = 7, then 7 plus Tax (2, by this trace) = 9. Tax then
        // copies Gold as 9, and Crowned toggles from unset to True. Each change raises its typed
        // event before OnAnyVariableChanged.
        Assert.Equal(new[] { "Gold 5", "any", "Gold 7", "any", "Gold 9", "any", "Tax 9", "any", "Crowned True", "any", "Title Queen", "any" }, events);
    }

    [Fact]
    public void WrongTypeIncrementsAndTogglesChangeNothing()
    {
        int changes = 0;
        variables.OnAnyVariableChanged += () => changes++;

        // An increment needs an int variable and Toggle needs a bool, so each of these mismatches
        // is skipped: no event fires and Crowned stays unset.
        variables.Evaluate(Assignment(Data("Crowned"), VariableAssignmentLogicTypes.IncrementByVal, 1));
        variables.Evaluate(Assignment(Data("Title"), VariableAssignmentLogicTypes.IncrementByVar, 0, Data("Gold")));
        variables.Evaluate(Assignment(Data("Gold"), VariableAssignmentLogicTypes.Toggle));

        Assert.Equal(0, changes);
        Assert.False(variables.VariableStates["Crowned"].WasSet);
        Assert.Equal(10, variables.GetIntVariable(Data("Gold")));
    }

    [Fact]
    public void AnUnsetVariableFailsEveryCompare()
    {
        // While Crowned is unset it is neither equal to false nor unequal to true; once set to
        // false, both compares hold.
        Condition isFalse = Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.Equals, Data("Crowned"));
        Condition isNotTrue = Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.NE, Data("Crowned"));
        isNotTrue.InternalSetValueBool(true);
        Assert.False(variables.Evaluate(isFalse));
        Assert.False(variables.Evaluate(isNotTrue));

        variables.SetVariable(Data("Crowned"), false);
        Assert.True(variables.Evaluate(isFalse));
        Assert.True(variables.Evaluate(isNotTrue));
    }

    [Fact]
    public void ComparesIntAndStringVariables()
    {
        // Gold is 10: equal to 10, not unequal, greater than 9, at least 10, not less than 10, and
        // at most 10.
        Assert.True(variables.Evaluate(Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.Equals, Data("Gold"), 10)));
        Assert.False(variables.Evaluate(Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.NE, Data("Gold"), 10)));
        Assert.True(variables.Evaluate(Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.GT, Data("Gold"), 9)));
        Assert.True(variables.Evaluate(Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.GTE, Data("Gold"), 10)));
        Assert.False(variables.Evaluate(Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.LT, Data("Gold"), 10)));
        Assert.True(variables.Evaluate(Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.LTE, Data("Gold"), 10)));

        Condition title = Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.Equals, Data("Title"));
        title.InternalSetValueString("Princess");
        Assert.True(variables.Evaluate(title));
        // String equality is case-sensitive, so princess does not match Princess.
        title.InternalSetValueString("princess");
        Assert.False(variables.Evaluate(title));
        title.InternalSetConditionLogicType(ConditionLogicTypes.NE);
        Assert.True(variables.Evaluate(title));
    }

    [Fact]
    public void AnUnsupportedLogicTypeFails()
    {
        variables.SetVariable(Data("Crowned"), true);
        // Only Equals and NE apply to bools and strings, so GTE on a bool and LTE on a string are
        // false even when the values match.
        Condition crowned = Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.GTE, Data("Crowned"));
        crowned.InternalSetValueBool(true);
        Assert.False(variables.Evaluate(crowned));
        Condition title = Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.LTE, Data("Title"));
        title.InternalSetValueString("Princess");
        Assert.False(variables.Evaluate(title));
    }

    [Fact]
    public void DayNumAndStatComparesReadGameAndFailOnUnsupportedLogic()
    {
        Game game = GameTests.NewGame();

        // A new game is on day 1, and with no frame run no issue has touched Happiness, which is
        // below 101. A logic value outside the enum (99) gives false rather than an error.
        Assert.True(game.VariableSystem.Evaluate(Compare(ConditionCompareTypes.DayNum, ConditionLogicTypes.Equals, null, 1)));
        Assert.False(game.VariableSystem.Evaluate(Compare(ConditionCompareTypes.DayNum, ConditionLogicTypes.GT, null, 1)));
        Assert.True(game.VariableSystem.Evaluate(Compare(ConditionCompareTypes.StatType, ConditionLogicTypes.LT, null, 101)));
        Assert.False(game.VariableSystem.Evaluate(Compare(ConditionCompareTypes.StatType, ConditionLogicTypes.GTE, null, 101)));
        Assert.False(game.VariableSystem.Evaluate(Compare(ConditionCompareTypes.DayNum, (ConditionLogicTypes)99, null, 1)));
    }

    [Fact]
    public void ListsNeedAllOrAnyTrue()
    {
        ConditionList list = new ConditionList();
        // An empty All list is true and an empty AnyTrue list is false, as for all and any over
        // nothing.
        Assert.True(variables.Evaluate(list));
        list.InternalSetLogicType(ConditionListLogicTypes.AnyTrue);
        Assert.False(variables.Evaluate(list));

        Condition goldIsTen = Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.Equals, Data("Gold"), 10);
        list.Conditions.Add(goldIsTen);
        list.Conditions.Add(Compare(ConditionCompareTypes.VariableState, ConditionLogicTypes.Equals, Data("Gold"), 11));
        // Gold 10 meets only the first condition, so AnyTrue holds, while All fails until the Gold
        // 11 condition is removed.
        Assert.True(variables.Evaluate(list));
        list.InternalSetLogicType(ConditionListLogicTypes.All);
        Assert.False(variables.Evaluate(list));

        list.Conditions.RemoveAt(1);
        Assert.True(variables.Evaluate(list));
        // 2 names no ConditionListLogicTypes member, and such a list evaluates as false.
        list.InternalSetLogicType((ConditionListLogicTypes)2);
        Assert.False(variables.Evaluate(list));
    }
}
