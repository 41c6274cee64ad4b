using UnityEngine;

/// <summary>
/// Swaps the body's material: 0 normal, 1 shadow, 2 robot. selectTexure keeps the one chosen last.
/// </summary>
public class ChangeTextureMaterial : MonoBehaviour
{
	public Material[] materials;

	[System.NonSerialized] public int selectTexure;

	public void SetMaterial(int index)
	{
		selectTexure = index;
		if (materials == null || index >= materials.Length || materials[index] == null) return;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.material = materials[index];
		}
	}
}
