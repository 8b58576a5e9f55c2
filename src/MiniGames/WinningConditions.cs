using UnityEngine;

namespace MiniGames
{
    /// <summary>
    /// The match-3 game's limits; each share bonus token adds one move.
    /// </summary>
    public class WinningConditions : MonoBehaviour
    {
        public int allowedMoves = 20;
    }
}
