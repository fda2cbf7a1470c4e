/*
 * When an object named yashik enters the trigger, calls its BoxEndF and snaps it to this trigger's
 * position and rotation.
 */
using UnityEngine;

public class BoxEndTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "yashik")
		{
			other.gameObject.GetComponent<BoxControl>().BoxEndF();
			other.gameObject.transform.position = transform.position;
			other.gameObject.transform.rotation = transform.rotation;
		}
	}


}
