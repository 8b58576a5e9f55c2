using UnityEngine;
using System.Collections;

public class ExampleRigidbodyCS : MonoBehaviour {
	private GameObject ball1;

	void Start () {
		// Find returns null when the scene has no object named Sphere1.
		ball1 = GameObject.Find( "Sphere1" );
		
		// Rotate a GameObject around the forward axis for 1 second
		LeanTween.rotateAround( ball1, Vector3.forward, -90f, 1.0f, new Hashtable() );
		
		// Move a GameObject after a delay of 1 second
		LeanTween.move( ball1, new Vector3( 2f, 0, 7f ), 1.0f, "delay", 1.0f );

	}
	
	void Update () {
		
	}
}
