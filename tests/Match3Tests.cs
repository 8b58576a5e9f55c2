/*
 * Drives the Match3 mini-game through Program commands and checks the scene it builds through the
 * Scene helpers. Each test starts the game with Program.Run, sometimes with startup commands, then
 * sends further "call" and "wait" commands and asserts on labels, HudPrice lights, the payout and
 * the reward state.
 */
using System.Linq;
using MiniGames;
using UnityEngine;
using Xunit;

public class Match3Tests
{
    /// <summary>
    /// Indexes HudPrice components in the order Scene.All collects them across all scene roots.
    /// </summary>
    static HudPrice Hud(int i) { return Scene.All<HudPrice>()[i]; }

    [Fact]
    public void HudShowsPricesAmountAndTokens()
    {
        Program.Run("Match3");
        Assert.Equal("$ 0", Scene.Label("labelAmout"));
        Assert.Equal("symbol2", Hud(2).transform.FindChild("uiTexSymbol").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("30", Hud(2).transform.FindChild("labelPrice").GetComponent<UILabel>().text);
        Program.Execute("call Match3 SetAmount 120");
        Program.Execute("call Match3 SetToken 7");
        Assert.Equal("$ 120", Scene.Label("labelAmout"));
        Assert.Equal("7", Scene.Label("labelToken"));
    }

    [Fact]
    public void CollectedTypesLightOneLightPerThreeUpToTheHudPricesLights()
    {
        // Two collected items of type 1 are not enough to light anything, so that price's IdLight
        // stays 0.
        Program.Run("Match3", "call Match3 UpdateCollectedType 1 2");
        Assert.Equal(0, Hud(1).IdLight);
        // Three calls adding 6 each to type 2 are expected to leave IdLight at 2 with exactly two
        // active light children.
        Program.Execute("call Match3 UpdateCollectedType 2 6");
        Program.Execute("call Match3 UpdateCollectedType 2 6");
        Program.Execute("call Match3 UpdateCollectedType 2 6");
        Assert.Equal(2, Hud(2).IdLight);
        Assert.Equal(2, Hud(2).GetComponentsInChildren<BubbleLight>().Count(b => b.transform.FindChild("light").gameObject.activeSelf));
        // Five further large additions stop at IdLight 3, which the test takes as the cap set by
        // that price's lights.
        for (int i = 0; i < 5; i++) Program.Execute("call Match3 UpdateCollectedType 2 30");
        Assert.Equal(3, Hud(2).IdLight);
    }

    [Fact]
    public void EndShowsTheWinningsAndPaysThemIntoTheBalance()
    {
        Program.Run("Match3", "call Match3 SetAmount 120");
        int coins = Scene.Coins;
        Program.Execute("call Match3 End");
        Assert.Equal("$ 120", Scene.Label("labelWinningAmout"));
        // Null because this test checks no game panel hiding; coins were read before End, so the
        // balance must grow by exactly 120.
        Scene.EndPays(null, coins, 120);
    }

    [Fact]
    public void ShareRewardMultipliesTheWinningsAndMoreMovesAddOnePerToken()
    {
        Program.Run("Match3", "call Match3 SetAmount 100");
        // Lobby level 1 doubles the 100 winnings, so the bonus shown must be $ 200.
        Scene.ShareReward("Match3", 1, 100);
        Program.Execute("call Match3 FacebookMoreCoinsReward");
        Program.Execute("wait 1");
        Assert.Equal(3, Scene.Find("fbBonusTokensParent").GetComponentsInChildren<TweenPosition>().Length);
        // 23 is the expected move count once three tokens have each added one move.
        Assert.Equal(23, Scene.All<WinningConditions>()[0].allowedMoves);
    }
}
