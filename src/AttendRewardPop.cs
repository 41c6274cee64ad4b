/*
 * Shows the reward detail popup at z -20, in front of the attendance popup placed at -10. Init
 * fills the explanation with the localized item name and count, and picks a mail box or item shop
 * line by reward type. The popup uses one static slot, and OnExit destroys it without sending any
 * result.
 */
using UnityEngine;

public class AttendRewardPop : MonoBehaviour {

    private static AttendRewardPop ms_Instance;
    public UILabel m_RewardExplain; // 보상 획득 개별 설명
    public UILabel m_GainExplain; // 보상 받은 곳

    public static void CreateAttendRewardPop(AttendDataBase.AttendData data) {
        GameObject _go = (GameObject)GameObject.Instantiate(Resources.Load("UI/Prefabs/AttendEvent/AttendRewardPop"));
        GameObject _root = GameObject.FindGameObjectWithTag("Popup");
        if (_root != null) {
            _go.transform.parent = _root.transform;
            _go.transform.localPosition = new Vector3(0f, 0f, -20f);
            _go.transform.localRotation = Quaternion.identity;
            _go.transform.localScale = Vector3.one;
        }

        ms_Instance = _go.GetComponent<AttendRewardPop>();

        ms_Instance.Init(data);
    }
    
    private void Init(AttendDataBase.AttendData data) {

        // 보상 설명 변경
        m_RewardExplain.text = string.Format(Localization.instance.Get("AttendRewardExplain"),
                                             Localization.instance.Get("itemcodeName" + data.RewardType.ToString()),
                                             data.RewardCnt.ToString());
        // 보상 획득 장소 (우편함 / 상점)
        if (data.RewardType <= 3 || (data.RewardType >= 995 && data.RewardType <= 999)) {
            m_GainExplain.text = Localization.instance.Get("AttendGainExplain_MailBox");
        } else {
            m_GainExplain.text = Localization.instance.Get("AttendGainExplain_ItemShop");
        }

    }


    public static void ReleaseObject() {
        if (ms_Instance == null)
            return;

        Destroy(ms_Instance.gameObject);
        ms_Instance = null;
    }
    public void OnExit() {
        ReleaseObject();
    }
}
