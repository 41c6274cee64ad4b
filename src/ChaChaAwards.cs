/*
 * Requests the player's standing in one award category from the server and shows it in a popup.
 * Each On… handler starts its own AwardRecordInfo coroutine with a fixed eAwards value. The
 * coroutine shows a loading indicator, sends a ChaChaRewardEvent query built from that value,
 * waits for the dispatcher and hides the indicator. It then opens ChaChaAwardsMyInfoPop with the
 * returned rank and value, or shows an error popup through ReciveFail. Nothing is kept between
 * requests: each one lives entirely inside its coroutine's locals.
 */
using UnityEngine;
using System.Collections;

public class ChaChaAwards : MonoBehaviour 
{
    #region enum

    /// <summary>
    /// Award categories, numbered from 1: Score is 1, BestScore 2, and so on down to Friendship at
    /// 20 and MAXCOUNT at 21. AwardRecordInfo sends the integer to the server, and
    /// ChaChaAwardsMyInfo puts the member name into its localization key. Reordering members
    /// changes the request, and renaming one changes which text is looked up.
    /// </summary>
    public enum eAwards
    {
        Score = 1,
        BestScore,

        Distance,
        BestDistance,

        TimeAttack,

        Trophy,

        ChaCombo,
        ChaCount,
        BestChaCha,

        Chase,
        BestChase,

        Gold,
        BestGold,

        Mistake,
        BestMistake,

        Break,
        BestBreak,

        Jump,
        JumpJump,

        Friendship,

        MAXCOUNT
    };

    #endregion

    #region public

    #region callback

    /// <summary>
    /// Every handler here starts an independent coroutine, so two quick taps send two requests.
    /// Each answer opens a popup through ChaChaAwardsMyInfoPop.Create, which destroys the previous
    /// one, so the answer that arrives last is the one left on screen.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnScore()      { StartCoroutine(AwardRecordInfo(eAwards.Score)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnBestScore()  { StartCoroutine(AwardRecordInfo(eAwards.BestScore)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnDistance()   { StartCoroutine(AwardRecordInfo(eAwards.Distance)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnBestDistance() { StartCoroutine(AwardRecordInfo(eAwards.BestDistance)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnTimeAttack() { StartCoroutine(AwardRecordInfo(eAwards.TimeAttack)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnTrophy()     { StartCoroutine(AwardRecordInfo(eAwards.Trophy)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnChaCombo()   { StartCoroutine(AwardRecordInfo(eAwards.ChaCombo)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnChaCount()   { StartCoroutine(AwardRecordInfo(eAwards.ChaCount)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnBestChaCha() { StartCoroutine(AwardRecordInfo(eAwards.BestChaCha)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnChase()      { StartCoroutine(AwardRecordInfo(eAwards.Chase)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnBestChase()  { StartCoroutine(AwardRecordInfo(eAwards.BestChase)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnGold()       { StartCoroutine(AwardRecordInfo(eAwards.Gold)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnBestGold()   { StartCoroutine(AwardRecordInfo(eAwards.BestGold)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnMistake()    { StartCoroutine(AwardRecordInfo(eAwards.Mistake)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnBestMistake(){ StartCoroutine(AwardRecordInfo(eAwards.BestMistake)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnBreak()      { StartCoroutine(AwardRecordInfo(eAwards.Break)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnBestBreak()  { StartCoroutine(AwardRecordInfo(eAwards.BestBreak)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnJump()       { StartCoroutine(AwardRecordInfo(eAwards.Jump)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnJumpJump()   { StartCoroutine(AwardRecordInfo(eAwards.JumpJump)); }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnFriendship() { StartCoroutine(AwardRecordInfo(eAwards.Friendship)); }
    
    #endregion
    
    #endregion

    #region private

    /// <summary>
    /// Runs as a coroutine on this component, so Unity stops it if this object is destroyed or
    /// deactivated before the reply arrives, and the popup is then never opened.
    /// </summary>
    private IEnumerator AwardRecordInfo(eAwards _AwardType)
    {
        Loading.Create("AwardRecordMyInfo");
        NetQuery.ChaChaRewardEvent query = new NetQuery.ChaChaRewardEvent();
        // The category travels as its integer value; BestGold, for example, is sent as 13.
        query.Build((int)_AwardType);

        NetDispatcherResult netResult = new NetDispatcherResult();
        // Yielding on the nested coroutine suspends this one until DispatchSync finishes and has
        // filled netResult; nothing below runs before the reply or the failure is in.
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));
        // The indicator is released before the branch, so it is gone on both the success and the
        // failure path before any popup appears.
        Loading.ReleaseObject();

        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("========================================netResult.isSuccess : " + netResult.isSuccess);

        if (netResult.isSuccess == true)
        {
            // On success the reply's rank_num and ivalue go to the popup together with the award
            // type, which the popup uses to choose its description text.
            NetRecive.ChaChaRewardEvent packet = netResult.GetReciveData<NetRecive.ChaChaRewardEvent>();
            ChaChaAwardsMyInfoPop.Create(packet.rank_num, packet.ivalue, _AwardType);
        }
        else
        {
            // Only the error code is passed on; the request is not retried.
            ReciveFail(netResult.errorCode);
        }
    }

    /// <summary>
    /// Shows an OK-style popup owned by this object, using the ChaChaAwards_FailServer key together
    /// with the server's error code.
    /// </summary>
    private void ReciveFail(string errorCode)
    {
        if (Glocalization.instance.spec.isDebugLog)
            Debug.Log("========================================errorCode : " + errorCode);

        PopUp.Create(PopUp.eStyle.Ok, gameObject, "", "", "ChaChaAwards_FailServer", errorCode);
    }

    #endregion
}
