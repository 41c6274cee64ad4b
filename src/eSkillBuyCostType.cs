// 스킬 구매 재화
public enum eSkillBuyCostType
{
	Gold = 0,
	Trophy,

	MaxCount,
}
