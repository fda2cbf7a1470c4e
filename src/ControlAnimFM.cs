/*
 * Drives the Animator's sit_down flag from Global.sit_down and, while it is set, holds the object
 * where it stood after three seconds.
 */
using UnityEngine;

public class ControlAnimFM : MonoBehaviour {

	Animator Anim;
	public Vector3 sit;
	bool sitflag = false;

	void Start () 
	{
		Anim = GetComponent<Animator>();
	}
	
	void FixedUpdate () 
	{
		if (Anim)
		{
			Anim.SetBool("sit_down",Global.sit_down);
		}
		if(temptime>0)
		{
			temptime -= Time.fixedDeltaTime;
		}
		else if(!sitflag)
		{
			sitflag=true;
			sit = transform.position;
		}
		if(Global.sit_down && sitflag)
		{
			transform.position=sit;
		}
		
	}

	private float temptime=3f;

}
