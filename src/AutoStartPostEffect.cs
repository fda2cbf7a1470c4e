/*
 * At start, enables FastBloom and disables BloomAndLensFlares on this object.
 */
using UnityEngine;

public class AutoStartPostEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {

		GetComponent<FastBloom>().enabled = true;
		GetComponent<BloomAndLensFlares>().enabled = false;
	
	}
	
}
