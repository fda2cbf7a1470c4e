/*
 * Shows mat2 when ChangeMat is called, then restores mat1 after TimeChange seconds.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour {

	public float TimeChange=1.0f;

	bool changeMode;
	float ttemp;
	public Material mat1,mat2;

	/// <summary>
	/// Calling this again mid-swap does not restart the timer.
	/// </summary>
	public void ChangeMat()
	{
		transform.renderer.material= mat2;
		changeMode = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(changeMode)
		{
			ttemp+=Time.deltaTime;
			if(ttemp>TimeChange)
			{
				changeMode = false;
				ttemp=0;
				transform.renderer.material = mat1;
			}


		}




	}

	
}
