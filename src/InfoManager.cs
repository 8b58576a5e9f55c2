/*
 * Shows either the pay table panel or the lines panel, never both. Each time it is enabled, it
 * goes back to the pay table.
 */
using UnityEngine;

public class InfoManager : MonoBehaviour {
	[SerializeField] private GameObject goLines;
	[SerializeField] private GameObject goPayTable;

	public void NextFrame()
	{
		goPayTable.SetActive(false);
		goLines.SetActive(true);
	}

	public void PreviousFrame()
	{
		goPayTable.SetActive(true);
		goLines.SetActive(false);
	}

	void OnEnable()
	{
		goPayTable.SetActive(true);
		goLines.SetActive(false);
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
