/*
 * Base class for popups that report their outcome through a result handle; SendResult does nothing
 * when no handle is set.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour
{
    protected PopupStd.ResultHandle m_ResultHandle;
    protected PopupResult           m_Result = new PopupResult();

    protected void SendResult(PopupResult.eResultType ResultType, System.Object param = null)
    {
        if (m_ResultHandle == null)    return;

        // The same PopupResult instance is overwritten and passed again on every call.
        m_Result.resultType = ResultType;
        m_Result.resultParam  = param;

        m_ResultHandle(m_Result);
    }
}
