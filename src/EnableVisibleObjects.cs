/*
 * Holds an inspector-assigned object array; its Start and Update perform no work.
 */
using UnityEngine;

public class EnableVisibleObjects : MonoBehaviour {

	public GameObject[] objects;
	
	void Start () 
	{
	}
	
	void Update () 
	{
		for (int i=0; i<objects.Length;i++)
		{
		}
	}
}
