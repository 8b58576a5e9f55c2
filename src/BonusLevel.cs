/*
 * After three seconds, rolls a number from 0 to 99 and loads one bonus scene by weight: Roulette
 * 5%, CoinDropEditor 20%, Match3 50%, CardGame 25%.
 */
using UnityEngine;
using System.Collections;

public class BonusLevel : MonoBehaviour {
	string[] levels = { "CoinDropEditor", "Roulette", "Match3", "CardGame"};

	IEnumerator Start()
	{
		yield return new WaitForSeconds(3);
		int rndLevel = Random.Range(0, int.MaxValue) % 100;
		
		if( rndLevel < 5 ) Application.LoadLevel (levels[1]);
		else if( rndLevel < 25 ) Application.LoadLevel (levels[0]);
		else if( rndLevel < 75 ) Application.LoadLevel (levels[2]);
		else Application.LoadLevel (levels[3]);
	}
	void Update () {
	
	}
}
