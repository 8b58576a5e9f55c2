using UnityEngine;

/// <summary>
/// The player's lobby data that the mini-games read and pay into.
/// </summary>
public class LobbyManager : MonoBehaviour {

	public static int level = 0;

	/// <summary>
	/// Stores the balance under the key that the mini-games read in Begin.
	/// </summary>
	public static void SetCoins(int coins)
	{
		PlayerPrefs.SetInt("Coins", coins);
	}
}
