/*
 * Each frame resets the position, on every axis whose OX, OY or OZ flag is true, to where Start
 * found it.
 */
using UnityEngine;

public class ControlXZK : MonoBehaviour {

	Animator Anim;
	public Vector3 startPos;
	public string LayerName;
	
	public bool OX=true;
	public bool OY=true;
	public bool OZ=true;

	void Start () 
	{
		startPos = transform.position;
		Anim = GetComponent<Animator>();
	}
	
	void Update () 
	{
		Vector3 temPo = transform.position;
		if(OX)temPo.x = startPos.x;
		if(OY)temPo.y = startPos.y;
		if(OZ)temPo.z = startPos.z;
		transform.position = temPo;
	}

}
