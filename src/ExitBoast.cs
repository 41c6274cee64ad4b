/*
 * On the OnExit message, shows the rank-change object and destroys the boast contents, once, while
 * both are set.
 */
using UnityEngine;

public class ExitBoast : MonoBehaviour {
	public GameObject boastContents;
	public GameObject changeRank;
	
	void OnExit ( ) {
		if(boastContents != null && changeRank != null)
		{
			NGUITools.SetActive(changeRank, true);
			DestroyImmediate(boastContents);
			boastContents = null;		
		}
	}
}
