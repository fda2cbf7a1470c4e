/*
 * Drives a 3D menu. Awake loads the sound preference into Global.SoundON and starts the music on
 * ControlObject. While Global.GuiMode is false, Update raycasts clicks against objects named
 * new_game, progress and exit. Each hit flashes the object through ChangeMaterial, and new_game
 * and progress also set MuteON so the music fades out.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

	private bool Click;
	private Vector2 PosClick;	

	public Transform Main1;
	public Transform ControlObject;

	private AudioSource AudioSource1;

	bool MuteON;

	public Transform WaveButton;

	// Use this for initialization
	void Awake () {

		AudioSource1 = ControlObject.GetComponent<AudioSource>();
		
		if(PlayerPrefs.HasKey("SoundON"))
		{
			// A stored value other than 0 or 1 leaves Global.SoundON unchanged.
			if(PlayerPrefs.GetInt("SoundON")==0)
			{
				Global.SoundON = false;
			}
			else if(PlayerPrefs.GetInt("SoundON")==1)
			{
				Global.SoundON = true;
			}
		}
		else 
		{
			PlayerPrefs.SetInt("SoundON",1);
			PlayerPrefs.Save();
		}

		if(Global.SoundON)
		{
			AudioSource1.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(MuteON && AudioSource1.volume>0)
		{
			// Volume falls by one per second, so a full-volume track fades out in about a second.
			AudioSource1.volume-=Time.deltaTime;
		}

		if(!Global.GuiMode)
		{
			Click = false;

			if(Input.GetMouseButtonDown(0))
			{
				Click = true;
				PosClick = Input.mousePosition;
			}

			if (Input.touchCount > 0)
			{	
				// A resting finger stays Stationary over many frames, so a held touch repeats the
				// raycast every frame, unlike the mouse.
				if (Input.GetTouch(0).phase == TouchPhase.Stationary)
				{				
					Click = true;
					PosClick = Input.GetTouch(0).position;
				}
			}

			if(Click)
			{
				Ray ray = Camera.main.ScreenPointToRay (PosClick);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit,100))  
				{  
					Debug.DrawLine(ray.origin,hit.point);
					if(hit.transform.name == "new_game")
					{
						hit.transform.GetComponent<ChangeMaterial>().ChangeMat();
						Main1.gameObject.SetActive(true);
						Global.GuiMode = true;

						MuteON = true;
					}
					if(hit.transform.name == "progress")
					{
						hit.transform.GetComponent<ChangeMaterial>().ChangeMat();
						ControlObject.GetComponent<MainControl>().StartDost();
						MuteON = true;
					}
					if(hit.transform.name == "exit")
					{
						hit.transform.GetComponent<ChangeMaterial>().ChangeMat();
						Application.Quit();
					}
				}
			}
		}//if(!Global.GuiMode)
	}//Update
}//MonoBehaviour
