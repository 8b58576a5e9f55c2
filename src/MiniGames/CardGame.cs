/*
 * Runs a matching card game. Start deals a chain of card ids in which each id is one step from the
 * previous one, lays 30 of them out as three overlapping layers and keeps others for a back deck
 * of draws. A table card is offered when nothing blocks it and its id is one step from the front
 * deck's card; playing it adds that id's prize to winningAmout. After every arrival,
 * CardPlayerHelper refreshes the highlights. When it finds no move and the draws (or, after a
 * table play, the table cards) are used up, EndGame banks the total into coins. Facebook rewards
 * can multiply the total or add draws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MiniGames
{
    public class CardGame : MiniGame
    {
        [SerializeField]
        int debugInt;
        /// <summary>
        /// Start overwrites this with the dealt 39-id chain, which makes the chain visible in the
        /// Inspector.
        /// </summary>
        [SerializeField]
        List<int> debugList = new List<int>();

        [SerializeField]
        Material[] cardMaterials;
        [SerializeField]
        Material[] cardUpDownMaterials;
        [SerializeField]
        Transform frontDeck;
        [SerializeField]
        Transform backDeck;
        /// <summary>
        /// Counts the back-deck draws made so far, and is also the index of the next entry in
        /// cardMaterialDefs.
        /// </summary>
        int currentDeckId = 0;
        /// <summary>
        /// Back-deck draw order built at the end of Start: nine entries, of which only the first
        /// maxTokenAllowed are ever drawn.
        /// </summary>
        List<CardMaterialDef> cardMaterialDefs = new List<CardMaterialDef>();

        [SerializeField]
        Color[] colorPresets;
        [SerializeField]
        Texture2D[] symbols;

        [SerializeField]
        UILabel labelWinningAmout;
        [SerializeField]
        UILabel labelWinningAmoutShadow;
        [SerializeField]
        UILabel labelBonusWinningAmout;
        [SerializeField]
        UILabel labelBonusWinningAmoutShadow;

        [SerializeField]
        GameObject winningPanel;

        [SerializeField]
        GameObject cardPrefab;
        [SerializeField]
        GameObject bubbleLightPrefab;

        [SerializeField]
        Transform roulette;

        [SerializeField]
        GameObject cardGame;

        [SerializeField]
        UILabel labelAmout;
        [SerializeField]
        UILabel labelToken;
        /// <summary>
        /// Prize per card id. CardClicked indexes it by card id and Begin by HUD slot, so it needs
        /// an entry for each.
        /// </summary>
        [SerializeField]
        float[] winningAmounts;
        [SerializeField]
        List<HudPrice> hudPrices;

        /// <summary>
        /// Cap on back-deck draws. Start sets it to 5 and each Facebook bonus token adds one; the
        /// token label shows this minus currentDeckId.
        /// </summary>
        int maxTokenAllowed = 5;

        [SerializeField]
        UILabel fbShareMessage;
        [SerializeField]
        GameObject fbShareLeftPanel;
        [SerializeField]
        GameObject fbBonusTokensParent;
        [SerializeField]
        GameObject fbShare;
        [SerializeField]
        AudioClip cardPlaceAudio;
        [SerializeField]
        AudioClip cardSlideAudio;

        TweenPosition[] fbBonusTokens;

        #region fb_reward

        bool isFBSharedPost = false;
        bool isFBSharedMoreCoins = false;
        /// <summary>
        /// Counts the bonus label up to winningAmout × (level + 1) in steps of one twentieth, one
        /// step every 0.05 s, then makes that product the new winningAmout. Example: at level 2
        /// with winnings of 30, the multiplier is 3, the target 90 and the step 4.5. The label
        /// ticks 4.5, 9 and so on until the sum reaches 90, then it shows "$ 90". With winnings of
        /// 0 the step is 0, so it finishes on the first pass.
        /// </summary>
        IEnumerator FaceBookPostReward()
        {
            bool isAnimationFinished = false;

            float winAmount = 0;
            float bonusMul = LobbyManager.level + 1;
            float winBonusAmount = bonusMul * winningAmout;
            float stepAmount = winBonusAmount / 20f;

            fbShareMessage.text = "Share and get x" + bonusMul;
            labelBonusWinningAmoutShadow.gameObject.SetActive(true);
            labelBonusWinningAmout.gameObject.SetActive(true);
            while (!isAnimationFinished)
            {
                winAmount += stepAmount;
                if (winAmount < winBonusAmount)
                {
                    labelBonusWinningAmout.text = winAmount.ToString();
                    labelBonusWinningAmoutShadow.text = winAmount.ToString();
                    yield return new WaitForSeconds(0.05f);
                }
                else
                {
                    winAmount = winBonusAmount;
                    labelBonusWinningAmout.text = "$ " + winBonusAmount.ToString();
                    labelBonusWinningAmoutShadow.text = "$ " + winBonusAmount.ToString();
                    isAnimationFinished = true;
                    winningAmout = winAmount;
                }
            }
            isFBSharedPost = true;
            yield return new WaitForSeconds(2);
        }

        IEnumerator FaceBookPostMoreCoinsReward()
        {
            // Each token tween adds one allowed draw and one back-deck slot, spaced 0.25 s apart,
            // and refreshes the remaining-draws label.
            for (int i = 0; i < fbBonusTokens.Length; i++)
            {
                fbBonusTokens[i].gameObject.SetActive(true);
                fbBonusTokens[i].ResetToBeginning();
                fbBonusTokens[i].PlayForward();
                maxTokenAllowed++;
                backDeck.GetComponent<BackDeck>().MaxCard++;
                labelToken.text = (maxTokenAllowed - currentDeckId).ToString();
                yield return new WaitForSeconds(0.25f);
            }
            fbShareLeftPanel.SetActive(false);
            isFBSharedMoreCoins = true;
            yield return new WaitForSeconds(2);
        }

        public override void FacebookReward()
        {
            StartCoroutine(FaceBookPostReward());
        }

        public override void FacebookMoreCoinsReward()
        {
            StartCoroutine(FaceBookPostMoreCoinsReward());
        }

        #endregion

        public void GoToGame()
        {
           // Loads the scene by name, so a scene called Game3 must be in the build's scene list.
           Application.LoadLevel("Game3");
        }

        float rouletteAngle = 0;
        bool spin = false;
        float spinningTime = 0;

        int lastTokenId = 0;

        int tokenIndex = 0;

        /// <summary>
        /// Running prize total. CardClicked adds to it, FaceBookPostReward replaces it with the
        /// multiplied sum, and EndGame adds its integer part to coins.
        /// </summary>
        float winningAmout = 0;

        int coins = 0;

        /// <summary>
        /// Called at the end of Start. Reads the stored coin balance (PlayerPrefs gives 0 for a
        /// missing key) and fills HUD slot p with symbol p and prize p. symbols and winningAmounts
        /// therefore need at least hudPrices.Count entries.
        /// </summary>
        public override void Begin()
        {
            coins = PlayerPrefs.GetInt("Coins");
            for (int p = 0; p < hudPrices.Count; p++)
                hudPrices[p].SetPrice(symbols[p], winningAmounts[p]);
        }

        public override void End()
        {
            StartCoroutine(EndGame());
        }

        /// <summary>
        /// Shows the final total and waits 2 s, swaps the table for the winning panel and waits 2 s
        /// more. It then adds the total truncated to int (12.5 adds 12) to coins, saves it through
        /// LobbyManager and loads Game3.
        /// </summary>
        IEnumerator EndGame()
        {
            labelWinningAmout.text = "$ " + winningAmout.ToString();
            labelWinningAmoutShadow.text = "$ " + winningAmout.ToString();
            yield return new WaitForSeconds(2);
            cardGame.SetActive(false);
            winningPanel.SetActive(true);
            yield return new WaitForSeconds(2);
            coins += (int)winningAmout;
            LobbyManager.SetCoins(coins);
            Application.LoadLevel("Game3");

            float bonusMul = LobbyManager.level + 1;
            // Builds the text as product, total and multiplier: a total of 50 at level 1 gives
            // "100 = $ 50 x2".
            fbShareMessage.text = (winningAmout * bonusMul).ToString()+ " = $ " + winningAmout.ToString() + " x" + bonusMul.ToString(); 
        }

        /// <summary>
        /// Ignored while the previous draw is still animating or once currentDeckId reaches
        /// maxTokenAllowed. Otherwise it hands the next entry's id and materials to BackDeck,
        /// advances the count, updates the label and plays the place sound. FlipCardReachFrontDeck
        /// handles the card's landing.
        /// </summary>
        public void FlipCard()
        {
            if (backDeck.GetComponent<BackDeck>().FlipCard.IsFliping)
                return;
            if (currentDeckId < maxTokenAllowed)
            {
                int cardId = cardMaterialDefs[currentDeckId].cardMaterialId;
                int matId = cardMaterialDefs[currentDeckId].upDownMaterialId;
                backDeck.GetComponent<BackDeck>().SetFlipCard(cardId, cardUpDownMaterials[matId], cardMaterials[cardId]);
                currentDeckId++;
                labelToken.text = (maxTokenAllowed - currentDeckId).ToString();
                GetComponent<AudioSource>().clip = cardPlaceAudio;
                GetComponent<AudioSource>().Play();
            }

        }

        /// <summary>
        /// Only starts the card's move toward the deck; the front card changes later, when
        /// CardReachFrontDeck runs on arrival. The HUD slot and the prize are both indexed by the
        /// card's id.
        /// </summary>
        private void CardClicked(Card c)
        {
            FrontDeck fd = frontDeck.GetComponent<FrontDeck>();
            // Ids one step apart qualify, so 3 matches 2 or 4; with wrap-around, as the deal makes
            // its sequence, 0 and the last id match too.
            if (Mathf.Abs(fd.frontCardId - c.id) == 1 || Mathf.Abs(fd.frontCardId - c.id) == cardMaterials.Length - 1)
            {
                c.GoToDeck(frontDeck.localPosition);
                hudPrices[c.id].SwitchOn();
                winningAmout += winningAmounts[c.id];
                labelAmout.text = "$ " + winningAmout.ToString();
                GetComponent<AudioSource>().clip = cardSlideAudio;
                GetComponent<AudioSource>().Play();
            }
            else
                Debug.Log("Nooo");
        }

        /// <summary>
        /// The landed card's id becomes the front card, and the card is hidden and dropped from
        /// cards. The game ends only if no playable card remains and either every allowed draw is
        /// used or the table is empty.
        /// </summary>
        private void CardReachFrontDeck(Card c)
        {
            frontDeck.GetComponent<FrontDeck>().SetTopCard(c);
            c.Hide();
            // Removal must happen before CardPlayerHelper so the landed card is neither
            // highlighted nor counted as a move.
            cards.Remove(c);
            if (!CardPlayerHelper())
                if (currentDeckId == maxTokenAllowed || cards.Count == 0)
                {
                    End();
                }
        }

        List<Card> cards = new List<Card>();

        /// <summary>
        /// Like CardReachFrontDeck for a drawn card, but the table is not checked. With no playable
        /// card the game ends only once all allowed draws are used; otherwise the player can draw
        /// again.
        /// </summary>
        private void FlipCardReachFrontDeck(FlipCard c)
        {
            frontDeck.GetComponent<FrontDeck>().SetTopCard(c.id, c.updownMat, c.symbolMat);
            c.Hide();
            if (!CardPlayerHelper())
                if (currentDeckId == maxTokenAllowed)
                {
                    End();
                }
        }

        /// <summary>
        /// Returns nb distinct values from 0 to maxValue - 1, in ascending order, by deleting
        /// maxValue - nb random entries from the full range. Example: (12, 15) starts from 0..14
        /// and drops three, such as 3, 9 and 14. If nb is at least maxValue, nothing is removed.
        /// </summary>
        List<int> GetRandomNumbers(int nb, int maxValue)
        {
            List<int> lRandomNumbers = new List<int>();
            for (int i = 0; i < maxValue; i++)
                lRandomNumbers.Add(i);

            for (int i = 0; i < (maxValue - nb); i++)
            {
                int index = (Random.Range(0, int.MaxValue)) % lRandomNumbers.Count;
                lRandomNumbers.RemoveAt(index);
            }
            return lRandomNumbers;
        }

        /// <summary>
        /// Highlights each table card that has an empty UpList and an id one step from the front id
        /// (counting the wrap between 0 and the last id), and clears the highlight on the others.
        /// Returns whether any card qualifies, which the arrival handlers treat as a move being
        /// left.
        /// </summary>
        private bool CardPlayerHelper()
        { 
            bool ret = false;
            FrontDeck fd = frontDeck.GetComponent<FrontDeck>();
            for (int i = 0; i < cards.Count; i++)
                if (cards[i].UpList.Count == 0 && (Mathf.Abs(fd.frontCardId - cards[i].id) == 1
                    || Mathf.Abs(fd.frontCardId - cards[i].id) == cardMaterials.Length - 1))
                {
                    ret = true;
                    cards[i].HighLight(true);
                }
                else
                    cards[i].HighLight(false);
            return ret;
        }

        // Use this for initialization
        void Start()
        {
            // Pool holding every card id once per up/down material. Each id dealt into the chain
            // below is removed once, and the first id left supplies the one extra back-deck card.
            List<int> lCardList = new List<int>(); 
            for (int i = 0; i < cardUpDownMaterials.Length; i++)
            { 
                for (int p = 0; p < cardMaterials.Length; p++)
                {
                    lCardList.Add(p); 
                }
            }

            // Length of the chain: position 0 starts on the front deck, eight positions go to the
            // back deck, and the other 30 fill 12 grid, 6 stack and 12 pyramid cards.
            int nb = 39;

            int initCardId = (Random.Range(0, int.MaxValue)) % cardMaterials.Length;

            List<int> lSortCardList = new List<int>();
            List<int> lRandomIndex = new List<int>();
            int[] arrSameId = new int[cardMaterials.Length];

            lSortCardList.Add(initCardId);
            arrSameId[initCardId]++;
            
            lCardList.Remove(initCardId);

            
            // Each next id is a neighbour of the previous one, wrapping at both ends, so every
            // chain id matches the one before it under CardClicked's rule. The neighbour dealt
            // fewer times wins, a tie is a coin toss, and an id dealt four times is passed over.
            // Example with 13 ids: from 0 the choices are 1 and 12; if 1 appears twice and 12
            // once, 12 is taken.
            for (int i = 1; i < nb; i++)
            {
                // Collects chain positions 1 to 38; position 0 is left out because it goes to the
                // front deck.
                lRandomIndex.Add(i);
                int uid = (initCardId+1) % cardMaterials.Length;
                int did = ((initCardId == 0) ? (cardMaterials.Length - 1) : (initCardId - 1));
 
                if (arrSameId[uid] < 4 && arrSameId[did] < 4)
                {
                    if (arrSameId[uid] == arrSameId[did])
                        initCardId = (Random.Range(0, int.MaxValue) % 2 == 1) ? uid : did;
                    else if (arrSameId[uid] < arrSameId[did])
                        initCardId = uid; 
                    else if (arrSameId[uid] > arrSameId[did])
                        initCardId = did; 
                }
                else if (arrSameId[uid] < 4)
                {
                    initCardId = uid;
                }
                else if (arrSameId[did] < 4)
                {
                    initCardId = did;
                }
                else
                    Debug.LogError("Exception on create card numbers !!!");
                arrSameId[initCardId]++;
                lSortCardList.Add(initCardId);
                lCardList.Remove(initCardId);
            }

            debugList = lSortCardList;

            // Moves eight random chain positions out to the back deck. The 30 left stay ascending
            // and are dealt to the table in that order.
            List<int>  lTokenIndex = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                int index = (Random.Range(0, int.MaxValue)) % lRandomIndex.Count;
                lTokenIndex.Add(lRandomIndex[index]);
                lRandomIndex.RemoveAt(index);
            }

            // Chain position 0 starts face up, so chain position 1, wherever it was dealt, matches
            // it.
            frontDeck.GetComponent<FrontDeck>().SetTopCard(lSortCardList[0], cardUpDownMaterials[0], cardMaterials[lSortCardList[0]]);
            float scale = 1;
 
            ////START SETUP Gridset
            int cardInDeckCounter = 0;
            // Grid layer: 12 of 15 cells in a 5 by 3 layout at z -30. Cell (x, y) sits (x - 2, y -
            // 1) card-plus-gap steps from the parent, which centres column 2 and row 1.
            List<int> cardList = GetRandomNumbers(12, 15);
            Dictionary<Vector2, Card> dc = new Dictionary<Vector2, Card>();
            for (int i = 0; i < 15; i++)
            {
                if (!cardList.Contains(i))
                    continue;
                GameObject o = GameObject.Instantiate(cardPrefab) as GameObject;
                Card c = o.GetComponent<Card>();
                cards.Add(c);
                c.onClickCard += CardClicked;
                c.onCardReachDeck += CardReachFrontDeck;
                // cardInDeckCounter is shared by all three layers, which together use exactly the
                // 30 positions left in lRandomIndex.
                c.id = lSortCardList[lRandomIndex[cardInDeckCounter++]];

                Material updown = cardUpDownMaterials[Random.Range(0, cardUpDownMaterials.Length - 1)];
                Material symbol = cardMaterials[c.id];
                int x = (i % 5);
                int y = (i / 5);
                float w = cardPrefab.transform.localScale.x * scale;
                float h = cardPrefab.transform.localScale.y * scale;
                int gapW = 40;
                int gapH = 30;
                c.SetupCard(0, x, y, updown, symbol);
                // Indexed by cell so the later layers can link to the grid cards that block them.
                dc.Add(new Vector2(x, y), c);
                o.transform.parent = cardGame.transform;
                o.transform.localPosition = Vector3.right * (x - 2) * (w + gapW) + Vector3.up * (y - 1) * (h + gapH) + Vector3.forward * (-30);
                o.transform.localScale = cardPrefab.transform.localScale * scale;
            }

            //START SETUP STACK
            List<int> cardList2 = GetRandomNumbers(6, 8);
            // Stack layer: 6 of 8 cells in a 4 by 2 layout at z -20, each shifted half a step so
            // it sits between four grid cells.
            Dictionary<Vector2, Card> d2c = new Dictionary<Vector2, Card>();
            for (int i = 0; i < 8; i++)
            {
                if (!cardList2.Contains(i))
                    continue;
                GameObject o = GameObject.Instantiate(cardPrefab) as GameObject;
                Card c = o.GetComponent<Card>();
                cards.Add(c);
                c.onClickCard += CardClicked;
                c.onCardReachDeck += CardReachFrontDeck;
                c.id = lSortCardList[lRandomIndex[cardInDeckCounter++]];

                Material updown = cardUpDownMaterials[Random.Range(0, cardUpDownMaterials.Length - 1)];
                Material symbol = cardMaterials[c.id];

                int x = (i % 4);
                int y = (i / 4);
                float w = cardPrefab.transform.localScale.x * scale;
                float h = cardPrefab.transform.localScale.y * scale;
                int gapW = 40;
                int gapH = 30;
                c.SetupCard(1, x, y, updown, symbol);
                d2c.Add(new Vector2(x, y), c);
                List<Card> lc = new List<Card>();
                int tmpx = i % 4;
                int tmpy = i / 4;
                // The existing grid cards at (x, y), (x+1, y), (x, y+1) and (x+1, y+1) go into
                // this card's UpList, which must be empty before CardPlayerHelper offers it, and
                // this card goes into each of their DownLists. Example: stack cell 5, at (1, 1),
                // checks grid cells (1,1), (2,1), (1,2) and (2,2).
                Vector2 v = Vector2.right * tmpx + Vector2.up * tmpy;
                if(dc.ContainsKey(v))
                {
                    Card card = dc[v];
                    card.DownList.Add(c);
                    lc.Add(card);
                }
                tmpx = i % 4 + 1;
                tmpy = i / 4;
                v =  Vector2.right * tmpx + Vector2.up * tmpy;
                if (dc.ContainsKey(v))
                {
                    Card card = dc[v];
                    card.DownList.Add(c);
                    lc.Add(card);
                }
                tmpx = i % 4;
                tmpy = i / 4 + 1;
                v = Vector2.right * tmpx + Vector2.up * tmpy;
                if (dc.ContainsKey(v))
                {
                    Card card =dc[v];
                    card.DownList.Add(c);
                    lc.Add(card);
                }
                tmpx = i % 4 + 1;
                tmpy = i / 4 + 1;
                v = Vector2.right * tmpx + Vector2.up * tmpy;
                if (dc.ContainsKey(v))
                {
                    Card card =dc[v];
                    card.DownList.Add(c);
                    lc.Add(card);
                }

                c.UpList = lc;

                o.transform.parent = cardGame.transform;
                o.transform.localPosition = Vector3.right * ((w + gapW) / 2 + (x - 2) * (w + gapW)) + Vector3.up * ((h + gapH) / 2 + (y - 1) * (h + gapH)) + Vector3.forward * (-20);
                o.transform.localScale = cardPrefab.transform.localScale * scale;
            }

            //START SETUP Pyramid
            List<int> cardList3 = GetRandomNumbers(12, 15);
            // Entry i lists the stack indices over pyramid cell i, each read as x = k % 4, y = k /
            // 4. Example: cell 6, at (1, 1), lists 0, 4, 1 and 5, the four stack cells around it.
            List<List<int>> lDownList = new List<List<int>>();
            {
                lDownList.Add(new List<int>()); lDownList[0].Add(0);
                lDownList.Add(new List<int>()); lDownList[1].Add(0); lDownList[1].Add(1);
                lDownList.Add(new List<int>()); lDownList[2].Add(1); lDownList[2].Add(2);
                lDownList.Add(new List<int>()); lDownList[3].Add(2); lDownList[3].Add(3);
                lDownList.Add(new List<int>()); lDownList[4].Add(3); 
                lDownList.Add(new List<int>()); lDownList[5].Add(0); lDownList[5].Add(4);
                lDownList.Add(new List<int>()); lDownList[6].Add(0); lDownList[6].Add(4); lDownList[6].Add(1); lDownList[6].Add(5);
                lDownList.Add(new List<int>()); lDownList[7].Add(1); lDownList[7].Add(5); lDownList[7].Add(2); lDownList[7].Add(6);
                lDownList.Add(new List<int>()); lDownList[8].Add(2); lDownList[8].Add(6); lDownList[8].Add(3); lDownList[8].Add(7);
                lDownList.Add(new List<int>()); lDownList[9].Add(3); lDownList[9].Add(7); 
                lDownList.Add(new List<int>()); lDownList[10].Add(4);
                lDownList.Add(new List<int>()); lDownList[11].Add(4); lDownList[11].Add(5);
                lDownList.Add(new List<int>()); lDownList[12].Add(5); lDownList[12].Add(6);
                lDownList.Add(new List<int>()); lDownList[13].Add(6); lDownList[13].Add(7);
                lDownList.Add(new List<int>()); lDownList[14].Add(7);
            }

            for (int i = 0; i < 15; i++)
            {
                if (!cardList3.Contains(i))
                    continue;
                GameObject o = GameObject.Instantiate(cardPrefab) as GameObject;
                Card c = o.GetComponent<Card>();
                cards.Add(c);
                c.onClickCard += CardClicked;
                c.onCardReachDeck += CardReachFrontDeck;
                c.id = lSortCardList[lRandomIndex[cardInDeckCounter++]];

                Material updown = cardUpDownMaterials[Random.Range(0, cardUpDownMaterials.Length - 1)];
                Material symbol = cardMaterials[c.id];
                int x = (i % 5);
                int y = (i / 5);
                float w = cardPrefab.transform.localScale.x * scale;
                float h = cardPrefab.transform.localScale.y * scale;
                int gapW = 40;
                int gapH = 30;
                c.SetupCard(2, x, y, updown, symbol);
                List<Card> lc = new List<Card>();
                for (int k = 0; k < lDownList[i].Count; k++)
                {
                    int tmpx = lDownList[i][k] % 4;
                    int tmpy = lDownList[i][k] / 4;
                    Vector2 v = Vector2.right * tmpx + Vector2.up * tmpy;
                    if (d2c.ContainsKey(v))
                    {
                        Card card = d2c[v];
                        card.DownList.Add(c);
                        lc.Add(card);
                    }
                }
                // The grid card at the same position also blocks the pyramid card.
                Vector2 v2 = Vector2.right * x + Vector2.up * y;
                if (dc.ContainsKey(v2))
                {
                    Card card = dc[v2];
                    card.DownList.Add(c);
                    lc.Add(card);
                }
                c.UpList = lc;

                o.transform.parent = cardGame.transform;
                o.transform.localPosition = Vector3.right* (x-2) * (w + gapW) + Vector3.up * (y - 1) * (h + gapH) + Vector3.forward * (-10);
                o.transform.localScale = cardPrefab.transform.localScale * scale;
            }

            // Back deck: 8 of the 9 slots, chosen at random, take the held-back chain positions in
            // their pick order, and the remaining slot takes the first id left in lCardList.
            List<int> cardList4 = GetRandomNumbers(8, 9);
            int poolIndex = 0;
             
            backDeck.GetComponent<BackDeck>().MaxCard = 9;
            for (int m = 0; m < 9; m++)
            {
                if (cardList4.Contains(m))
                {
                    CardMaterialDef v = new CardMaterialDef();
                    v.cardMaterialId =  lSortCardList[lTokenIndex[cardList4.IndexOf(m)]];
                    cardMaterialDefs.Add(v);
                }
                else
                {
                    CardMaterialDef v = new CardMaterialDef();
                    v.cardMaterialId = lCardList[poolIndex++];
                    cardMaterialDefs.Add(v);
                }
            }

            // Marks the cards already playable against the starting front card.
            CardPlayerHelper();

            fbBonusTokens = fbBonusTokensParent.GetComponentsInChildren<TweenPosition>();
            fbShareLeftPanel.SetActive(false);
            fbShare.SetActive(false);
            for (int j = 0; j < fbBonusTokens.Length; j++)
            {
                fbBonusTokens[j].gameObject.SetActive(false);
            }
            labelBonusWinningAmout.gameObject.SetActive(false);
            labelBonusWinningAmoutShadow.gameObject.SetActive(false);

            // Subscribed after the deal, so drawn cards also update the front deck and run the end
            // check.
            backDeck.GetComponent<BackDeck>().FlipCard.onCardReachDeck += FlipCardReachFrontDeck;
            backDeck.GetComponent<BackDeck>().MaxCard = 5;
            // The game starts with five draws, and the token label shows 5 because lastTokenId is
            // 0 here.
            maxTokenAllowed = 5;
          
            labelToken.text = (maxTokenAllowed - lastTokenId).ToString();
            labelAmout.text = "$ 0";
            Begin();
        }

        // Update is called once per frame
        void Update()
        {
        }

        void FixedUpdate()
        {
        }

    }
}
