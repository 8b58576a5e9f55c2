using UnityEngine;

public class SetResolution : MonoBehaviour {

	public int width = 480;
	public int height = 800;

	void Start () {
		// Applies the resolution, then removes only this component on its first frame and leaves
		// the GameObject in place.
		Screen.SetResolution(width, height, false);
		Destroy(this);
	}
}
