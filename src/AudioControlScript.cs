/*
 * Assigns and plays clips on this object's AudioSource at start; Update is empty.
 */
using UnityEngine;

public class AudioControlScript : MonoBehaviour {

	public AudioClip a;
	public AudioClip b;
	public AudioClip h;
	public AudioClip r;


	private AudioSource AudioSourceObject;

	// Use this for initialization
	void Start () {		

		AudioSourceObject = GetComponent<AudioSource>();
		
		// One AudioSource plays one clip at a time, so each Play restarts it with the clip just
		// assigned.
		AudioSourceObject.clip = h;
		AudioSourceObject.Play();
		AudioSourceObject.clip = a;
		AudioSourceObject.Play();
		AudioSourceObject.clip = b;
		AudioSourceObject.Play();
		AudioSourceObject.clip = a;
		AudioSourceObject.Play();
		AudioSourceObject.clip = r;
		AudioSourceObject.Play();
	}
	
	// Update is called once per frame
	void Update () {		


	}


}
