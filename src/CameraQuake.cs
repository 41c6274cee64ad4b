using UnityEngine;

/// <summary>
/// Shakes the camera around its pivot (its resting position) for quakeTime seconds after Quake.
/// </summary>
public class CameraQuake : MonoBehaviour
{
	public float quakeTime = 0.3f;
	public float quakeRange = 0.15f;

	private Vector3 m_Pivot;
	private float m_RemainTime;

	private void Awake()
	{
		m_Pivot = transform.localPosition;
	}

	/// <summary>Sets the resting position the shake returns to.</summary>
	public void SetPivotPosition(Vector3 pos)
	{
		m_Pivot = pos;
	}

	public void Quake()
	{
		m_RemainTime = quakeTime;
	}

	private void Update()
	{
		if (m_RemainTime <= 0f) return;

		m_RemainTime -= Time.deltaTime;
		if (m_RemainTime <= 0f)
		{
			m_RemainTime = 0f;
			transform.localPosition = m_Pivot;
			return;
		}

		float t = Time.time;
		transform.localPosition = m_Pivot + new Vector3(Mathf.Sin(t * 90f), Mathf.Cos(t * 70f), 0f) * quakeRange;
	}
}
