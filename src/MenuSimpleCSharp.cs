using UnityEngine;

/// <summary>
/// Menu simple C sharp.
/// 
/// C# Lean Tween Implementation
/// </summary>
public class MenuSimpleCSharp : MonoBehaviour {

	private LTRect bRect = new LTRect(0,0,100,50);
	
	void OnGUI(){
		if(GUI.Button(bRect.rect, "Scale")){
			// Target is 1.3 times the current size, so 100x50 becomes 130x65.
			LeanTween.scale(bRect, new Vector2(bRect.rect.width, bRect.rect.height) * 1.3f, 0.25f);
		}
	}
}
