using UnityEngine;

/// <summary>
/// The framework's start-up step: makes the objects that must be there before anything asks for
/// them. InstanceMaker makes it, so a game's subclass can add its own.
/// </summary>
public class SetupStartupGameObject
{
	/// <summary>
	/// Makes the back-key watcher, which nothing else makes, and the receiver that the device
	/// sends its calls to by object name.
	/// </summary>
	public virtual void Setup()
	{
		OSPlatformBehaviour behaviour = OSPlatformBehaviour.instance;
		OSPlatformPluginReciver reciver = OSPlatformPluginReciver.instance;
		if (Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("SetupStartupGameObject : " + behaviour.name + ", " + reciver.name);
		}
	}
}
