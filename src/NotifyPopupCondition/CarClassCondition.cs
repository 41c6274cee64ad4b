namespace NotifyPopupCondition
{
	/// <summary>
	/// The player's selected car is of the given class.
	/// </summary>
	public class CarClassCondition : ConditionBase
	{
		protected CRSystem.eCarClassType m_ClassType;

		public void init(CRSystem.eCarClassType classType)
		{
			m_ClassType = classType;
		}

		public override bool Check()
		{
			CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);
			return carData != null && carData.userCarClassType == m_ClassType;
		}
	}
}
