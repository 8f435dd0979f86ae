// Plays Unity's part for the game's scripts: builds the scene in code with the stand-in, runs the
// frames and passes the player's answers on: dotnet run --project example -- yes no ...
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

// Every argument is checked before the scene is built, so a bad word exits with code 1 without
// running any frame.
foreach (string word in args)
{
    if (word != "yes" && word != "no")
    {
        Console.Error.WriteLine("Not an answer: '" + word + "'. Answer each question with yes or no.");
        return 1;
    }
}

// The scene: a Game with one Happiness stat, a display of it and a sliced panel.
StatSystem happiness = new StatSystem();
Host.SetField(happiness, "icon", new Sprite());
GameObject gameObject = new GameObject("Game");
// Each object is built inactive so its fields can be set before Awake runs; adding Game to an
// active object would run Awake on an empty stat list.
gameObject.SetActive(false);
Game game = gameObject.AddComponent<Game>();
Host.SetField(game, "statSystems", new List<StatSystem> { happiness });

GameObject displayObject = new GameObject("HappinessDisplay");
displayObject.SetActive(false);
StatDisplay display = displayObject.AddComponent<StatDisplay>();
TextMeshPro text = displayObject.AddComponent<TextMeshPro>();
Host.SetField(display, "textDisplay", text);
Host.SetField(display, "iconRenderer", displayObject.AddComponent<SpriteRenderer>());
Host.SetField(display, "statToListenTo", StatTypes.Happiness);

GameObject panelObject = new GameObject("Panel");
panelObject.SetActive(false);
panelObject.AddComponent<SlicedMesh>();

// Activation runs each object's Awake and OnEnable now. Their Starts wait for the first RunFrame,
// where Game's Start announces the stats and asks the first issue.
gameObject.SetActive(true);
displayObject.SetActive(true);
panelObject.SetActive(true);

// A second of game time, as a player reads.
void Read()
{
    // Twenty frames of 0.05 seconds make one second, so coroutines due within that second resume.
    for (int frame = 0; frame < 20; frame++)
    {
        Host.RunFrame(0.05f);
    }
}

Read();
Console.WriteLine("Happiness: " + text.text);
int day = 0;
int answered = 0;
while (game.CurrentIssue != null)
{
    IssueData issue = game.CurrentIssue;
    // DayNum only changes inside Answer, so a change here marks the first issue of a new day;
    // starting day at 0 prints day 1 too.
    if (game.DayNum != day)
    {
        day = game.DayNum;
        Console.WriteLine("== Day " + day);
    }
    Console.WriteLine(issue.CharacterData.CharacterName + ":");
    foreach (IssueDialogLine line in issue.IssueIntroDialog.Lines)
    {
        Console.WriteLine("  " + line.DialogText);
    }
    bool yes = false;
    if (issue.EndsInQuestion)
    {
        // When the answers run out, the loop stops with an issue still open, so the final message
        // says the answers ran out.
        if (answered == args.Length)
        {
            break;
        }
        yes = args[answered++] == "yes";
        Console.WriteLine("> " + (yes ? "yes" : "no"));
        foreach (IssueDialogLine line in (yes ? issue.IssueYesDialog : issue.IssueNoDialog).Lines)
        {
            Console.WriteLine("  " + line.DialogText);
        }
    }
    // For an issue without a question, yes stays false and Answer only moves on.
    game.Answer(yes);
    Read();
    Console.WriteLine("Happiness: " + text.text);
}

Console.WriteLine(game.CurrentIssue == null ? "No issue is left." : "No answers are left.");
Mesh mesh = panelObject.GetComponent<MeshFilter>().mesh;
Console.WriteLine("Panel mesh: " + mesh.vertices.Length + " vertices, " + mesh.triangles.Length / 3 + " triangles");
foreach (KeyValuePair<string, VariableState> variable in game.VariableSystem.VariableStates)
{
    VariableState state = variable.Value;
    // Each state is read through the getter that matches its declared type.
    string value = state.Data.DataType == VariableDataTypes.Bool ? state.GetValueBool().ToString()
        : state.Data.DataType == VariableDataTypes.Int ? state.GetValueInt().ToString() : state.GetValueString();
    Console.WriteLine(variable.Key + " = " + (state.WasSet ? value : "(unset)"));
}
return 0;
