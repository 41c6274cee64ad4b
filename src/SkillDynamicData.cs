using UnityEngine;

/// <summary>
/// A skill owned by one car: the static table row plus the level and equip state the server
/// reports.
/// </summary>
public class SkillDynamicData
{
	/// <summary>
	/// The car that owns this skill; CarSkillData sets it when the skill is added.
	/// </summary>
	public class NetLinker
	{
		public CarDynamicData carData;
	}

	/// <summary>
	/// A freshly built skill is level 1 and not equipped.
	/// </summary>
	public void Build(Skill.SkillData StaticData)
	{
		m_StaticData = StaticData;
		m_Level = 1;
		m_IsEquipSkill = false;
	}

	public int index
	{
		get{return m_StaticData.index;}
	}

	public Skill.SkillData staticData
	{
		get{return m_StaticData;}
	}

	public int level
	{
		get{return m_Level;}
		set{m_Level = value;}
	}

	public bool isEquipSkill
	{
		get{return m_IsEquipSkill;}
		set{m_IsEquipSkill = value;}
	}

	public NetLinker netLinker
	{
		get{return m_NetLinker;}
	}

	protected Skill.SkillData m_StaticData = null;
	protected int m_Level = 1;
	protected bool m_IsEquipSkill = false;
	protected NetLinker m_NetLinker = new NetLinker();
}
