/*
 * Shows the attendance event popup. The static factory loads the prefab, parents it under the
 * Popup-tagged object, and stores the component in one static slot. It then fills every reward
 * cell from the attendance data list before display. OnExit reports Done through the inherited
 * result handler, then destroys the popup through ReleaseObject, which clears the static slot so
 * the next Create starts fresh.
 */
using UnityEngine;

public class AttendEventPop : PopupBase {

    private static AttendEventPop ms_Instance = null;
    public AttendEventUnit[] m_AttendUnit = null; // 일곱개의 보상 셀
    public UILabel m_EventDate; // 이벤트 기간

    public static void CreateAttendEventPop(PopupStd.ResultHandle resultHandle, bool isStampAni) {
        GameObject _go = (GameObject)GameObject.Instantiate(Resources.Load("UI/Prefabs/AttendEvent/AttendEventPop"));
        GameObject _root = GameObject.FindGameObjectWithTag("Popup");
        // Without a Popup-tagged root the popup stays at the scene root and keeps the prefab's own
        // transform.
        if (_root != null) {
            _go.transform.parent = _root.transform;
            _go.transform.localPosition = new Vector3(0f, 0f, -10f);
            _go.transform.localRotation = Quaternion.identity;
            _go.transform.localScale = Vector3.one;
        }

        ms_Instance = _go.GetComponent<AttendEventPop>();
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.Init(isStampAni);
    }

    private void Init(bool isStampAni) {

        // 하단 이벤트 날짜 설정
        SetDate();

        // 보상 상자 설정
        for(int i = 0 ; i < m_AttendUnit.Length ;i++){
            // Cell i reads entry i of m_AttendDataList, so the list must hold at least as many
            // entries as there are cells, or the indexing throws.
            m_AttendUnit[i].Set(AttendDataBase.instance.m_AttendDataList[i], isStampAni);
        }
    }


    private void SetDate() {
        m_EventDate.text = Localization.instance.Get("AttendEventDate");
    }
    

    public static void ReleaseObject() {
        if (ms_Instance == null)
            return;

        Destroy(ms_Instance.gameObject);
        ms_Instance = null;
    }
    public void OnExit() {
        // The result goes out before ReleaseObject, so the handler runs while this popup still
        // exists.
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
}
