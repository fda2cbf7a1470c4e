/*
 * Moves the camera toward point[CurrentPoint] with SmoothDamp and eases its rotation toward that
 * point's rotation; CurrentPoint is set from outside, as ControlXZ sets it to 2. Within 0.05 of
 * point 2 it enables MouseOrbit22 and disables the main camera's FollowPoints.
 */
using UnityEngine;

public class FollowPoints : MonoBehaviour {

	public float Dist;
	public float CurrentTimeTranslation;
	public int CurrentPoint;
	public float TimeTranslation=10f;
	public float speedRotation = 1f;
	
	private float TimeTranslation1 = 1f;
	private float speedRotation1 = 1f;
	
	public Transform[] point;

	void Start () 
	{
	}
	
	private Vector3 velocity = Vector3.zero;
	void Update()
	{
		Dist = Vector3.Distance(transform.position, point[CurrentPoint].position);
		
		// Within 1 unit of point 2, damping time drops to 0.3 s and rotation speed rises to 6, so
		// the last stretch closes quickly.
		if(Dist<=1f && CurrentPoint==2)
		{
			TimeTranslation1=0.3f;
			speedRotation1 = 6f;
		}
		else
		{
			TimeTranslation1=TimeTranslation;
			speedRotation1 = speedRotation;
		}

		if(Dist<=0.05f && CurrentPoint==2)
		{
			Camera.main.GetComponent<MouseOrbit22>().enabled = true;
			Camera.main.GetComponent<FollowPoints>().enabled = false;
		}


			CurrentTimeTranslation = Dist/ TimeTranslation;
			CurrentTimeTranslation = Mathf.Clamp(CurrentTimeTranslation,2f,5f);
			transform.rotation = Quaternion.Slerp(transform.rotation,point[CurrentPoint].rotation,Time.deltaTime* speedRotation1);
			transform.position = Vector3.SmoothDamp(transform.position,point[CurrentPoint].position, ref velocity, TimeTranslation1);
	}
	
}
