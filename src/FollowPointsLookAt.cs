/*
 * Flies the camera through point in an endless loop with SmoothDamp while turning it to face
 * target, and thins the fog over time; Escape quits the application.
 */
using UnityEngine;

public class FollowPointsLookAt : MonoBehaviour {

	public float Dist;
	public float CurrentTimeTranslation;
	public int CurrentPoint;
	public float TimeTranslation=10f;
	public float speedRotation = 1f;
	
	public float speedMinFog = 0.1f;

	public Transform target;
	
	public Transform[] point;

	void Start () 
	{
	}
	
	private Vector3 velocity = Vector3.zero;
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		// Density falls by speedMinFog per second and stays within 0 to 0.03, so a starting 0.05
		// drops to 0.03 on the first frame.
		float fog = RenderSettings.fogDensity-Time.deltaTime*speedMinFog;
		fog = Mathf.Clamp(fog,0,0.03f);
		RenderSettings.fogDensity = fog;
		
		Dist = Vector3.Distance(transform.position, point[CurrentPoint].position);
		
		// Within 1 unit it moves to the next point, wrapping to 0 after the last, and the first
		// such arrival turns fog off entirely.
		if(Dist<=1f)
		{
			CurrentPoint ++;
			if(CurrentPoint>point.Length-1)
			{
				CurrentPoint = 0;
			}
			
			RenderSettings.fog = false;

		}
		transform.position = Vector3.SmoothDamp(transform.position,point[CurrentPoint].position, ref velocity, TimeTranslation);

		Vector3 relativePos = target.position - transform.position;
		Quaternion rotation = Quaternion.LookRotation(relativePos);
		transform.rotation = Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime* speedRotation);
	}
	
}
