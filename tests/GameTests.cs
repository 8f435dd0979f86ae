/*
 * Drives Game through the stub host, using the GameData assets that Resources loads from beside
 * the test binary. NewGame builds the scene the same way the example does, and a first RunFrame
 * runs Start. Each Answer is then checked for the stats, variables, day and next issue it leaves
 * behind. The last test loads the assets directly and checks that fields, enums, nested classes
 * and references between assets are read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Game.Instance and the frame loop are static, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// A Game on a GameObject with one Happiness stat, as the scene holds it; Awake has run.
    /// </summary>
    internal static Game NewGame()
    {
        StatSystem happiness = new StatSystem();
        Host.SetField(happiness, "icon", new Sprite());
        GameObject gameObject = new GameObject("Game");
        // The object stays inactive while statSystems is set, because Game.Awake copies each
        // stat's default when the object becomes active; Awake then runs on the SetActive(true)
        // below.
        gameObject.SetActive(false);
        Game game = gameObject.AddComponent<Game>();
        Host.SetField(game, "statSystems", new List<StatSystem> { happiness });
        gameObject.SetActive(true);
        return game;
    }

    [Fact]
    public void StartAnnouncesTheStatsAndAsksDayOnesFirstIssue()
    {
        Game game = NewGame();
        List<string> announced = new List<string>();
        game.OnStatChanged += (type, value) => announced.Add(type + " " + value);
        // This first frame runs Start, which announces each stat before asking an issue. The
        // handler is attached after Awake but before this frame, so it hears that announcement.
        Host.RunFrame(0.05f);

        Assert.Equal(new[] { "Happiness 100" }, announced);
        Assert.Equal(1, game.DayNum);
        Assert.Equal("Welcome", game.CurrentIssue.name);
    }

    [Fact]
    public void AnswersApplyTheirResultsAndLeadThroughFollowupsAndDays()
    {
        Game game = NewGame();
        Host.RunFrame(0.05f);
        Dictionary<string, VariableState> variables = game.VariableSystem.VariableStates;
        List<int> happiness = new List<int>();
        game.OnStatChanged += (type, value) => happiness.Add(value);

        game.Answer(true);
        // Answer applies Welcome's yes results and then Harvest's intro within one call, and only
        // one change is heard: 100 to 110.
        Assert.Equal(new[] { 110 }, happiness);
        Assert.True(variables["Crowned"].GetValueBool());
        Assert.Equal("Queen", variables["Title"].GetValueString());
        Assert.Equal("Harvest", game.CurrentIssue.name);

        // The feast's followup comes next, and its intro pays the cooks.
        game.Answer(true);
        // Harvest's yes adds 20 (110 to 130) and names FeastBill as its followup, which NextIssue
        // takes ahead of any search.
        Assert.Equal(130, game.GetStat(StatTypes.Happiness));
        Assert.Equal("FeastBill", game.CurrentIssue.name);
        Assert.Equal(3, variables["Gold"].GetValueInt());

        // No question: the answer only moves on. Day 1 is done, Welcome does not come back, and
        // Harvest outranks Festival.
        game.Answer(true);
        Assert.Equal(130, game.GetStat(StatTypes.Happiness));
        // FindIssue finds nothing left for day 1, so NextIssue raises DayNum and searches again;
        // Harvest, last asked on day 1, may be asked on day 2.
        Assert.Equal(2, game.DayNum);
        Assert.Equal("Harvest", game.CurrentIssue.name);

        game.Answer(false);
        Assert.Equal(120, game.GetStat(StatTypes.Happiness));
        // The no dialog takes Happiness from 130 to 120 and lifts Gold from 3 to 5.
        Assert.Equal(5, variables["Gold"].GetValueInt());
        Assert.Equal("Festival", game.CurrentIssue.name);
    }

    [Fact]
    public void WhenANewDayHasNoIssueEitherThereIsNothingToAsk()
    {
        Game game = NewGame();
        Host.RunFrame(0.05f);

        // Not crowned, so no harvest; Happiness 90 keeps the festival out.
        game.Answer(false);
        // Both searches fail, the first on day 1 and the second after DayNum rises to 2, so
        // AskIssue stores null.
        Assert.Null(game.CurrentIssue);
        Assert.Equal(2, game.DayNum);
    }

    [Fact]
    public void AssetsLoadWithTheirFieldsAndReferences()
    {
        IssueData harvest = System.Array.Find(Resources.LoadAll<IssueData>("GameData"), issue => issue.name == "Harvest");
        CharacterData advisor = Assert.Single(Resources.LoadAll<CharacterData>("GameData"));

        // Resources keeps one object per file, so the character Harvest refers to is the very
        // instance LoadAll returns.
        Assert.Same(advisor, harvest.CharacterData);
        // Floats are parsed with the invariant culture, so 1.2 reads the same on any machine.
        Assert.Equal(1.2f, advisor.VoicePitchMax);
        Assert.Equal(0.8f, advisor.NameColor.b);
        Assert.Equal(IssuePriorityLevels.High, harvest.Priority);
        Assert.True(harvest.EndsInQuestion);
        Assert.Equal("Shall we hold a feast?", harvest.IssueIntroDialog.Lines[1].DialogText);
        Assert.Empty(harvest.IssueIntroDialog.VariableResults.Assignments);
        Assert.Equal(20, harvest.IssueYesDialog.StatResults[0].ChangeAmount);
        Assert.Equal("FeastBill", harvest.IssueYesDialog.FollowupIssue.name);
        Assert.Equal(VariableAssignmentLogicTypes.IncrementByVar, harvest.IssueNoDialog.VariableResults.Assignments[0].AssignmentType);
    }
}
