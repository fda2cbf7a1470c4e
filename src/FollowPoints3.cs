using UnityEngine;

public class FollowPoints3 : MonoBehaviour {

	public float Dist;
	public float CurrentTimeTranslation;
	public int CurrentPoint;
	public float TimeTranslation=10f;
	public float speedRotation = 1f;
	
	private float TimeTranslation1 = 1f;
	private float speedRotation1 = 1f;
	
	public Transform[] point;

	public Transform pointEnd;
	
	public bool pointEndStart;
	void Start () 
	{
	}
	
	private Vector3 velocity = Vector3.zero;
	void Update()
	{
		// F3 overwrites the current waypoint slot with pointEnd, and the camera holds there.
		if(Input.GetKeyDown(KeyCode.F3))
		{
			pointEndStart = true;
		}
		Dist = Vector3.Distance(transform.position, point[CurrentPoint].position);
		if(pointEndStart)
		{
			point[CurrentPoint] = pointEnd;
		}
		// Advances once within 0.05 of the waypoint, unless F3 was pressed, and stays on the last
		// one after reaching it.
		if(Dist<=0.05f && !pointEndStart)
		{
		 CurrentPoint ++;
		if(CurrentPoint>point.Length-1)
		{
			CurrentPoint = point.Length-1;
		}
		}
			CurrentTimeTranslation = Dist/ TimeTranslation;
			CurrentTimeTranslation = Mathf.Clamp(CurrentTimeTranslation,2f,5f);
			// Rotation and smoothing use the private values fixed at 1, not speedRotation or
			// TimeTranslation.
			transform.rotation = Quaternion.Slerp(transform.rotation,point[CurrentPoint].rotation,Time.deltaTime* speedRotation1);
			transform.position = Vector3.SmoothDamp(transform.position,point[CurrentPoint].position, ref velocity, TimeTranslation1);
	}
	
}
