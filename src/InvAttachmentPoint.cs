using UnityEngine;

/// <summary>
/// Item attachment points. For example, a sword may have an attachment point called "Right Hand",
/// while a belt may have attachment points of "Left Ring", "Belt" and "Right Ring".
/// Attachment points -- both slot names and attachment points -- are predefined.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Keeps a single instance of the last prefab under this transform. The same prefab again
	/// returns the existing child. A different prefab or null destroys the old child first.
	/// </summary>
	public GameObject Attach (GameObject prefab)
	{
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null)
				Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform tc = mChild.transform;
				tc.parent = t;
				// Reset after parenting so the child sits exactly on the attachment point.
				tc.localPosition = Vector3.zero;
				tc.localRotation = Quaternion.identity;
				tc.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
