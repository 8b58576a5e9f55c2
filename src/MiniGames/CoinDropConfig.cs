/*
 * Extends the mini-game configuration with the player's current bet amount.
 */
using UnityEngine;

namespace MiniGames
{
    public class CoinDropConfig : MiniGameConfig
    {
        public float currentBet;
        
    }
}
