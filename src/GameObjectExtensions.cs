using UnityEngine;

/// <summary>GameObject helpers the race uses to hang models and effects under their owners.</summary>
public static class GameObjectExtensions
{
	/// <summary>Puts go under parent, keeping its local position, rotation and scale.</summary>
	public static void SetParent(this GameObject go, GameObject parent)
	{
		Vector3 pos = go.transform.localPosition;
		Quaternion rot = go.transform.localRotation;
		Vector3 scale = go.transform.localScale;
		go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		go.transform.localRotation = rot;
		go.transform.localScale = scale;
		go.layer = parent.layer;
	}

	/// <summary>Puts go at its parent's origin, unrotated, at scale 1.</summary>
	public static void InitTransform(this GameObject go)
	{
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
	}
}
