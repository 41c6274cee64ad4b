namespace NotifyPopupCondition
{
	/// <summary>
	/// Only on the first lobby entry of the session; NotifyPopupManager counts the entries.
	/// </summary>
	public class LobbyFirstEnter : ConditionBase
	{
		public override bool Check()
		{
			return CRSystem.instance.lobbyInitCount == 1;
		}
	}
}
