using UnityEngine;

/// <summary>
/// Loads a race resource for the quality option: at Low quality the "_LOW" variant of a prefab when
/// there is one, else the prefab itself.
/// </summary>
public static class ResourceByOption
{
	public static Object Load(string path)
	{
		if (CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low))
		{
			Object low = Resources.Load(path + "_LOW");
			if (low != null) return low;
		}
		return Resources.Load(path);
	}
}
