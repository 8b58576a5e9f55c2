/*
 * On click, equips one random item from the first database's list into the linked equipment,
 * giving it a random quality out of 12 and a level drawn between the item's minimum and maximum.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		int qualityCount = 12;

		int itemID = Random.Range(0, list.Count);
		InvBaseItem bi = list[itemID];
		InvGameItem item = new InvGameItem(itemID, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(item);
	}
}
