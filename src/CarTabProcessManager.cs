/*
 * Sorts the car records from CarInfoManager's container into two tab lists: cars the player does
 * not own but that the store shows, and cars the player owns. m_CarTabList holds one
 * List<CarDynamicData> per TabType value, created once in the constructor and only cleared after
 * that. Init clears both lists, refills them and selects the not-owned tab. After a purchase or
 * sale, ResetTabHaveCarList or ResetTabDontHaveCarList rebuilds just one list from the same
 * container. The getters read whichever list tabType points at.
 */
using System.Collections;
using System.Collections.Generic;

public class CarTabProcessManager
{
    /// <summary>
    /// Returns the stored list itself, not a copy, so a caller that changes it changes the tab's
    /// contents.
    /// </summary>
    public System.Collections.Generic.List<CarDynamicData> GetCurrentTabTypeCarList()
    {
        return m_CarTabList[(int)(m_eCurrentTab)] as System.Collections.Generic.List<CarDynamicData>;
    }
    public int GetCurrentTabTypeCarListCount()
    {
        return (m_CarTabList[(int)(m_eCurrentTab)] as System.Collections.Generic.List<CarDynamicData>).Count;
    }
	
	/// <summary>
	/// eType must be below Tab_Max, or the ArrayList indexer throws ArgumentOutOfRangeException.
	/// </summary>
	public int GetCarListCountByTabType(TabType eType)
    {
        return (m_CarTabList[(int)(eType)] as System.Collections.Generic.List<CarDynamicData>).Count;
    }
	
	/// <summary>
	/// Each value is also an index into m_CarTabList; Tab_Max (2) is the tab count, not a real tab.
	/// </summary>
	public enum TabType
    {
        Tab_DontHave		= 0,
		Tab_Have,			
		
		Tab_Max,
    };
	
	public TabType tabType
    {
        get { return m_eCurrentTab; }
        // Nothing is checked here; setting Tab_Max makes the current-tab getters throw.
        set { m_eCurrentTab = value; }
    }
	
	private TabType m_eCurrentTab;
	private ArrayList m_CarTabList = new ArrayList();
	
	public CarTabProcessManager()
	{
		// List order must match enum order, because each TabType value is used directly as an
		// index.
		for(int tabLoop = 0; tabLoop < (int)TabType.Tab_Max; ++tabLoop)
		{
			List<CarDynamicData> carTabList = new System.Collections.Generic.List<CarDynamicData>();
            m_CarTabList.Add(carTabList);
		}
	}
	
	public void Init()
	{
		if (Glocalization.instance.spec.isDebugLog == true)
		{
			UnityEngine.Debug.Log("CarTabProcessManager.Init");
		}
		
        ArrayList carInfoList = CarInfoManager.instance.carInfoArrayContainer;
		
		//TabList들을 초기화한다.
		ClearList();
		
		//리스트 세팅
		for(int carLoopCount = carInfoList.Count-1; carLoopCount >= 0; --carLoopCount)
        {
			// Walking from last to first leaves each tab in reverse container order: owned cars A,
			// B, C give a Have list of C, B, A. Each car lands in at most one list, because the
			// two inserts test opposite values of isHaveCar.
			CarDynamicData carInfo = carInfoList[carLoopCount] as CarDynamicData;
			
			//보유하지 않은 자동차는 따로 분리하여 저장하여 둔다.
			InsertTabDontHaveCarList(carInfo);
			//보유하고 있는 자동차는 따로 분리하여 저장하여 둔다.
			InsertTabHaveCarList(carInfo);
		}
		
		// Every rebuild returns the view to the not-owned tab.
		tabType = TabType.Tab_DontHave;
	}
	
	//Tab List들을 Clear한다.
	public void ClearList()
	{
		for(int tabLoop = 0; tabLoop < (int)TabType.Tab_Max; ++tabLoop)
		{
			List<CarDynamicData> carList = m_CarTabList[tabLoop] as List<CarDynamicData>;
			carList.Clear();
		}
	}
	
	public void Free()
	{
		for(int tabLoop = 0; tabLoop < (int)TabType.Tab_Max; ++tabLoop)
		{
			List<CarDynamicData> carList = m_CarTabList[tabLoop] as List<CarDynamicData>;
			carList.Clear();
		}
		
		if (Glocalization.instance.spec.isDebugLog == true)
		{
			UnityEngine.Debug.Log("CarTabProcessManager.Free");
		}
	}
	
	//보유하지 않는 차들을 저장해둔다.
	public bool InsertTabDontHaveCarList(CarDynamicData carInfo)
	{
		// Skips owned cars, cars hidden from the store, and the one named car while CRSystem's
		// m_IsCarBtn is false. Returns true only when it adds the car. Duplicates are not checked,
		// so callers clear the list before refilling it.
		if(carInfo.isHaveCar == true)
			return false;
		
		if (carInfo.isViewStore == false)
			return false;
		
		//포르쉐는 점검 상태일 때 포르쉐 자동차 탭에서 나타나면 안 된다. 
		if (carInfo.carName == "Poma" && CRSystem.instance.m_IsCarBtn == false)
			return false;
		
		List<CarDynamicData> carList = m_CarTabList[(int)TabType.Tab_DontHave] as List<CarDynamicData>;
		
		carList.Add(carInfo);
		
		return true;
	}
	
	//보유하고 있는 차들을 저장해둔다.
	public bool InsertTabHaveCarList(CarDynamicData carInfo)
	{
		// Store visibility is not checked here, so an owned car appears even when isViewStore is
		// false.
		if(carInfo.isHaveCar == false)
			return false;
		
		List<CarDynamicData> carList = m_CarTabList[(int)TabType.Tab_Have] as List<CarDynamicData>;
		
		carList.Add(carInfo);
		
		return true;
	}
	
	#region 자동차 구매 시 재세팅
	
	/// <summary>
	/// Only the owned list is rebuilt. A car just bought stays in the not-owned list until
	/// ResetTabDontHaveCarList runs. Always returns true.
	/// </summary>
	public bool ResetTabHaveCarList()
	{
		//보유 자동차 리스트를 갱신
		List<CarDynamicData> carList = m_CarTabList[(int)TabType.Tab_Have] as List<CarDynamicData>;
		carList.Clear();
			
		ArrayList carInfoList = CarInfoManager.instance.carInfoArrayContainer;
			
		for(int carLoopCount = carInfoList.Count-1; carLoopCount >= 0; --carLoopCount)
		{
			CarDynamicData carInfo = carInfoList[carLoopCount] as CarDynamicData;
			InsertTabHaveCarList(carInfo);
		}
		
		return true;
	}
	
	#endregion
	
	#region 자동차 판매 시 재세팅
	
	/// <summary>
	/// The mirror of ResetTabHaveCarList: the owned list is left as it is, and the method always
	/// returns true.
	/// </summary>
	public bool ResetTabDontHaveCarList()
	{
		//보유하지 않은 자동차 리스트를 갱신
		List<CarDynamicData> carList = m_CarTabList[(int)TabType.Tab_DontHave] as List<CarDynamicData>;
		carList.Clear();
		
		ArrayList carInfoList = CarInfoManager.instance.carInfoArrayContainer;
		
		for(int carLoopCount = carInfoList.Count-1; carLoopCount >= 0; --carLoopCount)
		{
			CarDynamicData carInfo = carInfoList[carLoopCount] as CarDynamicData;
			InsertTabDontHaveCarList(carInfo);
		}
		
		return true;
	}
	#endregion
}
