/*
 * Slides a cut-in banner in and out to show a rival success or failure. StartCutin picks the
 * sprite and sound by state. On success it also shows the win count and sets IsSuccessCutin, which
 * makes Update alternate between two success frames. CutinAni clears that flag once the slide-out
 * ends.
 */
using System.Collections;
using UnityEngine;

public class RivalResultCutin : MonoBehaviour
{
    public UISprite viewCutin;

    public UILabel successCount;

    public float cutTime;

    public AudioSource[] soundList;

    private bool IsSuccessCutin;

    /// <summary>
    /// Animation clock; it advances only while IsSuccessCutin is true.
    /// </summary>
    private float cutinAniTime;

    /// <summary>
    /// Frame swaps per second: the clock grows by deltaTime × AnimSpeed and the frame changes at
    /// each whole number, so 4 swaps four times a second.
    /// </summary>
    public float AnimSpeed;

    /// <summary>
    /// Index 0 is the success sprite and index 1 the failure sprite.
    /// </summary>
    private string[] cutInSpriteName = new string[2];

    private void Awake()
    {
        string text = "PtCutinC_";
        this.cutInSpriteName[0] = text + "success_01";
        this.cutInSpriteName[1] = text + "fail";
        NGUITools.SetActive(this.successCount.gameObject, false);
    }

    private void Update()
    {
        if (!this.IsSuccessCutin)
        {
            return;
        }

        this.cutinAniTime += Time.deltaTime * this.AnimSpeed;
        this.SuccessCutinAnim();
    }

    public void StartCutin(RivalTimer.eTypeRivalState _state)
    {
        // Starts off to the right at x = 300, the same point CutinAni slides back to.
        base.transform.localPosition = new Vector3(300f, -108.2f, -150f);
        // The state's integer value is used as an index, so Success must be 0 and the failure
        // state 1 to match cutInSpriteName.
        this.viewCutin.spriteName = this.cutInSpriteName[(int)_state];
        if (_state == RivalTimer.eTypeRivalState.Success)
        {
            // soundList[0] is the success sound and soundList[1] the failure sound.
            this.soundList[0].Play();
            NGUITools.SetActive(this.successCount.gameObject, true);
            this.successCount.text = "X " + Player.instance.rivalWinCount;
            this.IsSuccessCutin = true;
        }
        else
        {
            this.soundList[1].Play();
            NGUITools.SetActive(this.successCount.gameObject, false);
        }

        base.StartCoroutine(this.CutinAni());
    }

    /// <summary>
    /// Slides in over cutTime, holds for 0.5 s, then slides out over cutTime; with cutTime 0.3 the
    /// cut-in lasts 1.1 s before the success animation stops.
    /// </summary>
    private IEnumerator CutinAni()
    {
        TweenPosition.Begin(base.gameObject, this.cutTime, new Vector3(-254f, -108f, -150f));
        yield return new WaitForSeconds(this.cutTime + 0.5f);

        TweenPosition.Begin(base.gameObject, this.cutTime, new Vector3(300f, -108f, -150f));
        yield return new WaitForSeconds(this.cutTime);

        this.IsSuccessCutin = false;
    }

    /// <summary>
    /// The truncated clock's parity picks the frame: 2.7 → 2 → frame 01, and 3.1 → 3 → frame 02.
    /// The clock is not reset by StartCutin, so a later success resumes from its last value.
    /// </summary>
    private void SuccessCutinAnim()
    {
        if ((int)this.cutinAniTime % 2 == 0)
        {
            this.viewCutin.spriteName = "PtCutinC_success_01";
        }
        else if ((int)this.cutinAniTime % 2 == 1)
        {
            this.viewCutin.spriteName = "PtCutinC_success_02";
        }
    }
}
