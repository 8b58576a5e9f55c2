/*
 * Turns a light and a shiny object on and off together, and can blink them while blink is set.
 */
using UnityEngine;
using System.Collections;

public class BubbleLight : MonoBehaviour {
	
	[SerializeField] private GameObject light;
	[SerializeField] private GameObject shiny;


	private bool blink = false;

	public void SetBlink(bool blk)
	{
		blink = blk;
	}

	public void On()
	{
		light.SetActive(true);
		shiny.SetActive(true);
	}
	public void Off()
	{
		light.SetActive(false);
		shiny.SetActive(false);
	}

	/// <summary>
	/// blink is read only when the loop starts or repeats, so if it is false at Start the coroutine
	/// ends and a later SetBlink(true) does not restart it.
	/// </summary>
	IEnumerator OnOff(){
		while(blink){
			yield return new WaitForSeconds(0.5f);
			Off();
			yield return new WaitForSeconds(0.15f);
			On();
		}
	}

	void Start () {
		StartCoroutine(OnOff());
		// Runs after the coroutine's first yield, so the bubble starts dark.
		Off();
	}
	
	void Update () {
		
	}
}
