using UnityEngine;

/// <summary>The flash shown on the car when an equipment skill starts or ends.</summary>
public class SkillUseEffect : MonoBehaviour
{
	public void PlayEffect()
	{
		NGUITools.SetActive(gameObject, true);
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
		{
			ps.Play();
		}
	}
}
