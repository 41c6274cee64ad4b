/*
 * Shows a single car-info popup. Create destroys any earlier instance held in the static field,
 * instantiates the prefab under the "Popup" tagged object, fills its labels from the car data and
 * keeps the result handler. OnExit reports Done through that handler and then destroys the popup.
 */
using UnityEngine;

public class CarInfoDescPop : PopupBase {

	private static CarInfoDescPop ms_Instance = null;

	public static CarInfoDescPop Create(CarDynamicData carData, PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();

		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("UI/CarInfoDescPop"));

		GameObject popUp = GameObject.FindGameObjectWithTag("Popup");

		if( popUp != null ) {

			obj.transform.parent = popUp.transform;
			obj.transform.localPosition = new Vector3(0f, -80f, -50f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		ms_Instance = obj.GetComponent<CarInfoDescPop>();
		ms_Instance.SetCarLabels(carData);
		ms_Instance.m_ResultHandle = resultHandle;

		return ms_Instance;
	}


	public UILabel[] m_DescLabels;

	/// <summary>
	/// These values index m_DescLabels, so the inspector array needs at least five labels in this
	/// order.
	/// </summary>
	private enum eInfolabel
	{
		carName = 0,
		originSkill = 1,
		accel = 2,
		speed = 3,
		oil = 4,
	}

	public void SetCarLabels(CarDynamicData carData)
	{
		string name = Localization.instance.Get("CarName_" + carData.carName);
		m_DescLabels[(int)eInfolabel.carName].text = name;
		m_DescLabels[(int)eInfolabel.accel].text = carData.GetCurrentLateAccelAbility().ToString();
		m_DescLabels[(int)eInfolabel.speed].text = carData.GetCurrentMaxSpeedAbility().ToString();
		m_DescLabels[(int)eInfolabel.oil].text = carData.GetCurrentOilMileageAbility().ToString();

		int skillIndex = carData.staticData.originalSkillIndex;
		Skill.SkillData skillData = Skill.SkillDataBase.instance.GetSkillDataByIndex(skillIndex);
		// The skill text uses the car's original skill, looked up by index, with "_NoneLv"
		// appended to its name code as the localization key.
		string skillDesc = Localization.instance.Get(skillData.nameCode + "_NoneLv");
		m_DescLabels[(int)eInfolabel.originSkill].text = skillDesc; 
	}

	
	public static void ReleaseObject()
	{
		if( ms_Instance == null )
			return;
	
		DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;	
	}

	private void OnExit()
	{
		// The result is sent before ReleaseObject destroys the object.
		SendResult(PopupResult.eResultType.Done , null);
		ReleaseObject();
	}
}
