using UnityEngine;

/// <summary>
/// A score popup: shows the number over the object that earned it, rises and fades for
/// ms_LifeTime seconds, then removes itself.
/// </summary>
public class InGameNumericUnit : MonoBehaviour
{
	public enum NumericType
	{
		GetPoint = 0,
		ComboPoint,
		GetCoin,
		JewelPoint,
		EquipItemCrashPoint,
	}

	/// <summary>Digit sprite set of each type, indexed by NumericType.</summary>
	public string[] spriteHeads = new string[] { "num_point_", "num_combo_", "num_coin_", "num_jewel_", "num_equip_" };

	[System.NonSerialized] public NumericType type;
	[System.NonSerialized] public int num;

	private const float ms_LifeTime = 1f;
	private const float ms_RiseSpeed = 60f;
	private float m_Time;

	public void Init(NumericType _type, int _num, GameObject target)
	{
		type = _type;
		num = _num;
		m_Time = ms_LifeTime;

		SortNumericSprite numeric = GetComponent<SortNumericSprite>();
		if (numeric == null) numeric = gameObject.AddComponent<SortNumericSprite>();
		if ((int)_type < spriteHeads.Length) numeric.spriteHead = spriteHeads[(int)_type];
		numeric.SetNumericSprite(_num);

		// Starts over the target as the camera sees it, in the HUD's coordinates.
		Camera cam = Camera.main;
		if (target != null && cam != null && UIRoot.list.Count > 0)
		{
			Vector3 p = cam.WorldToViewportPoint(target.transform.position);
			float height = UIRoot.list[0].activeHeight;
			transform.localPosition = new Vector3((p.x - 0.5f) * height * ((float)Screen.width / Screen.height), (p.y - 0.5f) * height, 0f);
		}
	}

	private void Update()
	{
		float dt = Time.deltaTime;
		m_Time -= dt;
		transform.localPosition += new Vector3(0f, ms_RiseSpeed * dt, 0f);
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			w.alpha = Mathf.Clamp01(m_Time / ms_LifeTime);
		}
		if (m_Time <= 0f) Destroy(gameObject);
	}
}
