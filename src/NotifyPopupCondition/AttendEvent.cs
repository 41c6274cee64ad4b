namespace NotifyPopupCondition
{
	/// <summary>
	/// The attendance event is on and the login stamped a new day (result code 1); the popup's stamp
	/// sets the code to 2.
	/// </summary>
	public class AttendEvent : ConditionBase
	{
		public override bool Check()
		{
			return ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.loginAttendEvent)
				&& AttendDataBase.instance.m_AttendResultCode == 1;
		}
	}
}
