/*
 * Checks parts of the Game3 scene and one light in Match3. These are the launcher's splash and
 * scene load, a reel strip's roll, the info panel's pages and the line highlight. They also
 * include the bubble light's blinking, the one-shot resolution setter and a delayed destroy. Each
 * test starts its scene with Program.Run and advances time in fixed waits, so timings are checked
 * only to the size of those steps.
 */
using System.Linq;
using MiniGames;
using UnityEngine;
using Xunit;

public class Game3Tests
{
    [Fact]
    public void LauncherShowsTheSplashAndLoadsTheCoinDropOrTheEmptyCherryTreePath()
    {
        Program.Run("Game3", "call Launcher StartMiniGame 10", "wait 2.9");
        Assert.True(Scene.Active("splashScreen"));
        Assert.Null(Engine.LastLevel);
        string log = Program.Run(null, "wait 0.2");
        // Either outcome passes: the coin-drop scene must be logged only when the config is a
        // coin-drop config with bet 10; otherwise the log must report a failed load.
        if (MiniGameManager.miniGameConfig is CoinDropConfig config && config.currentBet == 10 && Engine.LastLevel == "CoinDropEditor")
            Assert.Contains("[scene] CoinDropEditor", log);
        else
            Assert.Contains("couldn't be loaded", log);
    }

    [Fact]
    public void RollCellsMovesTheStripUpAndBringsTheFirstTileInAtTheBottom()
    {
        Program.Run("Game3");
        Line line = Scene.Find("Line#2").GetComponent<Line>();
        Assert.Equal(1, line.idx);
        Tile[] before = line.items.ToArray();
        // Tiles start 100 apart going down: y = 0, −100, …, −600.
        Assert.Equal(Enumerable.Range(0, 7).Select(k => -100f * k), before.Select(t => t.transform.localPosition.y));
        Program.Execute("call Line#2 RollCells true");
        // Mid-roll the first tile has already moved to the bottom, below the last tile's old spot
        // at −600.
        Assert.InRange(before[0].transform.localPosition.y, -700f, -600.1f);
        Program.Execute("wait 0.3");
        // After the roll the first tile comes last, indexes are renumbered 0 to 6 and positions
        // snap back to the 100-step grid.
        Assert.Equal(before.Skip(1).Append(before[0]), line.items);
        Assert.Equal(Enumerable.Range(0, 7), line.items.Select(t => t.idx));
        Assert.Equal(Enumerable.Range(0, 7).Select(k => -100f * k), line.items.Select(t => t.transform.localPosition.y));
        Assert.InRange(before[0].tileType, 0, PayData.totalSymbols - 1);
    }

    [Fact]
    public void InfoPanelOpensOnThePayTableAndTurnsToTheLines()
    {
        Program.Run("Game3", "call InfoPanel SetActive true");
        Assert.True(Scene.Active("PayTable"));
        Assert.False(Scene.Active("Lines"));
        Assert.Equal(new[] { "5", "25", "100" }, new[] { 1, 2, 3 }.Select(n => Scene.Label("Value#" + n)));
        Assert.Equal(new[] { "25", "125", "750" }, new[] { 10, 11, 12 }.Select(n => Scene.Label("Value#" + n)));
        Program.Execute("call InfoPanel NextFrame");
        Assert.False(Scene.Active("PayTable"));
        Assert.Equal(Enumerable.Range(1, 20).Select(n => n.ToString()), Enumerable.Range(1, 20).Select(n => Scene.Label("Label#" + n)));
        Transform grid = Scene.Find("LineInfos3").transform.GetChild(4);
        // Each of the five cells of the 20th line sits at 25 × (row − 1), so a row value of 0
        // gives −25 and 2 gives 25.
        Assert.Equal(Enumerable.Range(0, 5).Select(i => 25f * (PayData.line[19, i] - 1)), Enumerable.Range(0, 5).Select(i => grid.GetChild(i).localPosition.y));
        Assert.Single(Enumerable.Range(0, 5).Select(i => grid.GetChild(i).GetComponent<UISprite>().color).Distinct());
        Program.Execute("call InfoPanel PreviousFrame");
        Assert.True(Scene.Active("PayTable"));
        Assert.False(Scene.Active("Lines"));
    }

    [Fact]
    public void HighlightLineDrawsFromEachPathPointToTheNextAndHides()
    {
        Program.Run("Game3", "call HighlightLine DrawLines");
        HighlightLine highlight = Scene.All<HighlightLine>()[0];
        for (int i = 0; i < 5; i++)
        {
            LineRenderer line = highlight.lineRenderers[i];
            Assert.True(line.enabled);
            // Renderer i runs from path[i] to path[i + 1], so five segments need six path points.
            Assert.Equal(new[] { highlight.path[i], highlight.path[i + 1] }, line.positions);
            Assert.Equal(0.075f, line.startWidth);
        }
        Program.Execute("call HighlightLine SetVisible false");
        Assert.DoesNotContain(highlight.lineRenderers, l => l.enabled);
    }

    [Fact]
    public void BubbleLightBlinksOnlyWhenSetToBlinkBeforeItsStart()
    {
        Program.Run("Game3");
        GameObject light = Scene.Find("BubbleLight").transform.FindChild("light").gameObject;
        // Sample i is taken (i + 1) × 0.02 s in, so the light must stay off for the first 0.62 s
        // and then blink on and off.
        bool[] lit = Enumerable.Range(0, 70).Select(i => { Program.Execute("wait 0.02"); return light.activeSelf; }).ToArray();
        Assert.DoesNotContain(true, lit.Take(31));
        Assert.Equal(new[] { true, true, false, false, true }, new[] { 33, 55, 58, 63, 66 }.Select(i => lit[i]));
        // Match3's BubbleLight#1 does not blink, yet On and Off still switch its light and shiny
        // children together.
        Program.Run("Match3", "wait 1.5");
        Transform still = Scene.Find("BubbleLight#1").transform;
        Assert.False(still.FindChild("light").gameObject.activeSelf || still.FindChild("shiny").gameObject.activeSelf);
        Program.Execute("call BubbleLight#1 On");
        Assert.True(still.FindChild("light").gameObject.activeSelf && still.FindChild("shiny").gameObject.activeSelf);
        Program.Execute("call BubbleLight#1 Off");
        Assert.False(still.FindChild("light").gameObject.activeSelf || still.FindChild("shiny").gameObject.activeSelf);
    }

    [Fact]
    public void SetResolutionAppliesItsSizeAndRemovesItselfAndDelayDestroyWaits()
    {
        // By 1.9 s the screen is 480 × 800 and the SetResolution component is gone, while Effect
        // is still there and is destroyed by 2.0 s.
        Program.Run("Game3", "wait 1.9");
        Assert.Equal(480, Screen.width);
        Assert.Equal(800, Screen.height);
        Assert.Null(Scene.Find("SetResolution").GetComponent<SetResolution>());
        Assert.NotNull(Scene.Find("Effect"));
        Program.Execute("wait 0.1");
        Assert.Null(Scene.Find("Effect"));
    }
}
