/*
 * Keeps regenerating tires through a singleton that lives across scene loads.
 * StartGenerateTireRemainRecovery turns recovery on and awaits a CheckTire request. A successful
 * reply stores the tire count and remaining seconds in PlayerDataBase and starts the countdown.
 * Update lowers the remaining time while recovery is on, the countdown runs and tires are below
 * tireLimitMax. At zero it stops the countdown, sets the spec recovery time and sends CheckTire
 * again, and that reply restarts the countdown.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// Timer < MonoBehaviour >
/// Comment : 
///     
/// </summary>
public class Timer : MonoBehaviour
{
    static protected Timer mInst = null;
    static public Timer instance
    {
        get
        {
            // The object is created on first access and kept across scene loads.
            if (mInst == null)
            {
                GameObject go = new GameObject("_Timer");
                DontDestroyOnLoad(go);

                mInst = go.AddComponent<Timer>();
            }
            return mInst;
        }
    }


    //=============================================
    protected bool m_EnableGenerateTireRemainRecovery = false;
    public IEnumerator StartGenerateTireRemainRecovery()
    {
        m_EnableGenerateTireRemainRecovery = true;

        // The countdown stays off until the server reply sets it again.
        m_IsTireRemainTimeCountDown = false;

        yield return StartCoroutine(CheckTire());
    }
    public void StopTireRemainRecoveryTime()
    {
        m_EnableGenerateTireRemainRecovery = false;

        m_IsTireRemainTimeCountDown = false;
    }



    //=============================================
    protected bool m_IsTireRemainTimeCountDown = false;
    protected bool isTireRemainTimeCountDown
    {
        get { return m_IsTireRemainTimeCountDown; }
        set { m_IsTireRemainTimeCountDown = value; }
    }

    protected int tireCount
    {
        get { return PlayerDataBase.instance.tireCount; }
        set { PlayerDataBase.instance.tireCount = value; }
    }

    public float tireRemainTime
    {
        get { return PlayerDataBase.instance.tireRemainTime; }
        set { PlayerDataBase.instance.tireRemainTime = value; }
    }

    void Update()
    {
        if (m_EnableGenerateTireRemainRecovery == true && isTireRemainTimeCountDown == true && PlayerDataBase.instance.tireCount < PlayerDataBase.tireLimitMax)
        {
            tireRemainTime -= Time.deltaTime;

            if (tireRemainTime <= 0.0f)
            {
                tireRemainTime = 0.0f;

                // While packets cannot be sent, the time stays at 0 and the check is retried on a
                // later frame.
                if (NetDispatcher.instance.isCanSendPacket == true)
                {
					isTireRemainTimeCountDown = false;
                    tireRemainTime = Glocalization.instance.spec.tireRecoverySecondTime;
                    ReqCheckTire();
                }                
            }
        }
    }


    void OnApplicationPause(bool pauseStatus)
    {
		if( pauseStatus == false )
		{
			if( isTireRemainTimeCountDown )
			{
				if( isTireRemainTimeCountDown == true )
				{
					// Zeroing the time makes the next Update ask the server at once, if sending is
					// allowed.
					tireRemainTime = 0f;
				}
			}
		}
    }

	public void ReqCheckTire()
	{
		StartCoroutine(CheckTire());
	}

    IEnumerator CheckTire()
    {
        var command = OANetCommand.MakeInstance<ODCheckTireCommand>();
        command.Init();
        command.retryType = OANetCommand.eRetryType.MessageBox;
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        var result = command.responseResult;

        command.DestroyInstance();
        
        if (result.isSuccess == true)
        {
            CheckTireCompleteServer();
        }
    }

    void CheckTireCompleteServer()
    {
        var data = (HTTP_CheckTire)HTTP_Recv.instance.GetRecvData("HTTP_CheckTire");
        // The difference is logged; e.g. 4 tires from the server against 2 locally gives 2.
        long changeCount = data.tireCnt - PlayerDataBase.instance.tireCount;
        int currentCount = data.tireCnt;
        float remainTime = data.remainTime;

        PlayerDataBase.instance.tireCount = currentCount;
        PlayerDataBase.instance.tireRemainTime = remainTime;

        isTireRemainTimeCountDown = true;
        Generic_HTTP_Log.TireCharge( "001", changeCount, 0, PlayerDataBase.instance.trophyCount, PlayerDataBase.instance.tireCount );
    }
}
