/*
 * Lazily created singleton that relays game events to subscribers. Each On or Request method
 * invokes its event only when there are subscribers. The mailbox method also stores its flag, so
 * later readers get the latest value through isMailBoxNewItem without subscribing.
 */
using UnityEngine;

public class GameEventSystem
{
    public delegate void EventHandle_Default();
    public delegate void EventHandle_ParamFloat(bool value);
    public delegate void EventHandle_ParamBool(bool value);
    public delegate void EventHandle_ParamLong(long value);
    public delegate void EventHandle_ParamInt(int value);

    protected static GameEventSystem ms_Instance = null;

    protected bool      m_IsMailBoxNewItem;

    public static GameEventSystem instance
    {
        get
        {
            if ( ms_Instance == null )
            {
                ms_Instance = new GameEventSystem();
            }
            return ms_Instance;
        }
    }
    public bool isMailBoxNewItem
    {
        get
        {
            return m_IsMailBoxNewItem;
        }
    }


    public void OnMailBoxNewItem(bool isNewItem)
    {
        // The flag is stored before the event fires, so handlers that read isMailBoxNewItem see
        // the new value.
        m_IsMailBoxNewItem = isNewItem;
        
        if( EventHandle_MailBoxNewItem != null )
        {
            EventHandle_MailBoxNewItem(m_IsMailBoxNewItem);
        }
    }
    public void OnGameStart()
    {
        if( EventHandle_GameStart != null )
        {
            EventHandle_GameStart();
        }
    }
    public void RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage eLobbyPage)
    {
        if( EventHandle_RequestChangeLobbyMainTab != null )
        {
            // The lobby tab enum is passed as its int value because this event is int-typed, so
            // handlers must cast it back.
            EventHandle_RequestChangeLobbyMainTab((int)eLobbyPage);
        }
    }
    public void OnInGameCompleteFinish()
    {
        if (EventHandle_InGameCompleteFinish != null)
        {
            EventHandle_InGameCompleteFinish();
        }
    }

    public event EventHandle_ParamBool  EventHandle_MailBoxNewItem;
    public event EventHandle_Default EventHandle_GameStart;
    public event EventHandle_ParamInt EventHandle_RequestChangeLobbyMainTab;
    public event EventHandle_Default EventHandle_InGameCompleteFinish;
}
