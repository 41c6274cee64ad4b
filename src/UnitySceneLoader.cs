using Om.Util;
using UnityEngine;

/// <summary>
/// Loads scenes with a hook before the load starts and one after the new scene has come in. The
/// program makes it once, with its own subclass, through MakeInstance; it outlives scene loads.
/// </summary>
public class UnitySceneLoader : MonoBehaviour
{
	protected static UnitySceneLoader ms_Instance = null;

	public static UnitySceneLoader instance
	{
		get { return ms_Instance; }
	}

	public static T MakeInstance<T>() where T : UnitySceneLoader
	{
		T loader = InstanceMaker.instance.MakeGameObject<T>();
		ms_Instance = loader;
		return loader;
	}

	protected string m_LoadingLevel = null;

	public void LoadLevel(string level)
	{
		m_LoadingLevel = level;
		_OnPrepareLoadLevel(level);
		Application.LoadLevel(level);
	}

	/// <summary>
	/// The load happens between frames; the first frame after it finds the new scene in.
	/// </summary>
	void Update()
	{
		if (m_LoadingLevel != null && Application.isLoadingLevel == false && Application.loadedLevelName == m_LoadingLevel)
		{
			string level = m_LoadingLevel;
			m_LoadingLevel = null;
			_OnCompleteLoadLevel(level);
		}
	}

	protected virtual void _OnPrepareLoadLevel(string level)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("UnitySceneLoader : load " + level);
		}
	}

	protected virtual void _OnCompleteLoadLevel(string level)
	{
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("UnitySceneLoader : loaded " + level);
		}
	}
}
