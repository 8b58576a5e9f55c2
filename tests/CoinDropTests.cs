/*
 * Plays the coin-drop mini-game through taps and waits and checks the board, the swinging coin,
 * the landings, the ending and the bonus coins. A tap at 100 100 drops the current coin, which
 * then falls under the physics step. The next coin appears a second later, which is why Drop waits
 * 1.1 s. Coins are children of tokensParent in play order, and a coin counts as landed once its
 * collider has been switched off.
 */
using System.Linq;
using MiniGames;
using UnityEngine;
using Xunit;

public class CoinDropTests
{
    static Token Coin(int i) { return Scene.Find("tokensParent").transform.GetChild(i).GetComponent<Token>(); }

    static bool Landed(Token coin) { return !coin.GetComponent<Collider>().enabled; }

    /// <summary>Drops the swinging coin and waits for the next one.</summary>
    static void Drop() { Program.Execute("tap 100 100"); Program.Execute("wait 1.1"); }

    [Fact]
    public void BoardLaysStaggeredPinsAndBoxesShowingTheShuffledPrizes()
    {
        Program.Run("CoinDropEditor", "wait 0.1");
        // Grouping pins by local height and sorting downwards gives the rows from the top.
        var rows = Scene.All<Pin>().GroupBy(p => p.transform.localPosition.y).OrderByDescending(g => g.Key).ToList();
        Assert.Equal(new[] { 5, 4, 5, 4 }, rows.Select(r => r.Count()));
        // Two decimals of tolerance: the second row's leftmost pin must sit 49.497 to the right of
        // the top row's, which staggers the rows.
        Assert.Equal(rows[0].Min(p => p.transform.localPosition.x) + 49.497f, rows[1].Min(p => p.transform.localPosition.x), 2);
        Box[] boxes = Scene.All<Box>().ToArray();
        Assert.Equal(4, boxes.Length);
        // Prizes are shuffled, so only the set is fixed; box i and HUD row i must still show the
        // same price, and HUD row i the texture "symbol" + i.
        Assert.Equal(new[] { 10f, 20f, 30f, 40f }, boxes.Select(b => b.price).OrderBy(p => p));
        for (int i = 0; i < 4; i++)
        {
            Transform hud = Scene.All<HudPrice>()[i].transform;
            Assert.Equal(boxes[i].price.ToString(), hud.FindChild("labelPrice").GetComponent<UILabel>().text);
            Assert.Equal(boxes[i].price.ToString(), boxes[i].transform.FindChild("labelPrice").GetComponent<UILabel>().text);
            Assert.Equal("symbol" + i, hud.FindChild("uiTexSymbol").GetComponent<UITexture>().mainTexture.name);
        }
        Assert.Equal("4", Scene.Label("labelToken"));
        Assert.Equal("$ 0", Scene.Label("labelAmout"));
    }

    [Fact]
    public void CoinSwingsBetweenTheSpotsFallsOnATapAndTheNextAppearsASecondLater()
    {
        Program.Run("CoinDropEditor", "wait 0.1");
        Transform coin = Coin(0).transform;
        float left = Scene.Find("leftSpot").transform.position.x, right = Scene.Find("rightSpot").transform.position.x, x = coin.position.x;
        Program.Execute("wait 0.1");
        Assert.NotEqual(x, coin.position.x);
        Assert.InRange(coin.position.x, left, right);
        Assert.Equal(Scene.Find("leftSpot").transform.position.y, coin.position.y, 4);

        // A tap at 900 100 while the share panel is open only closes the panel; the coin keeps
        // swinging with gravity off.
        Program.Execute("call fbShareLeftPanel SetActive true");
        Program.Execute("tap 900 100");
        Assert.False(Scene.Active("fbShareLeftPanel"));
        Assert.False(Coin(0).GetComponent<Rigidbody>().useGravity);

        Program.Execute("tap 100 100");
        Assert.True(Coin(0).GetComponent<Rigidbody>().useGravity);
        // The next coin is still hidden after 0.9 s and shown by 1.0 s.
        Program.Execute("wait 0.9");
        Assert.False(Coin(1).gameObject.activeSelf);
        Program.Execute("wait 0.1");
        Assert.True(Coin(1).gameObject.activeSelf);
        Assert.Equal("3", Scene.Label("labelToken"));
    }

    [Fact]
    public void LandingInABoxPaysItsPrizeAndPinsThatAreTouchedPulse()
    {
        Program.Run("CoinDropEditor", "wait 0.1");
        int pulses = 0;
        while (!Landed(Coin(0)))
        {
            // Taps only while the coin still swings; once it falls, 0.02 s steps let each frame's
            // pin pulses be counted.
            Program.Execute(Coin(0).GetComponent<Rigidbody>().useGravity ? "wait 0.02" : "tap 100 100");
            pulses += Scene.All<Pin>().Count(p => p.transform.FindChild("signal").gameObject.activeSelf);
        }
        // A landed coin rests exactly on its box's Trigger position, which identifies the box that
        // caught it.
        Box box = Scene.All<Box>().Single(b => b.transform.FindChild("Trigger").position == Coin(0).transform.position);
        Assert.Equal("$ " + box.price, Scene.Label("labelAmout"));
        Assert.Equal(1, Scene.All<HudPrice>()[Scene.All<Box>().IndexOf(box)].IdLight);
        // If any pin pulsed, some pin sound must have started, and the stub AudioSource keeps
        // reporting it as playing.
        Assert.True(pulses == 0 || Scene.All<Pin>().Any(p => p.GetComponent<AudioSource>().isPlaying));
        Program.Execute("wait 1");
        // A second later the coin is still held at the trigger and every pin signal is off again.
        Assert.Equal(box.transform.FindChild("Trigger").position, Coin(0).transform.position);
        Assert.DoesNotContain(Scene.All<Pin>(), p => p.transform.FindChild("signal").gameObject.activeSelf);
    }

    [Fact]
    public void EndAfterFiveLandingsPaysTheWinnings()
    {
        Program.Run("CoinDropEditor", "wait 0.1");
        int coins = Scene.Coins;
        // Five drops end the base game even though the token label starts at 4, so the label
        // counts the coins still waiting behind the swinging one.
        for (int i = 0; i < 5; i++) Drop();
        Program.Execute("wait 1");
        string won = Scene.Label("labelAmout");
        Assert.Equal(won, Scene.Label("labelWinningAmout"));
        Assert.Contains(Scene.All<Pin>(), p => p.GetComponent<AudioSource>().isPlaying);
        Scene.EndPays("dropCoinPanel", coins, int.Parse(won.Substring(2)));
    }

    [Fact]
    public void ShareRewardMultipliesTheWinnings()
    {
        Program.Run("CoinDropEditor", "wait 0.1");
        Drop();
        int won = int.Parse(Scene.Label("labelAmout").Substring(2));
        Scene.ShareReward("CoinDrop", 2, won);
    }

    [Fact]
    public void MoreCoinsAddOneDropPerTokenAndTheGameEndsWhenAllHaveLanded()
    {
        // Three bonus tokens make eight coins, so the label shows 7, the game is still running
        // after five landings, and it ends after eight.
        Program.Run("CoinDropEditor", "wait 0.1", "call CoinDrop FacebookMoreCoinsReward", "wait 1");
        Assert.Equal(3, Scene.Find("fbBonusTokensParent").GetComponentsInChildren<TweenPosition>().Length);
        Assert.Equal("7", Scene.Label("labelToken"));
        for (int i = 0; i < 5; i++) Drop();
        Program.Execute("wait 1");
        Assert.Equal("", Scene.Label("labelWinningAmout"));
        for (int i = 0; i < 3; i++) Drop();
        Program.Execute("wait 1");
        Assert.Equal(8, Enumerable.Range(0, 8).Count(i => Landed(Coin(i))));
        Assert.Equal(Scene.Label("labelAmout"), Scene.Label("labelWinningAmout"));
    }
}
