using UnityEngine;

/// <summary>
/// On the main camera: orbits the current player's point, turned by dragging a touch.
/// </summary>
public class MouseOrbit22 : MonoBehaviour {

	public Transform target;
	/// <summary>
	/// The player's avatar, whose own colliders never bring the camera in.
	/// </summary>
	public Transform targetParentRay;

	float distance = 6f;
	float x = 0f;
	float y = 15f;

	void LateUpdate()
	{
		if(!target)
		return;

		// While Global.GuiMode is set, the drag belongs to the final's prize board.
		if(!Global.GuiMode && Input.touchCount>0 && Input.GetTouch(0).phase==TouchPhase.Moved)
		{
			x += Input.GetTouch(0).deltaPosition.x*0.2f;
			y = Mathf.Clamp(y - Input.GetTouch(0).deltaPosition.y*0.2f, -20f, 80f);
		}

		Quaternion rotation = Quaternion.Euler(y, x, 0f);
		Vector3 position = target.position - rotation*Vector3.forward*distance;

		// A collider between the point and the camera brings the camera in front of it.
		RaycastHit hit;
		if(Physics.Raycast(new Ray(target.position, position - target.position), out hit, distance)
		   && !hit.transform.IsChildOf(targetParentRay))
		{
			position = hit.point + (target.position - hit.point).normalized*0.2f;
		}
		transform.rotation = rotation;
		transform.position = position;
	}
}
