using UnityEngine;

/// <summary>
/// Small GameObject helpers shared by the UI and the platform classes.
/// </summary>
public class NNUtil
{
	public static void SetActive(GameObject go, bool isActive)
	{
		go.SetActive(isActive);
	}

	/// <summary>
	/// Hangs child under parent keeping its local position, rotation and scale; with
	/// isInitTransform the child is put at the parent's origin, unrotated, at scale 1 instead.
	/// </summary>
	public static void SetParent(GameObject child, GameObject parent, bool isInitTransform = false)
	{
		child.SetParent(parent);
		if (isInitTransform)
		{
			child.InitTransform();
		}
	}

	/// <summary>
	/// Makes a GameObject of that name carrying T; with isDontDestroyOnLoad it outlives scene loads.
	/// </summary>
	public static T MakeGameObject<T>(string name, bool isDontDestroyOnLoad = false) where T : Component
	{
		GameObject go = new GameObject(name);
		if (isDontDestroyOnLoad)
		{
			Object.DontDestroyOnLoad(go);
		}
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Destroys the material a picture widget shows, with its texture, unless it is defMaterial; a
	/// reused row calls this before it shows another player's picture.
	/// </summary>
	public static void ReleasePicture(UITexture picture, Material defMaterial)
	{
		Material mat = picture.material;
		if (mat != null && mat != defMaterial)
		{
			if (mat.mainTexture != null)
				Object.Destroy(mat.mainTexture);
			Object.Destroy(mat);
		}
	}
}
