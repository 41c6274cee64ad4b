namespace NotifyPopupCondition
{
	/// <summary>
	/// The login found new presents in the mailbox; they are told once.
	/// </summary>
	public class NewPresent : ConditionBase
	{
		public override bool Check()
		{
			return CRSystem.instance.isNewPresent;
		}

		public override void OnPass()
		{
			CRSystem.instance.isNewPresent = false;
		}
	}
}
