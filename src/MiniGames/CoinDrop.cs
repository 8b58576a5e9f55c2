/*
 * Runs a coin-drop round on a pin board built by LevelGenerator. Start wires and hides every
 * token, waits for the board, shuffles the prize amounts and calls Begin, which pairs each prize
 * box and HUD entry with a symbol and amount by index. Update swings the current token between two
 * spots, a click releases it, and SpawnToken readies the next one a second later. Each landing
 * adds its box price, and once maxTokenAllowed tokens have landed EndGame adds the total to the
 * saved coins and loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MiniGames
{
    public class CoinDrop : MiniGame
    {
        /// <summary>
        /// Read in parallel with winningAmounts, hudPrices and the box list by the same index, so
        /// each needs at least as many entries as LevelGenerator makes boxes.
        /// </summary>
        [SerializeField] private Texture2D[] symbols;

        //Winning
        [SerializeField] private UILabel labelWinningAmout;
        [SerializeField] private UILabel labelWinningAmoutShadow;

        [SerializeField] private UILabel labelBonusWinningAmout;
        [SerializeField] private UILabel labelBonusWinningAmoutShadow;

        [SerializeField] private UILabel labelAmout;
        [SerializeField] private UILabel labelToken;


        [SerializeField] private float[] winningAmounts;
        [SerializeField] private List<HudPrice> hudPrices;


        [SerializeField] private Transform tokensParent;

        [SerializeField] private Transform leftSpot;
        [SerializeField] private Transform rightSpot;

        [SerializeField] private GameObject dropCoinPanel;
        [SerializeField] private GameObject winningPanel;
        [SerializeField] private GameObject particleGFX;

        [SerializeField] private UILabel fbShareMessage;
        [SerializeField] private GameObject fbShareLeftPanel;
        [SerializeField] private GameObject fbBonusTokensParent;
        [SerializeField] private Transform leftPosition;
        [SerializeField] private GameObject fbShare;

        /// <summary>
        /// Each tween played by the extra-token reward adds one allowed drop.
        /// </summary>
        private TweenPosition[] fbBonusTokens;
        private float winningAmout;
        private int coins;
        private Token currentToken;

        private int lastTokenId;
        private int tokenIndex;


        private LevelGenerator levelGenerator;

        private List<Box> prices;
        private Token[] tokens;
        /// <summary>
        /// Total drops for the round; the token label shows maxTokenAllowed - 1 - tokenIndex, the
        /// tokens left after the current one, so 5 with tokenIndex 0 shows 4.
        /// </summary>
        private int maxTokenAllowed = 5;

        private bool isFBSharedPost;
        private bool isFBSharedMoreCoins;

        public override void Begin()
        {
            coins = PlayerPrefs.GetInt("Coins");
            prices = levelGenerator.Prices;

            for (int n = 0; n < prices.Count; n++)
            {
                prices[n].SetPrice(symbols[n], winningAmounts[n]);
                hudPrices[n].SetPrice(symbols[n], winningAmounts[n]);
            }
        }

        public override void End()
        {
            StartCoroutine(EndGame());
        }

        /// <summary>
        /// Counts the bonus label up to (LobbyManager.level + 1) times the winnings in 20 steps
        /// 0.05 s apart. Example: 30 won at level 1 gives x2, target 60 and step 3, so the label
        /// reads 3, 6, and so on, then $ 60, which becomes the new winningAmout. With zero winnings
        /// the step is 0 and the loop ends at once.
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
        /// Plays each bonus token tween in turn, 0.25 s apart, raising maxTokenAllowed by one per
        /// token and refreshing the tokens-left label, then closes the share panel.
        /// </summary>
        IEnumerator FaceBookPostMoreCoinsReward()
        {
            for (int n = 0; n < fbBonusTokens.Length; n++)
            {
                fbBonusTokens[n].gameObject.SetActive(true);
                fbBonusTokens[n].ResetToBeginning();
                fbBonusTokens[n].PlayForward();

                maxTokenAllowed++;

                labelToken.text = (maxTokenAllowed - 1 - tokenIndex).ToString();

                yield return new WaitForSeconds(0.25f);
            }

            fbShareLeftPanel.SetActive(false);
            isFBSharedMoreCoins = true;

            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// Shows the total, waits 2 s, swaps the drop panel for the winning panel, waits 2 s more,
        /// then adds the winnings with the fraction cut off, so 12.7 adds 12.
        /// </summary>
        IEnumerator EndGame()
        {
            labelWinningAmout.text = "$ " + winningAmout;
            labelWinningAmoutShadow.text = "$ " + winningAmout;

            yield return new WaitForSeconds(2f);

            dropCoinPanel.SetActive(false);
            winningPanel.SetActive(true);

            yield return new WaitForSeconds(2f);

            coins += (int)winningAmout;
            LobbyManager.SetCoins(coins);
            Application.LoadLevel("Game3");

            float bonusMul = LobbyManager.level + 1;
            fbShareMessage.text = (winningAmout * bonusMul) + " = $ " + winningAmout + " x" + bonusMul;
        }

        public override void FacebookReward()
        {
            StartCoroutine(FaceBookPostReward());
        }

        public override void FacebookMoreCoinsReward()
        {
            StartCoroutine(FaceBookPostMoreCoinsReward());
        }

        public void GoToGame()
        {
            Application.LoadLevel("Game3");
        }

        /// <summary>
        /// Handler for Token.OnTokenEnter: lights the next bubble on the HUD entry at the box's
        /// index, adds the box price and counts the landing; the equality test starts End only on
        /// the landing that reaches maxTokenAllowed.
        /// </summary>
        void OnTokenEnter(Box box)
        {
            int index = prices.IndexOf(box);
            hudPrices[index].SwitchOn();
            winningAmout += box.price;
            labelAmout.text = "$ " + winningAmout;

            lastTokenId++;

            if (lastTokenId == maxTokenAllowed)
            {
                End();
            }

            Debug.Log(index);
        }

        /// <summary>
        /// Clearing currentToken first stops Update from moving the dropped token and makes clicks
        /// do nothing during the one-second wait.
        /// </summary>
        IEnumerator SpawnToken()
        {
            currentToken = null;

            yield return new WaitForSeconds(1.0f);

            // Activates another token only while drops remain; tokens needs at least
            // maxTokenAllowed entries, bonus drops included.
            if (tokenIndex < maxTokenAllowed - 1)
            {
                tokenIndex++;
                labelToken.text = (maxTokenAllowed - 1 - tokenIndex).ToString();
                currentToken = tokens[tokenIndex];
                currentToken.gameObject.SetActive(true);
                currentToken.GetComponent<Rigidbody>().useGravity = false;
            }
            else
            {
                currentToken = null;
            }
        }

        /// <summary>
        /// Runs as a coroutine so it can wait for LevelGenerator, whose Start may run before or
        /// after this one.
        /// </summary>
        IEnumerator Start()
        {
            levelGenerator = GetComponent<LevelGenerator>();

            fbBonusTokens = fbBonusTokensParent.GetComponentsInChildren<TweenPosition>();
            fbShareLeftPanel.SetActive(false);
            fbShare.SetActive(false);

            for (int n = 0; n < fbBonusTokens.Length; n++)
                fbBonusTokens[n].gameObject.SetActive(false);

            labelBonusWinningAmout.gameObject.SetActive(false);
            labelBonusWinningAmoutShadow.gameObject.SetActive(false);

            tokens = tokensParent.GetComponentsInChildren<Token>();

            for (int n = 0; n < tokens.Length; n++)
            {
                tokens[n].OnTokenEnter += OnTokenEnter;
                tokens[n].gameObject.SetActive(false);
            }

            currentToken = tokens[tokenIndex];
            currentToken.gameObject.SetActive(true);
            currentToken.GetComponent<Rigidbody>().useGravity = false;

            while (!levelGenerator.isInitialized)
                yield return 1;

            labelToken.text = (maxTokenAllowed - 1 - tokenIndex).ToString();
            labelAmout.text = "$ 0";


            RandomPosition();
            Begin();
        }

        void Update()
        {
            if (currentToken != null)
            {
                // PingPong runs from 0 to the spot distance and back at one unit per second.
                // Example: spots at x -3 and 3 give distance 6; at time 8 PingPong returns 4, so x
                // is 1.
                var pos = leftSpot.position.x + Mathf.PingPong(Time.time, rightSpot.position.x - leftSpot.position.x);
                currentToken.transform.position = new Vector3(pos, leftSpot.position.y, currentToken.transform.position.z);
            }


            if (Input.GetMouseButtonDown(0))
            {
                var renderCam = Camera.main;
                // The screen x of leftPosition splits clicks: right of it, a click closes an open
                // share panel and does nothing else.
                var screenPos = renderCam.WorldToScreenPoint(leftPosition.position);

                if (Input.mousePosition.x > screenPos.x && fbShareLeftPanel.activeSelf)
                {
                    fbShareLeftPanel.SetActive(false);
                    return;
                }

                if (currentToken != null && !fbShareLeftPanel.activeSelf)
                {
                    currentToken.GetComponent<Rigidbody>().useGravity = true;
                    currentToken.GetComponent<Rigidbody>().angularVelocity = Vector3.forward * 100f;
                    StartCoroutine(SpawnToken());
                }
            }
        }

        /// <summary>
        /// Runs from Start ahead of Begin, so prizes reach the boxes in a new order each round;
        /// arrays of length 0 or 1 stay as they are.
        /// </summary>
        void RandomPosition()
        {
            // Shuffle of the prize amounts. Range with ints excludes its maximum, so i + 1 lets an
            // element stay in its slot.
            for (var i = winningAmounts.Length - 1; i > 0; i--)
            {
                var r = UnityEngine.Random.Range(0, i + 1);
                var tmp = winningAmounts[i];
                winningAmounts[i] = winningAmounts[r];
                winningAmounts[r] = tmp;
            }
        }
    }

}
