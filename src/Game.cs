using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the game: holds the stats, the variables and the day, and asks the issues one at a time.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game Instance;

    /// <summary>
    /// The stats, each edited inline in the scene.
    /// </summary>
    [SerializeField]
    List<StatSystem> statSystems = new List<StatSystem>();

    public System.Action<StatTypes, int> OnStatChanged = default;

    Dictionary<StatTypes, int> stats = new Dictionary<StatTypes, int>();
    VariableSystem variableSystem;
    List<IssueData> issues = new List<IssueData>();
    /// <summary>
    /// The day each issue was last asked on; an issue missing here was never asked.
    /// </summary>
    Dictionary<IssueData, int> dayAsked = new Dictionary<IssueData, int>();
    IssueData currentIssue;
    IssueDialog lastDialog;
    int dayNum = 1;

    public int DayNum { get { return dayNum; } }
    public VariableSystem VariableSystem { get { return variableSystem; } }
    public IssueData CurrentIssue { get { return currentIssue; } }

    private void Awake()
    {
        Instance = this;
        foreach (StatSystem stat in statSystems)
        {
            stats[stat.Type] = stat.DefaultValue;
        }
        variableSystem = new VariableSystem();
        issues.AddRange(Resources.LoadAll<IssueData>("GameData"));
    }

    private void Start()
    {
        foreach (StatSystem stat in statSystems)
        {
            if (OnStatChanged != null)
            {
                OnStatChanged(stat.Type, stats[stat.Type]);
            }
        }
        AskIssue(NextIssue());
    }

    public StatSystem FindStatSystem(StatTypes type)
    {
        return statSystems.Find(stat => stat.Type == type);
    }

    public int GetStat(StatTypes type)
    {
        return stats[type];
    }

    /// <summary>
    /// The player's answer to the current issue; one that does not end in a question only moves on.
    /// </summary>
    public void Answer(bool yes)
    {
        if (currentIssue.EndsInQuestion)
        {
            ApplyResults(yes ? currentIssue.IssueYesDialog : currentIssue.IssueNoDialog);
        }
        AskIssue(NextIssue());
    }

    void AskIssue(IssueData issue)
    {
        currentIssue = issue;
        if (issue != null)
        {
            dayAsked[issue] = dayNum;
            ApplyResults(issue.IssueIntroDialog);
        }
    }

    void ApplyResults(IssueDialog dialog)
    {
        lastDialog = dialog;
        foreach (IssueStatEffect effect in dialog.StatResults)
        {
            stats[effect.StatType] += effect.ChangeAmount;
            if (OnStatChanged != null)
            {
                OnStatChanged(effect.StatType, stats[effect.StatType]);
            }
        }
        variableSystem.Evaluate(dialog.VariableResults);
    }

    /// <summary>
    /// The last dialog's followup, else today's best issue; when none is left, the next day's.
    /// </summary>
    IssueData NextIssue()
    {
        if (lastDialog != null && lastDialog.FollowupIssue != null)
        {
            return lastDialog.FollowupIssue;
        }
        IssueData next = FindIssue();
        if (next == null)
        {
            dayNum++;
            next = FindIssue();
        }
        return next;
    }

    /// <summary>
    /// The issue of highest priority, first in load order among equals, that was not asked today
    /// (nor ever, if OnlyAskOnce) and whose conditions hold.
    /// </summary>
    IssueData FindIssue()
    {
        IssueData best = null;
        foreach (IssueData issue in issues)
        {
            int day;
            bool asked = dayAsked.TryGetValue(issue, out day);
            if ((best == null || issue.Priority > best.Priority) && !(asked && (day == dayNum || issue.OnlyAskOnce))
                && variableSystem.Evaluate(issue.Conditions))
            {
                best = issue;
            }
        }
        return best;
    }
}
