/*
 * Drives the card mini-game with script commands and reads its state straight from the scene. The
 * tests cover the deal, the draws, the clears and the ending. A draw costs a token, and the drawn
 * card flies to the front deck in about a second. A clear pays (rank + 1) × 10 and uncovers the
 * cards below. Board, Playable and PlayToTheEnd feed each test: Board picks the live cards, and
 * the other two loop clicks and draws until a condition holds.
 */
using System.Linq;
using MiniGames;
using UnityEngine;
using Xunit;

public class CardGameTests
{
    /// <summary>
    /// Only cards parented directly to cardGame count, so Card components deeper in that tree are
    /// left out.
    /// </summary>
    static Card[] Board() { return Scene.Find("cardGame").GetComponentsInChildren<Card>().Where(c => c.transform.parent.name == "cardGame").ToArray(); }

    static int FrontId() { return Scene.All<FrontDeck>()[0].frontCardId; }

    /// <summary>One rank from the open card, the lowest and highest ranks counting as neighbours.</summary>
    static bool Adjacent(Card c) { int d = System.Math.Abs(c.id - FrontId()); return d == 1 || d == 12; }

    static bool Highlighted(Card c) { return c.transform.FindChild("highLightFrame").gameObject.activeSelf; }

    /// <summary>A highlighted card, drawing until one is.</summary>
    static Card Playable()
    {
        while (!Board().Any(Highlighted)) Program.Run(null, "call CardGame FlipCard", "wait 1.1");
        return Board().First(Highlighted);
    }

    static string Texture(Card c) { return c.GetComponent<Renderer>().sharedMaterial.mainTexture.name; }

    [Fact]
    public void DealsThirtyCardsInThreeLayersAndHighlightsThePlayableOnes()
    {
        Program.Run("CardGame");
        Card[] cards = Board();
        Assert.Equal(30, cards.Length);
        // Distinct then OrderBy checks only that exactly layers 0, 1 and 2 occur, in whatever
        // proportion.
        Assert.Equal(new[] { 0, 1, 2 }, cards.Select(c => c.layer).Distinct().OrderBy(l => l));
        Assert.Equal("5", Scene.Label("labelToken"));
        Assert.Equal("$ 0", Scene.Label("labelAmout"));
        Assert.True(Scene.All<FrontDeck>()[0].transform.FindChild("Card").gameObject.activeSelf);
        foreach (Card c in cards)
        {
            // A card is covered while any card still lies on it: it shows its back, has its
            // collider off and is never highlighted.
            bool covered = c.UpList.Count > 0;
            Assert.Equal(covered ? "cardCovered" : "cardOpen", Texture(c));
            Assert.Equal(!covered, c.GetComponent<Collider>().enabled);
            Assert.Equal(!covered && Adjacent(c), Highlighted(c));
        }
        // A click on a covered card must change nothing: the card stays and nothing is paid.
        Card under = cards.First(c => c.UpList.Count > 0);
        Program.Execute("click " + Scene.NameOf(under));
        Program.Execute("wait 0.5");
        Assert.True(under.gameObject.activeSelf);
        Assert.Equal("$ 0", Scene.Label("labelAmout"));
    }

    [Fact]
    public void DrawFliesTheNextCardOntoTheFrontDeckAndRefusesWhileOneFlies()
    {
        // The second draw comes while the first card is still flying and is refused, so only one
        // token goes, from 5 to 4.
        Program.Run("CardGame", "call CardGame FlipCard", "call CardGame FlipCard");
        Assert.Equal("4", Scene.Label("labelToken"));
        FlipCard flip = Scene.All<FlipCard>()[0];
        Assert.True(flip.IsFliping);
        Program.Execute("wait 1.1");
        Assert.False(flip.IsFliping);
        Assert.Equal(flip.id, FrontId());
        BackDeck back = Scene.All<BackDeck>()[0];
        Assert.True(Scene.Field<GameObject>(back, "backTexture").activeSelf);
        // The remaining four draws spend the last tokens, after which the back deck hides both its
        // back texture and its bottom card.
        for (int i = 0; i < 4; i++)
        {
            Program.Execute("call CardGame FlipCard");
            Program.Execute("wait 1.1");
        }
        Assert.Equal("0", Scene.Label("labelToken"));
        Assert.False(Scene.Field<GameObject>(back, "backTexture").activeSelf);
        Assert.False(Scene.Field<UISprite>(back, "bottomCard").gameObject.activeSelf);
    }

    [Fact]
    public void ClearingAPlayableCardPaysItsPrizeAndUncoversTheCardsBelow()
    {
        Program.Run("CardGame");
        Card card = Playable();
        Card[] below = card.DownList.ToArray();
        Program.Execute("click " + Scene.NameOf(card));
        Program.Execute("wait 0.5");
        Assert.False(card.gameObject.activeSelf);
        Assert.Equal(card.id, FrontId());
        // Prize example: id 0 pays $ 10 and id 3 pays $ 40; the HUD price row with the same index
        // lights up.
        Assert.Equal("$ " + (card.id + 1) * 10, Scene.Label("labelAmout"));
        Assert.Equal(1, Scene.All<HudPrice>()[card.id].IdLight);
        // Only cards with nothing else still on them must now be open; a card also held down by
        // another stays covered.
        foreach (Card c in below.Where(c => c.UpList.Count == 0))
        {
            Assert.Equal("cardOpen", Texture(c));
            Assert.True(c.GetComponent<Collider>().enabled);
        }
        Assert.All(Board(), c => Assert.Equal(c.UpList.Count == 0 && Adjacent(c), Highlighted(c)));

        // After this clear there may be no open card that is off by more than one rank, and then
        // nothing is left to check.
        Card wrong = Board().FirstOrDefault(c => c.UpList.Count == 0 && !Adjacent(c));
        if (wrong == null) return;
        string amount = Scene.Label("labelAmout");
        Assert.Contains("Nooo", Program.Run(null, "click " + Scene.NameOf(wrong), "wait 0.5"));
        Assert.True(wrong.gameObject.activeSelf);
        Assert.Equal(amount, Scene.Label("labelAmout"));
    }

    /// <summary>Clears playable cards and draws until the game ends.</summary>
    static void PlayToTheEnd()
    {
        // The winnings label stays empty until the game ends, which makes it the loop's stop
        // condition; clicks wait 0.4 s and draws 1.1 s for the flight.
        while (Scene.Label("labelWinningAmout") == "")
        {
            Card card = Board().FirstOrDefault(c => c.gameObject.activeSelf && Highlighted(c));
            Program.Execute(card != null ? "click " + Scene.NameOf(card) : "call CardGame FlipCard");
            Program.Execute(card != null ? "wait 0.4" : "wait 1.1");
        }
    }

    [Fact]
    public void EndShowsTheWinningsAndPaysThemIntoTheBalance()
    {
        Program.Run("CardGame");
        int coins = Scene.Coins;
        PlayToTheEnd();
        Assert.True(Scene.Label("labelToken") == "0" || Board().Length == 0);
        Assert.True(Board().All(c => !Highlighted(c)));
        string won = Scene.Label("labelAmout");
        Assert.Equal(won, Scene.Label("labelWinningAmout"));
        // Substring(2) strips the "$ " prefix, so "$ 40" gives 40.
        Scene.EndPays("cardGame", coins, int.Parse(won.Substring(2)));
    }

    [Fact]
    public void ShareRewardMultipliesTheWinningsThatEndPays()
    {
        Program.Run("CardGame");
        Card card = Playable();
        Program.Execute("click " + Scene.NameOf(card));
        int coins = Scene.Coins, won = (card.id + 1) * 10;
        // The share reward raises the multiplier by two to x3, so clearing id 0 (won 10) should
        // add 30 to the balance once End has run for 4.1 s.
        Scene.ShareReward("CardGame", 2, won);
        Assert.Equal("Share and get x3", Scene.Label("fbShareMessage"));
        Program.Execute("call CardGame End");
        Program.Execute("wait 4.1");
        Assert.Equal(coins + won * 3, Scene.Coins);
    }

    [Fact]
    public void MoreDrawsAddOneDrawPerBonusTokenAndCountFromTheDrawsMade()
    {
        // Two draws spend 2 of 5 tokens and the bonus adds three: 5 − 2 + 3 = 6 left, MaxCard 5 +
        // 3 = 8, and after six more draws NbFlip counts all eight.
        Program.Run("CardGame", "call CardGame FlipCard", "wait 1.1", "call CardGame FlipCard", "wait 1.1", "call CardGame FacebookMoreCoinsReward", "wait 1");
        Assert.Equal(3, Scene.Find("fbBonusTokensParent").GetComponentsInChildren<TweenPosition>().Length);
        Assert.Equal("6", Scene.Label("labelToken"));
        Assert.Equal(8, Scene.All<BackDeck>()[0].MaxCard);
        for (int i = 0; i < 6; i++)
        {
            Program.Execute("call CardGame FlipCard");
            Program.Execute("wait 1.1");
        }
        Assert.Equal("0", Scene.Label("labelToken"));
        Assert.Equal(8, Scene.All<BackDeck>()[0].FlipCard.NbFlip);
    }
}
