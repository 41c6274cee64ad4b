using UnityEngine;

/// <summary>The bullhorn bumper on the car, shown while it is on.</summary>
public class PlayerBumper_Bullhorn : MonoBehaviour
{
	public void SetBullhornBumper(bool on)
	{
		NGUITools.SetActiveChildren(gameObject, on);
	}
}
