/*
 * Defines serializable data for an issue: a ScriptableObject asset holding a character, a
 * priority, conditions, a once-only flag and three dialog branches for intro, yes and no. Each
 * dialog branch is a list of text lines plus stat changes, variable assignments and a reference to
 * another IssueData asset, which lets one issue point to the next. Unity fills the private fields
 * through serialization, getters expose them, and the Internal setters change a subset of them
 * from code.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IssueStatEffect {
	[SerializeField]
	private StatTypes statType;
	[SerializeField]
	private int changeAmount;
	
	public StatTypes StatType { get { return statType;} }
	public int ChangeAmount { get { return changeAmount;} }
	
	/// <summary>
	/// Besides Unity serialization, these setters are the only way shown here to change a stat
	/// effect after it is created.
	/// </summary>
	public void InternalSetStatType (StatTypes t) { statType = t; }
	public void InternalSetChangeAmount (int amt) { changeAmount = amt; }
}

[System.Serializable]
public class IssueDialog {
	[SerializeField]
	private IssueData followupIssue;
	[SerializeField]
	private VariableAssignmentList variableResults;

	[SerializeField]
	private List<IssueDialogLine> lines = new List<IssueDialogLine>();
	[SerializeField]
	private List<IssueStatEffect> statResults = new List<IssueStatEffect>();


	public List<IssueDialogLine> Lines { get { return lines;}}
	public List<IssueStatEffect> StatResults	{ get { return statResults;}}
	
	/// <summary>
	/// This holds a reference to another IssueData asset rather than a copy, and it may be left
	/// unassigned.
	/// </summary>
	public IssueData FollowupIssue { get { return followupIssue;}}
	public VariableAssignmentList VariableResults { get { return variableResults;}}
	
	public void InternalSetFollowupIssue (IssueData issue) { followupIssue = issue; }
}

[System.Serializable]
public class IssueDialogLine {
	[SerializeField]
	private string dialogText = string.Empty;

	public string DialogText { get { return dialogText;}}
	
	public void InternalSetDialogText (string d) { dialogText = d; }
}


public class IssueData : ScriptableObject {
	[SerializeField]
	private CharacterData characterData;
	[SerializeField]
	private bool onlyAskOnce;

	[SerializeField]
	private IssuePriorityLevels priority;
	
	[SerializeField]
	private ConditionList conditions;

	/// <summary>
	/// Each branch is its own IssueDialog object, and the getters return those same objects, so
	/// edits made to their lists change the asset itself.
	/// </summary>
	[SerializeField]
	private IssueDialog issueIntroDialog;
	[SerializeField]
	private IssueDialog issueYesDialog;
	[SerializeField]
	private IssueDialog issueNoDialog;
	
	[SerializeField]
	private bool endsInQuestion = true;
	

	
	public ConditionList Conditions { get { return conditions;}}
	public CharacterData CharacterData { get { return characterData;}}
	public bool OnlyAskOnce { get { return onlyAskOnce;}}
	public IssuePriorityLevels Priority { get { return priority;}}
	public bool EndsInQuestion { get { return endsInQuestion;}}
	public IssueDialog IssueIntroDialog { get { return issueIntroDialog;}}
	public IssueDialog IssueYesDialog { get { return issueYesDialog;}}
	public IssueDialog IssueNoDialog { get { return issueNoDialog;}}
	
	public void InternalSetCharacterData (CharacterData c) { characterData = c; }
	public void InternalSetOnlyAskOnce (bool ask) { onlyAskOnce = ask; }
	public void InternalSetEndsInQuestion (bool e) { endsInQuestion = e; }
	public void InternalSetPriority (IssuePriorityLevels p) { priority = p; }
}
