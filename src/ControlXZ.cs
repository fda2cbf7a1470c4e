/*
 * Moves and orients a character from its current Animator state, and in certain game modes turns
 * each entry into the ruka state into the reveal of one letter. Update reads the base-layer state
 * hash each frame, sets rotation and position for that state, then writes run and return flags
 * back to the Animator. A reveal destroys a marker held by the Control1 on admin, advances
 * Global.ColUgBukvCurrentEnabled and starts two one-second coroutines: InitAnim1 swaps a board
 * slot's content for a letter model chosen by GetBukOpen, and SoundPlay plays WaveOpen.
 */
using UnityEngine;
using System.Collections;

public class ControlXZ : MonoBehaviour {

	public Transform[] flags;
	public Transform admin;
	/// <summary>
	/// Set to 0 in idle and 1 in every other tracked state; it keeps its last value while the
	/// Animator is in an untracked state, so axis locking carries on there too.
	/// </summary>
	int idControlPosition;

	Animator Anim;
	public Vector3 startPos;
	public string LayerName;

	public bool OX=true;
	public bool OY=true;
	public bool OZ=true;

	/// <summary>
	/// Full-path hashes compared with nameHash of layer 0, so they match only states on Base Layer
	/// with exactly these names.
	/// </summary>
	int idIdle= Animator.StringToHash("Base Layer.idle1");
	int idWalk= Animator.StringToHash("Base Layer.walk_f");
	int idWalk2= Animator.StringToHash("Base Layer.walk_f 0");
	int idjump= Animator.StringToHash("Base Layer.ruka");
	
	int idstart1 = Animator.StringToHash("Base Layer.start_walk 0");
	int idstart2 = Animator.StringToHash("Base Layer.start_walk");
	
	public float speed=5f;
	
	void Start () 
	{
		startPos = transform.position;
		Anim = GetComponent<Animator>();
	}


	/// <summary>
	/// Makes the ruka handling run once per entry into that state; it is cleared on any frame in
	/// the listed modes where the state is not ruka.
	/// </summary>
	bool runActive=false;
	public Transform letters;
	public AudioSource AudioSource1;
	public AudioClip WaveOpen;
	void Update () 
	{
		AnimatorStateInfo stateInfo = Anim.GetCurrentAnimatorStateInfo(0);  
		// Idle snaps back to the start pose, so every return to idle puts the character where
		// Start found it.
		if(stateInfo.nameHash == idIdle)
		{
			LayerName = "idle1";
			transform.rotation = Quaternion.Euler(0f, 71.7136f, 0f);
			transform.position = startPos;
			idControlPosition=0;
		}
		if(stateInfo.nameHash == idWalk)
		{
			LayerName = "Walk";
			transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			idControlPosition=1;
			// Translate moves along local z, which after the rotation above is world +z here and
			// world -z in walk_f 0; any axis locked below cancels that motion.
			transform.Translate(0f, 0, Time.deltaTime*speed);
		}
		if(stateInfo.nameHash == idWalk2)
		{
			LayerName = "Walk2";
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			idControlPosition=1;
			transform.Translate(0f, 0, Time.deltaTime*speed);
		}		
		if(stateInfo.nameHash == idjump)
		{
			 LayerName = "jump";
			idControlPosition=1;
		transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		}
		if(stateInfo.nameHash == idstart1)
		{
			LayerName = "start_walk 0";
			transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			idControlPosition=1;
		}
		if(stateInfo.nameHash == idstart2)
		{
			LayerName = "start_walk";
			transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			idControlPosition=1;
		}
	
		
		// Restores each flagged axis to startPos after this frame's Translate. With the defaults,
		// all three true, the character stays at startPos in every state; with OZ false, walk_f
		// advances it along z by speed times deltaTime, 0.1 units in a 0.02 s frame at speed 5.
		if(idControlPosition==1)
		{
		Vector3 temPo = transform.position;
		if(OX)temPo.x = startPos.x;
		if(OY)temPo.y = startPos.y;
		if(OZ)temPo.z = startPos.z;
		transform.position = temPo;
		}
////////////////////////////////////////////// вы полнение
		if (Anim)
		{	
			// Written first so the idle check below can override run to true in the same frame.
			Anim.SetBool("run",Global.runFlag);
			// Whenever flag2 is set, returnFlag is cleared each frame, undoing the true written
			// when a round of reveals ends.
			if(Anim.GetBool("flag2"))Anim.SetBool("returnFlag",false);
			if(Global.ModeGameActive==62 || Global.ModeGameActive==9 
			   || Global.ModeGameActive==10 || Global.ModeGameActive==11)
			{
				if(stateInfo.nameHash == idIdle)
				{
					if(Global.OtkrBukvRUN)Anim.SetBool("run",true);
				}
				// The index is read before the increment below and passed by value, so the delayed
				// coroutine reveals this pass's letter.
				if(stateInfo.nameHash == idjump)
				{
					if(!runActive)
					{
					runActive = true;
					Anim.SetBool("flag1",false);
					StartCoroutine(InitAnim1(1f, Global.ColUgBukvCurrentEnabled));
				    // LetterFlag1 on Control1 is indexed by the same counter, so it needs at least
				    // Global.ColUgBukvCurrent entries.
				    Destroy(admin.GetComponent<Control1>().LetterFlag1[Global.ColUgBukvCurrentEnabled].gameObject);
					
					Global.ColUgBukvCurrentEnabled++;
					// Ends the round after the last reveal, for example on the third ruka entry
					// when ColUgBukvCurrent is 3: it sets returnFlag, sends the camera to point 2,
					// and picks mode 9 if ColUgBukvSumma covers Answer.Length, else mode 2 with
					// Control1.ModeGameActive.
					if(Global.ColUgBukvCurrentEnabled == Global.ColUgBukvCurrent)									
					{
						Anim.SetBool("returnFlag",true);
						Anim.SetBool("flag1",false);
						
					Camera.main.GetComponent<FollowPoints>().CurrentPoint=2;
					Global.OtkrBukvRUN=false;
					if(Global.ColUgBukvSumma>=Global.Answer.Length)
					{
						Global.ModeGameActive = 9;
					}
					else
					{
					Global.ModeGameActive=2;
					admin.GetComponent<Control1>().ModeGameActive();
					}
					}
					// The sound starts for every reveal, the last one included.
					StartCoroutine(SoundPlay(WaveOpen));	
					}
					
				}
			
				else{runActive = false;}
			}
			
		}


	}

	/// <summary>
	/// Waits one second, then plays clip once at volume 0.8, stopping anything the source was
	/// playing; nothing happens without a source or when Global.SoundON is false.
	/// </summary>
	IEnumerator SoundPlay(AudioClip clip)
	{
		yield return new WaitForSeconds(1f);
		if (AudioSource1 && Global.SoundON)
		{
		 	 if (AudioSource1.isPlaying)
 				 {
 						AudioSource1.Stop();
				 }
			      AudioSource1.clip = clip;
				  AudioSource1.loop = false;
				  AudioSource1.volume =0.8F;
				  AudioSource1.Play();
		}	
	}

	/// <summary>
	/// After TimeWait seconds, replaces the content of the slot for revealed letter number
	/// ColUgBukvCurrentEnabled; Global.IDMassOtkrBukv gives its position in the answer and
	/// Global.OtkrBukv its character.
	/// </summary>
	IEnumerator InitAnim1(float TimeWait, int ColUgBukvCurrentEnabled)
	{
		yield return new WaitForSeconds(TimeWait);
		// Offsets the board slot by half the answer length. For example, a 7-letter answer gives
		// BukvSeredina = 3 and iBukvStart = 8, so letter position p uses child 8 + p.
		int BukvSeredina = Global.Answer.Length / 2;
	    int iBukvStart = 11 - BukvSeredina;
		Destroy (letters.GetChild(iBukvStart + Global.IDMassOtkrBukv[ColUgBukvCurrentEnabled]).GetChild(0).gameObject);
		Transform BukPref = GetBukOpen(Global.OtkrBukv[ColUgBukvCurrentEnabled]);
		// Spawned at the origin, then parented and zeroed locally, so it ends centred in the slot
		// with a 90 degree turn about y.
		Transform BukInst = Instantiate(BukPref, Vector3.zero, Quaternion.Euler(0, 90, 0)) as Transform;
		BukInst.parent= letters.GetChild(iBukvStart + Global.IDMassOtkrBukv[ColUgBukvCurrentEnabled]);
		BukInst.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Maps one Cyrillic capital, in alphabet order with Ё seventh, to bukvs[0] through bukvs[32]
	/// on Control1; any other string, lowercase included, returns null.
	/// </summary>
	Transform GetBukOpen(string StrBukv)
	{
		if(StrBukv =="А")return admin.GetComponent<Control1>().bukvs[0];
		if(StrBukv =="Б")return admin.GetComponent<Control1>().bukvs[1];		
		if(StrBukv =="В")return admin.GetComponent<Control1>().bukvs[2];
		if(StrBukv =="Г")return admin.GetComponent<Control1>().bukvs[3];
		if(StrBukv =="Д")return admin.GetComponent<Control1>().bukvs[4];
		if(StrBukv =="Е")return admin.GetComponent<Control1>().bukvs[5];
		if(StrBukv =="Ё")return admin.GetComponent<Control1>().bukvs[6];
		if(StrBukv =="Ж")return admin.GetComponent<Control1>().bukvs[7];
		if(StrBukv =="З")return admin.GetComponent<Control1>().bukvs[8];
		if(StrBukv =="И")return admin.GetComponent<Control1>().bukvs[9];
		if(StrBukv =="Й")return admin.GetComponent<Control1>().bukvs[10];
		if(StrBukv =="К")return admin.GetComponent<Control1>().bukvs[11];
		if(StrBukv =="Л")return admin.GetComponent<Control1>().bukvs[12];
		if(StrBukv =="М")return admin.GetComponent<Control1>().bukvs[13];
		if(StrBukv =="Н")return admin.GetComponent<Control1>().bukvs[14];
		if(StrBukv =="О")return admin.GetComponent<Control1>().bukvs[15];
		if(StrBukv =="П")return admin.GetComponent<Control1>().bukvs[16];
		if(StrBukv =="Р")return admin.GetComponent<Control1>().bukvs[17];
		if(StrBukv =="С")return admin.GetComponent<Control1>().bukvs[18];
		if(StrBukv =="Т")return admin.GetComponent<Control1>().bukvs[19];
		if(StrBukv =="У")return admin.GetComponent<Control1>().bukvs[20];
		if(StrBukv =="Ф")return admin.GetComponent<Control1>().bukvs[21];
		if(StrBukv =="Х")return admin.GetComponent<Control1>().bukvs[22];
		if(StrBukv =="Ц")return admin.GetComponent<Control1>().bukvs[23];
		if(StrBukv =="Ч")return admin.GetComponent<Control1>().bukvs[24];
		if(StrBukv =="Ш")return admin.GetComponent<Control1>().bukvs[25];
		if(StrBukv =="Щ")return admin.GetComponent<Control1>().bukvs[26];
		if(StrBukv =="Ъ")return admin.GetComponent<Control1>().bukvs[27];
		if(StrBukv =="Ы")return admin.GetComponent<Control1>().bukvs[28];
		if(StrBukv =="Ь")return admin.GetComponent<Control1>().bukvs[29];
		if(StrBukv =="Э")return admin.GetComponent<Control1>().bukvs[30];
		if(StrBukv =="Ю")return admin.GetComponent<Control1>().bukvs[31];
		if(StrBukv =="Я")return admin.GetComponent<Control1>().bukvs[32];

		return null;
    }
}
