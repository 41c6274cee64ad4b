/*
 * Fills one attendance reward cell with its day number, localized item name, count and item
 * sprite. It then picks a stamp state by comparing the stored attend day with the cell's day.
 * Today's cell can play a delayed stamp animation, and when that tween finishes it sets result
 * code 2 and opens the reward popup for this cell's data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttendEventUnit : MonoBehaviour {

    // 텍스트 관련 (레이블)
    public UILabel m_DayLabel;
    public UILabel m_ItemNameLabel;
    public UILabel m_ItemNumberLabel;
    public UISprite m_ItemSprite;
    public GameObject m_Stamp;

    /// <summary>
    /// Kept so that ShowRewardPop, which the tween calls later, can pass on the same entry this
    /// cell was set with.
    /// </summary>
    private AttendDataBase.AttendData m_Data = null;

    public enum StampState {None = 0, Check, Animation}

    public void Set(AttendDataBase.AttendData data, bool isStampAni) {

        m_Data = data;

        SetDayLabel(data.value);
        SetItemName(data.RewardType);
        SetItemNumber(data.RewardCnt);
        SetItemSprite(data.RewardType);


        // An attend day of 0 marks every cell as checked and skips the comparisons below.
        if (AttendDataBase.instance.m_AttendDay == 0) { // 첫 방문
            SetStamp(StampState.Check);
            return;
        }

        // Example: with attend day 3, cells for days 1 and 2 are checked, day 3 is today's cell,
        // and days 4 onward get no stamp.
        if (AttendDataBase.instance.m_AttendDay > data.value) { // 이미 받은 보상임
            SetStamp(StampState.Check);
        }
        else if (AttendDataBase.instance.m_AttendDay < data.value) { // 아직 못받은 보상
            SetStamp(StampState.None);
        }
        else if (AttendDataBase.instance.m_AttendDay == data.value) { // 오늘 보상
            // Only today's cell uses isStampAni; without it the stamp is shown as a plain check.
            if (isStampAni) {
                SetStamp(StampState.Animation);
            } else {
                SetStamp(StampState.Check);
            }
            
        }

    }

    private void SetDayLabel(int day) {
        m_DayLabel.text = day.ToString();
    }

    private void SetItemName(int itemcode) {
        // Example: item code 5 looks up the localization key "itemcodeName5".
        string _code = "itemcodeName" + itemcode.ToString();
        m_ItemNameLabel.text = Localization.instance.Get(_code);
    }

    private void SetItemNumber(int cnt) {
        m_ItemNumberLabel.text = "x" + cnt.ToString();
    }

    private void SetItemSprite(int itemcode) {
        m_ItemSprite.spriteName = "img_login_event_item" + itemcode.ToString();
        // MakePixelPerfect resizes the sprite to its source size, so sprites of different sizes
        // keep their own dimensions.
        m_ItemSprite.MakePixelPerfect();
    }

    private void SetStamp(StampState state) {
        switch(state) {
            case StampState.None:       Stamp_None();           break;
            case StampState.Check:      Stamp_Check();          break;
            case StampState.Animation:  StartCoroutine(Stamp_Animation());     break;
        }
    }

    private void Stamp_None() {
        NGUITools.SetActive(m_Stamp, false);
    }

    /// <summary>
    /// The stamp's active state is left as it is; only the scale tween is stopped, so the stamp
    /// does not animate.
    /// </summary>
    private void Stamp_Check() {
        TweenScale _tween = m_Stamp.GetComponent<TweenScale>();
        _tween.enabled = false;
    }

    private IEnumerator Stamp_Animation() {

        TweenScale _tween = m_Stamp.GetComponent<TweenScale>();

        _tween.enabled = false;
        NGUITools.SetActive(m_Stamp, false);

        // The stamp stays hidden for one second before it reappears and the scale tween starts.
        yield return new WaitForSeconds(1f);

        NGUITools.SetActive(m_Stamp, true);
        _tween.enabled = true;
        // The tween calls ShowRewardPop on this GameObject by name when it finishes, so renaming
        // that method breaks the link without a compile error.
        _tween.eventReceiver = gameObject;
        _tween.callWhenFinished = "ShowRewardPop";
    }

    private void ShowRewardPop() {
        AttendDataBase.instance.m_AttendResultCode = 2;
        AttendRewardPop.CreateAttendRewardPop(m_Data);
    }

}
