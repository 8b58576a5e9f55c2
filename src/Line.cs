/*
 * Rolls one reel column of seven tiles by one step. Tiles 1 to 6 move up to slots 0 to 5. Tile 0
 * moves to slot 7, gets a new random type and becomes slot 6, and then every tile tweens to its
 * new slot.
 */
using UnityEngine;

public class Line : MonoBehaviour {

	public int idx = 0;
	public Tile[] items;

	public void RollCells(bool isLinear)
	{
		System.Collections.Generic.List<Tile> newQueue = new System.Collections.Generic.List<Tile>();
		int beginIdx = 0;
		int finalIdx = 7;
		int variation = PayData.totalSymbols;
		
		for(int i = 1; i < 7; i++) {
			newQueue.Add(items[i]);
			items[i].idx = beginIdx++;
		}
		
		for(int i = 0; i < 1; i++) {
			newQueue.Add(items[i]);
			items[i].idx = beginIdx++;
			items[i].MoveTo(finalIdx++);

			int tempVariation = variation;
			// On columns 0 and 4, there is a 30% chance that the highest symbol index is left out
			// of this roll.
			if( idx == 0 || idx == 4)
			{
				int rnd = Random.Range(0, int.MaxValue) % 100;
				if( rnd < 30 )
					tempVariation--;
			}

			items[i].SetTileType( Random.Range(0, tempVariation) % tempVariation );
		}
		
		items = newQueue.ToArray();
		
		for(int i = 0; i < 7; i++) {
			items[i].TweenMoveTo(i, isLinear);
		}
	}
}
