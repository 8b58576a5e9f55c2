using UnityEngine;

/// <summary>
/// One cell of a reel strip. Slot k lies k cell heights below the strip's first slot.
/// </summary>
public class Tile : MonoBehaviour {

	public int idx = 0;
	public int tileType = 0;
	public float cellHeight = 100f;
	public float tweenTime = 0.2f;
	[SerializeField] private UISprite symbol;

	Vector3 tweenFrom;
	Vector3 tweenTo;
	float tweenFactor = 1f;
	bool tweenLinear;

	Vector3 SlotPosition(int slot)
	{
		return Vector3.up * -cellHeight * slot;
	}

	public void MoveTo(int slot)
	{
		tweenFactor = 1f;
		transform.localPosition = SlotPosition(slot);
	}

	public void TweenMoveTo(int slot, bool isLinear)
	{
		tweenFrom = transform.localPosition;
		tweenTo = SlotPosition(slot);
		tweenLinear = isLinear;
		tweenFactor = 0f;
	}

	public void SetTileType(int type)
	{
		tileType = type;
		symbol.spriteName = "symbol" + type.ToString();
	}

	void Update () {
		if( tweenFactor >= 1f )
			return;
		tweenFactor = Mathf.Min(1f, tweenFactor + Time.deltaTime / tweenTime);
		// Eased moves start and end slowly; linear ones keep one speed, as while the reel spins.
		float t = tweenLinear ? tweenFactor : tweenFactor * tweenFactor * (3f - 2f * tweenFactor);
		transform.localPosition = Vector3.Lerp(tweenFrom, tweenTo, t);
	}
}
