/*
 * Empty component; its Update does nothing each frame.
 */
using UnityEngine;

public class GlobalRankingGotyaPointControl : MonoBehaviour
{
	void Update()
	{

	}
}
