/*
 * Steers a box-carrying character along a chain of flag transforms according to its Animator
 * state. Each frame Update copies Global.prizeFlag into flag1, reads the layer-0 state hash and,
 * per state, picks a flag index, moves forward, pins height to a fixed level and turns toward that
 * flag. In walkcarry2 it calls StartCarry on the BoxControl under BoxChild while Global.BoxFlag is
 * false; in left_turn180 it calls BoxEndF while the flag is true and moves BoxEndTriggerOB onto
 * the character.
 */
using UnityEngine;

public class ControlXZCarry : MonoBehaviour {

	Animator Anim;

	public Transform BoxEndTriggerOB;
	public Transform BoxChild;
	
	public string NameLayer;
	/// <summary>
	/// Indexed by CurrentId from 0 to 6, so at least seven entries are needed; idle copies flag 0's
	/// full pose, the stage states copy only a rotation, and walk states steer toward a flag's
	/// position.
	/// </summary>
	public Transform[] flags;
	/// <summary>
	/// Distance below which a walk state stops aiming at the flag's position and turns to match its
	/// rotation instead, at three or four times speedRotation.
	/// </summary>
	public float sensitivity1=1f;
	public float sensitivity=0.5f;
	public float flag1Distanse;

	int idControlPosition;
	
	public float speed=5f;
	/// <summary>
	/// Degrees per second given to RotateTowards while aiming at a flag; at 1 the turn is 0.02
	/// degrees in a 0.02 s frame.
	/// </summary>
	public float speedRotation=1f;
	
	int idIdle= Animator.StringToHash("Base Layer.idle");
	int idWalkCarry= Animator.StringToHash("Base Layer.walkcarry2");
	int idStageDown= Animator.StringToHash("Base Layer.stage_down");
	int idWalkCarryF= Animator.StringToHash("Base Layer.walkcarry2_f");
	int idCarryDown= Animator.StringToHash("Base Layer.carry_down");
	int idLeftTurn= Animator.StringToHash("Base Layer.left_turn180");
	int idWalk= Animator.StringToHash("Base Layer.walk_f");
	int idStage= Animator.StringToHash("Base Layer.stage");
	int idWalk2= Animator.StringToHash("Base Layer.walk_f 0");
	int idLeftTurn2= Animator.StringToHash("Base Layer.left_turn180 0");
	
	int idsw = Animator.StringToHash("Base Layer.start_walk");
	int idsw0 = Animator.StringToHash("Base Layer.start_walk 0");
	
	/// <summary>
	/// Flag index for the current state; left_turn180 leaves it unchanged from the state before.
	/// </summary>
	int CurrentId;
	
	void Start () 
	{
		Anim = GetComponent<Animator>();
	}
	
	Vector3 RaznNap;
	Quaternion SetTarget;
	void Update () 
	{
		if (Anim)
		{
		Anim.SetBool("flag1",Global.prizeFlag);
		
		AnimatorStateInfo stateInfo = Anim.GetCurrentAnimatorStateInfo(0);  

		if(stateInfo.nameHash == idsw)
		{
			// The two start_walk states pin y to 0.11 and 2.82, the heights later used by
			// walkcarry2_f and walk_f, and by walk_f 0, respectively.
			transform.position = new Vector3(transform.position.x,0.11f, transform.position.z);
		}
		if(stateInfo.nameHash == idsw0)
		{
			transform.position = new Vector3(transform.position.x,2.82f, transform.position.z);
		}
		if(stateInfo.nameHash == idIdle)
		{
			NameLayer ="id0";
			CurrentId=0;
			transform.position = flags[CurrentId].position;
				transform.rotation = flags[CurrentId].rotation;
		}
		if(stateInfo.nameHash == idWalkCarry)
		{
			NameLayer ="id1";
			CurrentId=1;
			
			transform.Translate(0f, 0, Time.deltaTime*speed);
			// Called on every frame of this state for as long as Global.BoxFlag stays false.
			if(BoxChild && !Global.BoxFlag)BoxChild.GetComponent<BoxControl>().StartCarry();
			flag1Distanse = Vector3.Distance(transform.position, flags[CurrentId].position);
			if(flag1Distanse <= sensitivity1)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation,flags[CurrentId].rotation,Time.deltaTime*speedRotation*3f);
			}
			else			
			{
				// Far from the flag: build a rotation from world forward to the flag direction,
				// turn toward it by a capped angle, then keep only yaw so a flag at another height
				// does not tilt the character.
				RaznNap = flags[CurrentId].position- transform.position;
				RaznNap.Normalize();
				SetTarget = Quaternion.FromToRotation(Vector3.forward, RaznNap);
				transform.rotation = Quaternion.RotateTowards(transform.rotation,SetTarget,Time.deltaTime*speedRotation);
				transform.rotation = Quaternion.Euler(0f,transform.rotation.eulerAngles.y,0f);
			}
		}
		if(stateInfo.nameHash == idStageDown)
		{
			NameLayer ="id2";
			CurrentId=2;
			transform.rotation = flags[CurrentId].rotation;		
		}
		if(stateInfo.nameHash == idWalkCarryF)
		{
			NameLayer ="id3";
			CurrentId=3;

			transform.Translate(0f, 0, Time.deltaTime*speed);
			transform.position = new Vector3(transform.position.x,0.11f, transform.position.z);
			flag1Distanse = Vector3.Distance(transform.position, flags[CurrentId].position);
			if(flag1Distanse <= sensitivity1)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation,flags[CurrentId].rotation,Time.deltaTime*speedRotation*3f);
			}
			else			
			{
				RaznNap = flags[CurrentId].position- transform.position;
				RaznNap.Normalize();
				SetTarget = Quaternion.FromToRotation(Vector3.forward, RaznNap);
				transform.rotation = Quaternion.RotateTowards(transform.rotation,SetTarget,Time.deltaTime*speedRotation);
				transform.rotation = Quaternion.Euler(0f,transform.rotation.eulerAngles.y,0f);
			}
		}
		if(stateInfo.nameHash == idLeftTurn)
		{
			NameLayer ="id5";
			// Called every frame of the turn while Global.BoxFlag is true, each time moving
			// BoxEndTriggerOB to the character's current pose.
			if(BoxChild && Global.BoxFlag)
			{
					BoxChild.GetComponent<BoxControl>().BoxEndF();
					BoxEndTriggerOB.position = transform.position;
					BoxEndTriggerOB.rotation = transform.rotation;
			}
		}
		if(stateInfo.nameHash == idWalk)
		{
			NameLayer ="id6";
			CurrentId=4;
			transform.Translate(0f, 0, Time.deltaTime*speed);
			transform.position = new Vector3(transform.position.x,0.11f, transform.position.z);
			flag1Distanse = Vector3.Distance(transform.position, flags[CurrentId].position);
			if(flag1Distanse <= sensitivity1)
			{
				// walk_f matches the flag's rotation faster, at four times speedRotation.
				transform.rotation = Quaternion.RotateTowards(transform.rotation,flags[CurrentId].rotation,Time.deltaTime*speedRotation*4f);
			}			
			else			
			{
				RaznNap = flags[CurrentId].position- transform.position;
				RaznNap.Normalize();
				SetTarget = Quaternion.FromToRotation(Vector3.forward, RaznNap);
				transform.rotation = Quaternion.RotateTowards(transform.rotation,SetTarget,Time.deltaTime*speedRotation);
				transform.rotation = Quaternion.Euler(0f,transform.rotation.eulerAngles.y,0f);
			}
		}
		
		if(stateInfo.nameHash == idStage)
		{
			NameLayer ="id7";
			CurrentId=5;
			transform.rotation = flags[CurrentId].rotation;		
		}
		
		if(stateInfo.nameHash == idWalk2)
		{
			NameLayer ="id8";
			CurrentId=6;
			transform.Translate(0f, 0, Time.deltaTime*speed);
			transform.position = new Vector3(transform.position.x,2.82f, transform.position.z);
			// walk_f 0 always aims at flag 6's position and never switches to matching its
			// rotation, though the distance is still recorded.
			flag1Distanse = Vector3.Distance(transform.position, flags[CurrentId].position);
				RaznNap = flags[CurrentId].position- transform.position;
				RaznNap.Normalize();
				SetTarget = Quaternion.FromToRotation(Vector3.forward, RaznNap);
				transform.rotation = Quaternion.RotateTowards(transform.rotation,SetTarget,Time.deltaTime*speedRotation);
				transform.rotation = Quaternion.Euler(0f,transform.rotation.eulerAngles.y,0f);
		}
		
		}
	}

}
