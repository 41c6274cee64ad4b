/*
 * Lazily created holder of event tables set on a prefab, plus the ThanksgivingDayEventCondition
 * component on the same object. The first read of instance instantiates the prefab and keeps it
 * across scene loads; later reads return the same component.
 */
using UnityEngine;

public class EventCondition : MonoBehaviour 
{
    public int[]        m_distanceConditionArray;
    public int[]        m_prizeAmountArray;

    public EventThanksgivingDayDefines.eThanksgivingPrizeType[] m_prizeTypeArray;

    private ThanksgivingDayEventCondition m_ThanksgivingdayEvent;

    #region get / set
    private static EventCondition ms_instance = null;
    public static EventCondition instance
    {
        get
        {
            if (null == ms_instance)
            {
                GameObject Obj = GameObject.Instantiate(Resources.Load("UI/Prefabs/ThanksgivingDayEventCondition")) as GameObject;
                DontDestroyOnLoad(Obj);
                ms_instance = Obj.GetComponent<EventCondition>();
                // If the prefab lacks EventCondition it is added here, and thanksgivingDayEvent is
                // null when the prefab has no ThanksgivingDayEventCondition.
                if (null == ms_instance)
                    ms_instance = Obj.AddComponent<EventCondition>();
                ms_instance.m_ThanksgivingdayEvent = Obj.GetComponent<ThanksgivingDayEventCondition>();
            }

            return ms_instance;
        }
    }

    public ThanksgivingDayEventCondition thanksgivingDayEvent
    {
        get { return m_ThanksgivingdayEvent; }
    }
    #endregion
}
