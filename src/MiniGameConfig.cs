/*
 * Empty base for per-mini-game settings kept in MiniGameManager.miniGameConfig.
 */
using UnityEngine;

public class MiniGameConfig
{
}
