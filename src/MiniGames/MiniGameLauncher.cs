/*
 * Chooses a mini-game, stores its settings in MiniGameManager.miniGameConfig, shows a splash
 * screen and loads the chosen scene three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MiniGames
{
    public class MiniGameLauncher : MonoBehaviour
    {
        [SerializeField] private GameObject splashScreen;
        private string minigameLevel;

        void StartCherryTree(float currentBet)
        {
        }

        void StartDropCoin(float currentBet)
        {
            MiniGameManager.miniGameConfig = new CoinDropConfig();
            (MiniGameManager.miniGameConfig as CoinDropConfig).currentBet = currentBet;
            // Read by MiniGameSplash when its wait ends.
            minigameLevel = "CoinDropEditor";
        }

        void StartMiniGame(float currentBet)
        {
            // An int from 0 to 99, so values below 30 pick the cherry-tree branch about 30% of the
            // time and the rest pick coin drop.
            var rnd = UnityEngine.Random.Range(0, 100);
            if (rnd < 30)
                StartCherryTree(currentBet);
            else
                StartDropCoin(currentBet);

            StartCoroutine(MiniGameSplash());
            splashScreen.SetActive(true);
        }

        IEnumerator MiniGameSplash()
        {
            yield return new WaitForSeconds(3f);

            Application.LoadLevel(minigameLevel);
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

    }

}
