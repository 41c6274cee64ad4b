using UnityEngine;

/// <summary>
/// Runs a time-attack race: puts the goal line at the end of the course, keeps the clock, and
/// after the car crosses the line lets it roll to a stop (no oil), which ends the race.
/// </summary>
public class TimeAttackManager : MonoBehaviour
{
	public class ItemPart
	{
		/// <summary>The goal line object; it carries ItemGoalLine.</summary>
		public GameObject m_GoalLine;
		public bool m_FirstSetGoalLine;
		public float m_GoalDistance;

		/// <summary>Share of the course behind the car, 0 at the start and 1 at the line.</summary>
		public float GetGoalLength()
		{
			float left = m_GoalLine.transform.localPosition.z - Player.instance.transform.localPosition.z;
			return Mathf.Clamp01(1f - left / m_GoalDistance);
		}
	}

	public class BackgroundPart
	{
		public Background m_Background;
	}

	public class UIPart
	{
		public TimeAttackTimer m_TimeAttackTimer;

		public void StopTimer()
		{
			m_TimeAttackTimer.StopTimer();
		}
	}

	public class PlayerPart
	{
		/// <summary>Set when the car touches a direction collider of the course.</summary>
		public bool m_IsDirectionCollider;
	}

	/// <summary>Course length in road units (2 m each).</summary>
	public float goalDistance = 1500f;

	[System.NonSerialized] public ItemPart m_ItemManager = new ItemPart();
	[System.NonSerialized] public BackgroundPart m_BackgroundManager = new BackgroundPart();
	[System.NonSerialized] public UIPart m_UIManager = new UIPart();
	[System.NonSerialized] public PlayerPart m_PlayerManager = new PlayerPart();

	private bool m_IsInit;

	public void InitManager()
	{
		Player player = Player.instance;

		m_BackgroundManager.m_Background = FindObjectOfType(typeof(Background)) as Background;

		m_UIManager.m_TimeAttackTimer = player.m_TimeAttackTimer;
		m_UIManager.m_TimeAttackTimer.ResetTimer();

		// The line is set once, at the course's end, and the player scrolls it from then on.
		m_ItemManager.m_GoalDistance = goalDistance;
		m_ItemManager.m_GoalLine = transform.Find("GoalLine").gameObject;
		NGUITools.SetActive(m_ItemManager.m_GoalLine, true);
		m_ItemManager.m_GoalLine.GetComponent<ItemGoalLine>().Init(0, (int)(player.transform.localPosition.z + goalDistance), 0);
		m_ItemManager.m_FirstSetGoalLine = true;

		m_PlayerManager.m_IsDirectionCollider = false;
		m_IsInit = true;
	}

	private void Update()
	{
		if (!m_IsInit) return;

		Player player = Player.instance;
		if (player.m_TimeAttack_PassPinishLine && !player.TimeAttackFinishMode)
		{
			player.TimeAttackFinishMode = true;
			player.oil = 0f;
		}
	}
}
