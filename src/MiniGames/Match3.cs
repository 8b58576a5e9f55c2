/*
 * Match-three round that shares CoinDrop's reward and ending flow but has no play loop of its own:
 * its score, token count and per-symbol progress arrive through SetAmount, SetToken and
 * UpdateCollectedType. Start hides the share widgets and calls Begin, which shows each HUD entry's
 * symbol and amount in inspector order. End adds the winnings to the saved coins and loads the
 * next scene; the share rewards multiply the winnings or grant extra moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MiniGames
{
    public class Match3 : MiniGame
    {
        [SerializeField] private Texture2D[] symbols;
        [SerializeField] private UILabel labelWinningAmout;
        [SerializeField] private UILabel labelWinningAmoutShadow;

        [SerializeField] private UILabel labelBonusWinningAmout;
        [SerializeField] private UILabel labelBonusWinningAmoutShadow;

        [SerializeField] private GameObject winningPanel;

        [SerializeField] private UILabel labelAmout;
        [SerializeField] private UILabel labelToken;
        [SerializeField] private float[] winningAmounts;

        /// <summary>
        /// Begin indexes symbols and winningAmounts by HUD entry, so both need at least
        /// hudPrices.Count entries.
        /// </summary>
        [SerializeField] private List<HudPrice> hudPrices;
        [SerializeField] private UILabel fbShareMessage;
        [SerializeField] private GameObject fbShareLeftPanel;
        [SerializeField] private GameObject fbBonusTokensParent;
        [SerializeField] private GameObject fbShare;
        /// <summary>
        /// Each extra-moves bonus token adds one to its allowedMoves.
        /// </summary>
        [SerializeField] private WinningConditions winningConditions;

        private TweenPosition[] fbBonusTokens;
        private int lastTokenId;
        private int tokenIndex;

        private float winningAmout;
        private bool isFBSharedPost;
        private bool isFBSharedMoreCoins;
        private int coins;
        int maxTokenAllowed = 5;

        /// <summary>
        /// Counts the bonus label up in twentieths of (level + 1) times the winnings, 0.05 s per
        /// step; the last step shows the exact target with a $ and stores it in winningAmout.
        /// Example: 45 won at level 2 gives x3 and target 135, rising by 6.75 per step.
        /// </summary>
        IEnumerator FaceBookPostReward()
        {
            bool isAnimationFinished = false;
            float winAmount = 0f;
            float bonusMul = LobbyManager.level + 1;
            float winBonusAmount = bonusMul * winningAmout;
            float stepAmount = winBonusAmount / 20;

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
                    labelBonusWinningAmout.text = "$ " + winBonusAmount;
                    labelBonusWinningAmoutShadow.text = "$ " + winBonusAmount;

                    isAnimationFinished = true;
                    winningAmout = winAmount;
                }
            }

            isFBSharedPost = true;

            yield return new WaitForSeconds(2f);

        }

        /// <summary>
        /// Shows each bonus token tween in turn, 0.25 s apart, adding one drop and one allowed move
        /// per token, then closes the share panel; the token label is left unchanged.
        /// </summary>
        IEnumerator FaceBookPostMoreCoinsReward()
        {
            for (int n = 0; n < fbBonusTokens.Length; n++)
            {
                fbBonusTokens[n].gameObject.SetActive(true);
                fbBonusTokens[n].ResetToBeginning();
                fbBonusTokens[n].PlayForward();

                maxTokenAllowed++;
                winningConditions.allowedMoves++;

                yield return new WaitForSeconds(0.25f);
            }

            fbShareLeftPanel.SetActive(false);
            isFBSharedMoreCoins = true;

            yield return new WaitForSeconds(2f);
        }

        public override void FacebookReward()
        {
            StartCoroutine(FaceBookPostReward());
        }

        public override void FacebookMoreCoinsReward()
        {
            StartCoroutine(FaceBookPostMoreCoinsReward());
        }


        /// <summary>
        /// The long is stored as a float.
        /// </summary>
        public void SetAmount(long amnt)
        {
            winningAmout = amnt;
            labelAmout.text = "$ " + winningAmout;
        }

        public void SetToken(int tkn)
        {
            labelToken.text = tkn.ToString();
        }

        /// <summary>
        /// One light per three items of symbol x: nbLight 7 gives 2, so a second light comes on if
        /// only one is lit. At most one light comes on per call, so a jump to 9 from none lit
        /// lights one and leaves the rest to later calls.
        /// </summary>
        public void UpdateCollectedType(int x, int nbLight)
        {
            int lightsOn = nbLight / 3;
            if (lightsOn > hudPrices[x].IdLight)
                hudPrices[x].SwitchOn();
        }

        public void GoToGame()
        {
            Application.LoadLevel("Game3");
        }

        public override void Begin()
        {
            // EndGame adds the winnings to the balance read here.
            coins = PlayerPrefs.GetInt("Coins");

            for (int n = 0; n < hudPrices.Count; n++)
                hudPrices[n].SetPrice(symbols[n], winningAmounts[n]);
        }

        public override void End()
        {
            StartCoroutine(EndGame());
        }

        /// <summary>
        /// Same timing as CoinDrop's ending: total shown, 2 s, winning panel, 2 s, then the
        /// winnings with the fraction cut off go to the saved balance before the scene loads.
        /// </summary>
        IEnumerator EndGame()
        {
            labelWinningAmout.text = "$ " + winningAmout;
            labelWinningAmoutShadow.text = "$ " + winningAmout;

            yield return new WaitForSeconds(2f);

            winningPanel.SetActive(true);

            yield return new WaitForSeconds(2f);

            coins += (int)winningAmout;
            LobbyManager.SetCoins(coins);
            Application.LoadLevel("Game3");

            float bonusMul = LobbyManager.level + 1;
            fbShareMessage.text = (winningAmout * bonusMul) + " = $ " + winningAmout + " x" + bonusMul;
        }


        // Use this for initialization
        void Start()
        {
            fbBonusTokens = fbBonusTokensParent.GetComponentsInChildren<TweenPosition>();
            fbShareLeftPanel.SetActive(false);
            fbShare.SetActive(false);

            for (int n = 0; n < fbBonusTokens.Length; n++)
                fbBonusTokens[n].gameObject.SetActive(false);

            labelBonusWinningAmout.gameObject.SetActive(false);
            labelBonusWinningAmoutShadow.gameObject.SetActive(false);

            labelAmout.text = "$ 0";

            Begin();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
