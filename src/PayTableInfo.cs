/*
 * Each time it is enabled, fills the 3X, 4X and 5X labels of every pay entry from PayData.table.
 */
using UnityEngine;

public class PayTableInfo : MonoBehaviour {

	[SerializeField] private Transform[] payInfos;

	void OnEnable()
	{
		for( int i=0; i<payInfos.Length; i++ )
		{
			Transform tr3X = payInfos[i].FindChild("Label3X");
			Transform tr4X = payInfos[i].FindChild("Label4X");
			Transform tr5X = payInfos[i].FindChild("Label5X");

			// Entry i reads row i*2, so only every other table row is shown; entry 1 uses row 2,
			// and its columns 2, 3 and 4 fill the 3X, 4X and 5X labels.
			tr3X.GetChild(0).GetComponent<UILabel>().text = PayData.table[i*2, 2].ToString();
			tr4X.GetChild(0).GetComponent<UILabel>().text = PayData.table[i*2, 3].ToString();
			tr5X.GetChild(0).GetComponent<UILabel>().text = PayData.table[i*2, 4].ToString();
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
