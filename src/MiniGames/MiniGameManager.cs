/*
 * Holds mini-game settings in a static field, which outlives scene loads, and at Start calls Begin
 * on the first MiniGame among its children.
 */
using UnityEngine;

namespace MiniGames
{
    public class MiniGameManager : MonoBehaviour
    {
        public static MiniGameConfig miniGameConfig;
        MiniGame miniGame;

        public void EndMiniGame()
        {
        }

        // Use this for initialization
        void Start()
        {
            miniGame = GetComponentInChildren<MiniGame>();
            miniGame.Begin();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }

    public class RouletteConfig : MiniGameConfig
    {
        public float currentBet;
    }
}
