using UnityEngine;

/// <summary>On a robot car's body: the sound played when it lands back on its wheels.</summary>
public class JumpLanding : MonoBehaviour
{
	public AudioClip landingClip;
}
