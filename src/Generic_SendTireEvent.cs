/*
 * Popup component with empty Start and Update methods that adds nothing beyond what PopupBase
 * provides.
 */
using UnityEngine;

public class Generic_SendTireEvent : PopupBase 
{
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
}
