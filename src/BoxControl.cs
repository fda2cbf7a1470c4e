using UnityEngine;

/// <summary>
/// The prize box: the carrier picks it up, and setting it down starts the money-or-box offer.
/// </summary>
public class BoxControl : MonoBehaviour {

	public Transform admin;
	/// <summary>
	/// The carrier's hands, where the box hangs while carried.
	/// </summary>
	public Transform hand;

	public void StartCarry()
	{
		transform.parent = hand;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		Global.BoxFlag = true;
	}

	/// <summary>
	/// Acts only while the box is carried, so of the two calls at the end only the first does.
	/// </summary>
	public void BoxEndF()
	{
		if(!Global.BoxFlag)
		return;

		transform.parent = null;
		Global.BoxFlag = false;
		admin.GetComponent<Control1>().SetOtvetPriz(0);
	}
}
