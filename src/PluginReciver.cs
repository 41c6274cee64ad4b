using UnityEngine;

/// <summary>
/// Base of the scene objects that the device's plugins send their answers to by object name.
/// </summary>
public class PluginReciver : MonoBehaviour
{
}
