/*
 * Destroys its whole GameObject delayTime seconds after Start.
 */
using UnityEngine;

public class DelayDestroy : MonoBehaviour {

	public float delayTime = 2f;

	void Start () {
		Destroy(gameObject, delayTime);
	}
}
