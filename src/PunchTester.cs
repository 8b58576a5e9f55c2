using UnityEngine;

public class PunchTester : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// S, R and M each start a one-second punch tween on this object's scale, rotation or
		// position.
		if(Input.GetKeyDown(KeyCode.S)){
			// scale punch
			LeanTween.scale(gameObject, Vector3.one, 1f).setEase(LeanTweenType.punch);
			print("scale punch!");
		}
		
		if(Input.GetKeyDown(KeyCode.R)){
			// rotate punch
			LeanTween.rotate(gameObject, Vector3.one, 1f).setEase(LeanTweenType.punch);
			print("rotate punch!");
		}
		
		if(Input.GetKeyDown(KeyCode.M)){
			// move punch
			LeanTween.move(gameObject, new Vector3(0,0,1f),1f).setEase(LeanTweenType.punch);
			print("move punch!");
		}
	}
}
