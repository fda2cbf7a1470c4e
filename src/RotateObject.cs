using UnityEngine;

/// <summary>
/// The wheel: spins about its y axis and, when it stops, hands its angle to Control1.BarTreatment.
/// </summary>
public class RotateObject : MonoBehaviour {

	public Transform admin;

	float speed;

	/// <summary>
	/// Starts at 400–800 degrees a second, slowing by 100 each second, so a spin lasts 4–8 seconds.
	/// </summary>
	public void StartRandomRotate()
	{
		speed = Random.Range(400f, 800f);
		Global.RotateBarabanTrue = true;
	}

	void Update()
	{
		if(!Global.RotateBarabanTrue)
		return;

		transform.localRotation = transform.localRotation * Quaternion.Euler(0f, speed*Time.deltaTime, 0f);
		speed -= 100f*Time.deltaTime;
		if(speed<=0)
		{
			Global.RotateBarabanTrue = false;
			admin.GetComponent<Control1>().BarTreatment();
		}
	}
}
