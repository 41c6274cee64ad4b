/*
 * Showing this object hides every listed object, and hiding it shows them.
 */
using UnityEngine;

public class TuneMax : MonoBehaviour 
{
	public GameObject[] unVisibleObject;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void Visible(bool flag)
	{
		foreach(GameObject go in unVisibleObject)
		{
			NGUITools.SetActive(go, !flag);
		}
		
		NGUITools.SetActive(gameObject, flag);
	}
}
