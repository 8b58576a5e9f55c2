// The mini-games' scenes: CardGame, Roulette, Match3 and CoinDropEditor.
using System.Collections.Generic;
using System.Linq;
using MiniGames;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The parts that every mini-game holds: symbols, prizes, HUD prices with their bubble lights, three
    /// bonus tokens, an inactive winning panel, and the labels and panels that Fill gives it.</summary>
    static T MiniGame<T>(GameObject owner, int prizes, System.Action<T> setup) where T : Component
    {
        T game = owner.AddComponent<T>();
        Set(game, "symbols", Assets<Texture2D>("symbol", prizes));
        // Prize amounts step by 10: with 13 prizes the array is 10, 20, … 130. Entry i pairs with
        // the texture named "symbol" + i, so symbol0 gets 10.
        Set(game, "winningAmounts", Enumerable.Range(1, prizes).Select(i => i * 10f).ToArray());
        Transform hud = Obj("Hud", owner.transform).transform;
        List<HudPrice> hudPrices = new List<HudPrice>();
        for (int i = 0; i < prizes; i++)
        {
            // Each HUD price sits 100 units right of the one before it. Its three bubble lights,
            // 20 units apart, are set before Fill, so Fill keeps them and only creates the fields
            // that are still null.
            HudPrice price = Obj("HudPrice", hud, i * 100).AddComponent<HudPrice>();
            Set(price, "bubbleLights", Enumerable.Range(0, 3).Select(j => Add<BubbleLight>(Obj("BubbleLight", price.transform, j * 20))).ToArray());
            hudPrices.Add(Fill(price));
        }
        Set(game, "hudPrices", hudPrices);
        Transform tokens = Obj("fbBonusTokensParent", owner.transform).transform;
        // Three bonus tokens sit 50 units apart. Each one's TweenPosition targets its own x, 100
        // units higher, so for i = 2 it goes from (100, 0) toward (100, 100).
        for (int i = 0; i < 3; i++) Obj("BonusToken", tokens, i * 50).AddComponent<TweenPosition>().to = new Vector3(i * 50, 100, 0);
        Set(game, "fbBonusTokensParent", tokens.gameObject);
        // Setup runs before Fill, so every field it sets is kept and only the fields still empty
        // get generated children. winningPanel is not set by any setup here, so Fill creates it
        // and it is then hidden.
        setup(game);
        Fill(game);
        ((GameObject)Get(game, "winningPanel")).SetActive(false);
        return game;
    }

    /// <summary>
    /// The game object is created as a child of a new MiniGameManager root, and the child, not the
    /// manager, is returned to carry the game component.
    /// </summary>
    static GameObject Manager(string game)
    {
        GameObject manager = Obj("MiniGameManager");
        manager.AddComponent<MiniGameManager>();
        return Obj(game, manager.transform);
    }

    /// <summary>A card: its renderer shows the open or covered texture, its labels and symbol renderers show its
    /// rank and suit, and its highlight frame shows when it can be played.</summary>
    static Card MakeCard(Transform parent)
    {
        GameObject g = Obj("Card", parent);
        // The shared material starts on the open texture. The textures array below holds that same
        // open texture at index 0 and the covered one at index 1.
        g.AddComponent<Renderer>().sharedMaterial = new Material { name = "card", mainTexture = Asset<Texture2D>("cardOpen") };
        g.AddComponent<SphereCollider>();
        Card card = g.AddComponent<Card>();
        // The EventDelegate names the card method as a string, so the name must match the Card
        // method exactly as written.
        g.AddComponent<UIButton>().onClick.Add(new EventDelegate(card, "CardCliked"));
        TweenPosition flight = g.AddComponent<TweenPosition>();
        // The flight tween stays off and lasts 0.3 seconds once something enables it.
        flight.enabled = false;
        flight.duration = 0.3f;
        Set(card, "textures", new[] { Asset<Texture2D>("cardOpen"), Asset<Texture2D>("cardCovered") });
        // Each of the three symbol fields gets its own child object with a Renderer, set before
        // Fill so that Fill leaves them alone.
        foreach (string symbol in new[] { "cardSymbol", "cardSymbolUp", "cardSymbolDown" })
            Set(card, symbol, Obj(symbol, g.transform).AddComponent<Renderer>().gameObject);
        // Fill creates highLightFrame as a child holding a TweenAlpha. Its object also gets a
        // filled UISprite and starts hidden.
        Add<UISprite>(((TweenAlpha)Get(Fill(card), "highLightFrame")).gameObject).gameObject.SetActive(false);
        return card;
    }

    static void CardGame()
    {
        // Thirteen prizes match the thirteen rank materials; the four suit materials feed the up
        // and down symbols.
        MiniGame<CardGame>(Manager("CardGame"), 13, game =>
        {
            game.gameObject.AddComponent<AudioSource>();
            Set(game, "cardMaterials", Assets<Material>("rank", 13));
            Set(game, "cardUpDownMaterials", Assets<Material>("suit", 4));
            Transform table = Obj("cardGame", game.transform).transform;
            Set(game, "cardGame", table.gameObject);
            // The prefab card is built with no parent, scaled to 80 by 110 and passed to
            // Engine.Prefab before being stored.
            GameObject prefab = MakeCard(null).gameObject;
            prefab.transform.localScale = new Vector3(80, 110, 1);
            Set(game, "cardPrefab", Engine.Prefab(prefab));

            // The front deck sits at (300, -300), and the back deck below sits 200 units to its
            // left at (100, -300).
            FrontDeck front = Obj("FrontDeck", table, 300, -300).AddComponent<FrontDeck>();
            Card top = MakeCard(front.transform);
            // Both the top card and the bottomCard sprite that Fill creates start hidden, so the
            // front deck shows nothing at first.
            top.gameObject.SetActive(false);
            Set(front, "topCard", top);
            Fill(front);
            ((UISprite)Get(front, "bottomCard")).gameObject.SetActive(false);
            Set(game, "frontDeck", front.transform);

            BackDeck back = Obj("BackDeck", table, 100, -300).AddComponent<BackDeck>();
            FlipCard flip = Obj("FlipCard", back.transform).AddComponent<FlipCard>();
            // The flip is a three-level chain: FlipCard moves sideways, FlipUp rises 40 units and
            // FlipTurn rotates from 180 degrees around y. The card hangs under FlipTurn, so it
            // inherits all three motions.
            GameObject up = Obj("FlipUp", flip.transform), turn = Obj("FlipTurn", up.transform);
            Set(flip, "deckFront", front.transform);
            Set(flip, "xMoveAnimation", flip.gameObject.AddComponent<TweenPosition>());
            TweenPosition rise = up.AddComponent<TweenPosition>();
            rise.to = new Vector3(0, 40, 0);
            Set(flip, "xMoveUpAnimation", rise);
            TweenRotation rotate = turn.AddComponent<TweenRotation>();
            rotate.from = new Vector3(0, 180, 0);
            Set(flip, "xRotateAnimation", rotate);
            Set(flip, "card", MakeCard(turn.transform));
            // Every tween under the flip, including the inner card's own flight tween, is switched
            // off and the whole flip hidden. Nothing in the chain moves until the game starts it.
            foreach (UITweener tween in flip.GetComponentsInChildren<UITweener>()) tween.enabled = false;
            flip.gameObject.SetActive(false);
            Set(back, "flipCard", flip);
            // Fill runs after flipCard is set, so only the back deck's other empty fields get
            // generated.
            Fill(back);
            Set(game, "backDeck", back.transform);
        });
    }

    static void Roulette()
    {
        MiniGame<Roulette>(Manager("Roulette"), 5, game =>
        {
            // The five presets run from (0, 1, 0.5) for i = 0 through (0.5, 0.5, 0.5) for i = 2 to
            // (1, 0, 0.5) for i = 4.
            Set(game, "colorPresets", Enumerable.Range(0, 5).Select(i => new Color(i / 4f, 1 - i / 4f, 0.5f)).ToArray());
            // The arc template is a filled UITexture with an ArcSymbol texture child 150 units to
            // its left.
            GameObject arc = Add<UITexture>(Obj("Arc")).gameObject;
            Add<UITexture>(Obj("ArcSymbol", arc.transform, -150));
            Set(game, "arcPrefab", Engine.Prefab(arc));
            Set(game, "bubbleLightPrefab", Engine.Prefab(Add<BubbleLight>(Obj("BubbleLight")).gameObject));
            GameObject panel = Obj("rouletteGame", game.transform);
            Set(game, "rouletteGame", panel);
            // The roulette field holds the Wheel's transform, and that object also carries an
            // AudioSource.
            Set(game, "roulette", Obj("Wheel", panel.transform).AddComponent<AudioSource>().transform);
        });
    }

    static void Match3()
    {
        // Match3's only extra part is a WinningConditions component on its own object; the rest
        // comes from MiniGame and Fill.
        MiniGame<Match3>(Manager("Match3"), 5, game => Set(game, "winningConditions", game.gameObject.AddComponent<WinningConditions>()));
    }

    static void CoinDropEditor()
    {
        // An orthographic size of 1 gives a view 2 units high. Scaling UI Root by 2/800 makes 800
        // UI units fill that height.
        Obj("Camera").AddComponent<Camera>().orthographicSize = 1;
        Transform root = Obj("UI Root").transform;
        root.localScale = Vector3.one * (2f / 800);
        GameObject owner = Obj("CoinDrop", root);
        Transform board = Obj("Board", root).transform;
        GameObject pin = Obj("Pin");
        pin.tag = "Pin";
        // The pin and box templates are built at the root before the game's setup, which turns
        // them into prefabs for the level generator.
        Pin pinPart = Add<Pin>(pin);
        pin.AddComponent<UISprite>();
        pin.AddComponent<CapsuleCollider>();
        pin.AddComponent<AudioSource>();
        // Add filled the pin's signal field with a child UISprite. The pulse doubles its scale
        // over 0.3 seconds, then calls OnTweenScaleFinish on the pin, and stays off until enabled.
        TweenScale pulse = ((UISprite)Get(pinPart, "signal")).gameObject.AddComponent<TweenScale>();
        pulse.to = Vector3.one * 2;
        pulse.duration = 0.3f;
        pulse.enabled = false;
        pulse.AddOnFinished(new EventDelegate(pinPart, "OnTweenScaleFinish"));
        GameObject box = Obj("Box");
        box.AddComponent<UISprite>();
        Add<Box>(box);
        // The box's trigger radius of 70 is the same value as the generator's dimension below.
        SphereCollider trigger = Obj("Trigger", box.transform).AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 70;

        MiniGame<CoinDrop>(owner, 4, game =>
        {
            LevelGenerator generator = owner.AddComponent<LevelGenerator>();
            Set(generator, "pin", Engine.Prefab(pin).GetComponent<UISprite>());
            Set(generator, "box", Engine.Prefab(box).GetComponent<UISprite>());
            Set(generator, "token", Engine.Prefab(Obj("TokenSprite")).AddComponent<UISprite>());
            Set(generator, "dimension", 70f);
            Set(generator, "parentPanel", board);
            Transform coins = Obj("tokensParent", root).transform;
            // Eight coins, each with a UISprite, Token, Rigidbody and a collider of radius 20,
            // start under tokensParent.
            for (int i = 0; i < 8; i++)
            {
                GameObject coin = Obj("Coin", coins);
                coin.AddComponent<UISprite>();
                coin.AddComponent<Token>();
                coin.AddComponent<Rigidbody>();
                coin.AddComponent<SphereCollider>().radius = 20;
            }
            Set(game, "tokensParent", coins);
            // leftSpot and rightSpot sit 170 units apart at height 300, and leftPosition sits
            // further left at x = -400.
            Set(game, "leftSpot", Obj("leftSpot", root, -230, 300).transform);
            Set(game, "rightSpot", Obj("rightSpot", root, -60, 300).transform);
            Set(game, "leftPosition", Obj("leftPosition", root, -400).transform);
        });
    }
}
