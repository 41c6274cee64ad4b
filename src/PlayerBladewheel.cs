using UnityEngine;

/// <summary>The blade wheels on the car, shown while the blade wheel runs.</summary>
public class PlayerBladewheel : MonoBehaviour
{
	public void SetShowBladewheel(bool show)
	{
		NGUITools.SetActiveChildren(gameObject, show);
	}
}
