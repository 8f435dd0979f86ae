/*
 * Exercises the view components by stepping the game loop through Host.RunFrame in frames of 0.05
 * seconds and then reading back what the components show. Each StatDisplay test first builds a
 * game with GameTests.NewGame, and the display then takes its icon and values from that game's
 * Happiness stat. The SlicedMesh test checks the nine-slice layout and that a rebuild reuses the
 * same Mesh, and the FastAction test checks how handlers are called and removed.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class ViewTests
{
    static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.RunFrame(0.05f);
        }
    }

    /// <summary>
    /// A StatDisplay with its text and icon renderer set as the scene sets them, then activated.
    /// </summary>
    static GameObject NewDisplay(out TextMeshPro text, out SpriteRenderer icon)
    {
        GameObject gameObject = new GameObject("Display");
        // The object stays inactive while the components are added, so that both fields are
        // already set when the StatDisplay is activated.
        gameObject.SetActive(false);
        StatDisplay display = gameObject.AddComponent<StatDisplay>();
        text = gameObject.AddComponent<TextMeshPro>();
        icon = gameObject.AddComponent<SpriteRenderer>();
        // Host.SetField assigns the fields by name, so these strings have to match the field names
        // inside StatDisplay.
        Host.SetField(display, "textDisplay", text);
        Host.SetField(display, "iconRenderer", icon);
        gameObject.SetActive(true);
        return gameObject;
    }

    [Fact]
    public void StatDisplayShowsItsIconAndCountsToTheStartingValue()
    {
        Game game = GameTests.NewGame();
        TextMeshPro text;
        SpriteRenderer icon;
        NewDisplay(out text, out icon);
        // The display takes its sprite from the Happiness stat system of the game that was just
        // created.
        Assert.Same(game.FindStatSystem(StatTypes.Happiness).Icon, icon.sprite);

        List<string> shown = new List<string>();
        for (int i = 0; i < 8; i++)
        {
            Host.RunFrame(0.05f);
            shown.Add(text.text);
        }
        // With each frame the expected text covers about half of the gap that remains to 100 (50,
        // 75, 87, 93, …) and then lands on 100.
        Assert.Equal(new[] { "50", "75", "87", "93", "96", "98", "98", "100" }, shown);
    }

    [Fact]
    public void StatDisplayDrawsNegativeValuesRedAndIgnoresChangesWhileDisabled()
    {
        Game game = GameTests.NewGame();
        TextMeshPro text;
        SpriteRenderer icon;
        GameObject display = NewDisplay(out text, out icon);
        // Twenty frames let the starting count finish before the test sets its own values.
        RunFrames(20);
        // A newer value that comes while a count is running wins over that count.
        display.GetComponent<StatDisplay>().SetValue(0);
        RunFrames(1);
        display.GetComponent<StatDisplay>().SetValue(1);
        RunFrames(20);
        Assert.Equal("1", text.text);
        display.GetComponent<StatDisplay>().SetValue(-1);
        RunFrames(20);
        Assert.Equal("-1", text.text);
        Assert.Equal(Color.red, text.color);

        // While the display is inactive, the answer moves Happiness to 90, but the text keeps its
        // last value of -1.
        display.SetActive(false);
        game.Answer(false);
        RunFrames(20);
        Assert.Equal(90, game.GetStat(StatTypes.Happiness));
        Assert.Equal("-1", text.text);
    }

    [Fact]
    public void SlicedMeshBuildsANineSliceMeshAtStartAndRebuildsItInPlace()
    {
        GameObject gameObject = new GameObject("Panel");
        SlicedMesh sliced = gameObject.AddComponent<SlicedMesh>();
        sliced.pivot = new Vector2(0.5f, 0.5f);
        Host.RunFrame(0.05f);

        Mesh mesh = gameObject.GetComponent<MeshFilter>().mesh;
        // 16 vertices form a 4×4 grid, and 54 indices give 9 quads of 2 triangles with 3 indices
        // each.
        Assert.Equal(16, mesh.vertices.Length);
        // With a pivot of 0.5 and a size of 1, the corners sit at ±0.5.
        Assert.Equal(new Vector3(-0.5f, -0.5f, 0), mesh.vertices[0]);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), mesh.vertices[15]);
        Assert.Equal(16, mesh.uv.Length);
        Assert.Equal(new Vector2(0.4f, 0.4f), mesh.uv[5]);
        Assert.Equal(54, mesh.triangles.Length);
        Assert.All(mesh.triangles, index => Assert.InRange(index, 0, 15));

        sliced.width = 2;
        sliced.RefreshMesh();
        // RefreshMesh rewrites the existing Mesh rather than assigning a new one.
        Assert.Same(mesh, gameObject.GetComponent<MeshFilter>().mesh);
        // A width of 2 centred on the pivot spans x from -1 to 1, and the height stays at 1, so y
        // is 0.5.
        Assert.Equal(new Vector3(1, 0.5f, 0), mesh.vertices[15]);
    }

    [Fact]
    public void FastActionRunsEachHandlerOnceInOrderUntilRemoved()
    {
        List<string> calls = new List<string>();
        System.Action none = () => calls.Add("none");
        System.Action<int> one = a => calls.Add("one " + a);
        System.Action<int, int> two = (a, b) => calls.Add("two " + a + b);
        System.Action<int, int, int> three = (a, b, c) => calls.Add("three " + a + b + c);
        System.Action<int> last = a => calls.Add("last " + a);
        FastAction action0 = new FastAction();
        FastAction<int> action1 = new FastAction<int>();
        FastAction<int, int> action2 = new FastAction<int, int>();
        FastAction<int, int, int> action3 = new FastAction<int, int, int>();
        action0.Add(none);
        action0.Add(none);
        action1.Add(one);
        action1.Add(last);
        action1.Add(one);
        action2.Add(two);
        action2.Add(two);
        action3.Add(three);
        action3.Add(three);

        action0.Call();
        action1.Call(1);
        action2.Call(1, 2);
        action3.Call(1, 2, 3);
        action0.Remove(none);
        action1.Remove(one);
        action2.Remove(two);
        action3.Remove(three);
        action0.Call();
        action1.Call(2);
        action2.Call(1, 2);
        action3.Call(1, 2, 3);

        // Each handler added twice is called only once, in the order it was first added. After
        // Remove, only the handler named last is still called.
        Assert.Equal(new[] { "none", "one 1", "last 1", "two 12", "three 123", "last 2" }, calls);
    }
}
