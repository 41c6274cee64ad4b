/*
 * Shows one modal message popup built from a prefab, with a localized, formatted message and a set
 * of buttons chosen by style. The static Create overloads first destroy any current popup, then
 * instantiate and parent the new one, store the message key, arguments, target and method names,
 * and lay out the buttons disabled. Other overloads then adjust the position, button colour or
 * text pivot, or attach a response handle. Each frame Update calls the phaseProc entry for the
 * current phase, and the click handlers report the choice and set the phase to Release, while
 * Release destroys the object.
 */
using UnityEngine;

public class PopUp : PhaseComponent {
    public enum eButtonStyle {
        Orange,
        Blue,
        Green,
        Gray
    };
    /// <summary>
    /// These values index the button array, so the inspector array must list the Ok, Cancel, Done
    /// and Exit buttons in that order.
    /// </summary>
    public enum eButtonType {
        Ok = 0,
        Cancel,
        Done,
        Exit,
        MAX_COUNT_BUTTON_TYPE
    };
    public enum eStyle//종류
    {
        Done,
        OkCancel,
        Exit,
        None,
        YesNo,
        OkQuestion,
        ReBuyCancel,
        VersusMenu,
        Ok,
        GuestLogin,
    };
    /// <summary>
    /// Chooses the pivot of the message label.
    /// </summary>
    public enum eRange//위치
    {
        Left,
        Right,
        BottomLeft,
        BottomRight,
        TopLeft,
        TopRight,
        Center,
        Bottom,
    }
    public GameObject mTarget;
    public string mOkMethod;
    public string mCancelMethod;
    /// <summary>
    /// Key of the localized message, whose placeholders string.Format fills from list.
    /// </summary>
    public string key;//stringtable의 열
    public object[] list;//params
    public LocalizePool localPool;
    public PopUp.eStyle style;
    public UIButton[] button;
    public UISprite[] buttonBackSprite;
    /// <summary>
    /// Set only by CreateByHandle; when it is set, the click handlers report through it as well as
    /// through SendMessage.
    /// </summary>
    private ResponseHandle.Handle m_ResponseHandle;
    public GameObject popUpObj;
    public int windowSize = 40;
    public int windowPos = -20;
    /// <summary>
    /// The single popup currently shown, which Create destroys before making another.
    /// </summary>
    static private PopUp currentPopup = null;

    static public PopUp GetCurrentPopUp()
    {
        return PopUp.currentPopup;
    }

    protected override void Awake()
    {
        base.Awake();

        // Falls back to a LocalizePool on the same object when none is assigned, and every label
        // lookup below depends on it.
        if ( localPool == null )
        {
            localPool = this.GetComponent<LocalizePool>();
        }
        if ( localPool )
        {
            localPool.Init();
        }
        m_ResponseHandle = null;
    }

    void Update()
    {
        // phase is cast to an index into phaseProc, so each phase value needs a matching entry.
        this.phaseProc[(int)this.phase]();
    }

    public override void Create()
    {
        this.phase = PhaseComponent.ePhase.Init;
    }

    public override void Init()
    {
        //설명줄을 붙임
        UILabel comment = localPool.GetLabel("PopupMent_Label");
        string text = Localization.instance.Get(key);
        // The localized text is a format string: a text of "Buy {0}?" with list holding "Car"
        // gives "Buy Car?", and a placeholder with no matching argument makes string.Format throw
        // a FormatException.
        text = string.Format(text, list);
        comment.text = text;
        SetWindowSize();
        this.phase = PhaseComponent.ePhase.Process;
    }

    private void SetWindowSize()
    {        
        int preferredLineGap = 4;
        UILabel comment = localPool.GetLabel("PopupMent_Label");
        //기본 글씨 사이즈는 40이고, 라인갭이 4이다.
        if ( GetLineNum() > preferredLineGap )
        {
        }
    }

    public override void Process()
    {
    }

    public override void Clear()
    {
    }

    public override void Release()
    {
        Object.DestroyImmediate(this.gameObject);
    }

    static public PopUp Create(PopUp.eStyle type, GameObject target, string ok, string cancel, string commentKey, params object[] param)
    {
        // Destroys the previous popup, so only one is shown at a time.
        ReleaseObject();

        GameObject popUpObject = Object.Instantiate(Resources.Load("UI/Prefabs/popup")) as GameObject;

        GameObject popUpRoot = GameObject.FindGameObjectWithTag("Popup");
        // Without an object tagged Popup, the instance stays at the scene root with the prefab's
        // own transform.
        if (popUpRoot != null)
        {
            popUpObject.transform.parent = popUpRoot.transform;
            // Position, rotation and scale are reset relative to the root, with a fixed z of -215.
            popUpObject.transform.localPosition = new Vector3(0, 0, -215);
            popUpObject.transform.localRotation = Quaternion.identity;
            popUpObject.transform.localScale = Vector3.one;
        }
        PopUp popUp = popUpObject.GetComponent<PopUp>();
        popUp.key = commentKey;
        popUp.list = param;
        popUp.mTarget = target;
        popUp.mOkMethod = ok;
        popUp.mCancelMethod = cancel;
        popUp.SetType(type);
        currentPopup = popUp;
        // The buttons start disabled and stay that way until OnFinishEvent runs.
        popUp.Enable(false);

        return popUp;
    }

    static public PopUp Create(Vector3 transform, PopUp.eStyle type, GameObject target, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popUpScript = Create(type, target, ok, cancel, commentKey, param);
        // Replaces the position set relative to the Popup root.
        popUpScript.transform.localPosition = transform;

        return popUpScript;
    }

    static public PopUp Create(PopUp.eStyle type, PopUp.eButtonStyle buttonStyle, GameObject target, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popUpScript = Create(type, target, ok, cancel, commentKey, param);
        // Each colour sets a different background sprite on every button, and any other value
        // keeps the prefab's sprites.
        switch (buttonStyle)
        {
            case eButtonStyle.Blue:
                for ( int i = 0; i < popUpScript.buttonBackSprite.Length; i++ )
                {
                    popUpScript.buttonBackSprite[i].spriteName = "BTMyCar0_blue";
                }
                break;
            case eButtonStyle.Gray:
                for (int i = 0; i < popUpScript.buttonBackSprite.Length; i++)
                {
                    popUpScript.buttonBackSprite[i].spriteName = "BTMyCar0_grey";
                }
                break;
            case eButtonStyle.Orange:
                for (int i = 0; i < popUpScript.buttonBackSprite.Length; i++)
                {
                    popUpScript.buttonBackSprite[i].spriteName = "BTMyCar0";
                }
                break;
            case eButtonStyle.Green:
                for (int i = 0; i < popUpScript.buttonBackSprite.Length; i++)
                {
                    popUpScript.buttonBackSprite[i].spriteName = "BTMyCar0_green";
                }
                break;
            default:
                break;
        }
        return popUpScript;
    }

    static public PopUp Create(PopUp.eStyle type, eRange range, GameObject target, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popUpScript = Create(type, target, ok, cancel, commentKey, param);
        UILabel comment = popUpScript.localPool.GetLabel("PopupMent_Label");

        switch (range)
        {
            case eRange.Right:
                comment.pivot = UIWidget.Pivot.Right;
                break;
            case eRange.Left:
                comment.pivot = UIWidget.Pivot.Left;
                break;
            case eRange.BottomRight:
                comment.pivot = UIWidget.Pivot.BottomRight;
                break;
            case eRange.BottomLeft:
                comment.pivot = UIWidget.Pivot.BottomLeft;
                break;
            case eRange.TopLeft:
                comment.pivot = UIWidget.Pivot.TopLeft;
                break;
            case eRange.TopRight:
                comment.pivot = UIWidget.Pivot.TopRight;
                break;
            case eRange.Center:
                comment.pivot = UIWidget.Pivot.Center;
                break;
            case eRange.Bottom:
                comment.pivot = UIWidget.Pivot.Bottom;
                break;
        }

        return popUpScript;
    }

    static public PopUp CreateByHandle(PopUp.eStyle type, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        // Defaults to a centred message.
        return CreateByHandle(type, eRange.Center, handle, ok, cancel, commentKey, param);
    }

    static public PopUp CreateByHandle(PopUp.eStyle type, eRange range, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        // No target object is passed, so only the handle receives the result.
        PopUp popUpScript = Create(type, range, null, ok, cancel, commentKey, param);
        popUpScript.m_ResponseHandle = handle;
        popUpScript.ReRangeNow(range);
        return popUpScript;
    }

    static public PopUp CreateByHandle(Vector3 transform, PopUp.eStyle type, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popUpScript = CreateByHandle(type, handle, ok, cancel, commentKey, param);
        popUpScript.transform.localPosition = transform;

        return popUpScript;
    }

    static public PopUp CreateByHandle(Vector3 transform, PopUp.eRange range, PopUp.eStyle type, ResponseHandle.Handle handle, string ok, string cancel, string commentKey, params object[] param)
    {
        PopUp popUpScript = CreateByHandle(type, range, handle, ok, cancel, commentKey, param);
        popUpScript.transform.localPosition = transform;

        return popUpScript;
    }

    /// <summary>
    /// Sets the message pivot on a popup that already exists; TopLeft and TopRight have no case
    /// here, so for those the pivot stays as it was.
    /// </summary>
    public void ReRangeNow(eRange range)
    {
        UILabel comment = localPool.GetLabel("PopupMent_Label");
        switch (range)
        {
            case eRange.Right:
                comment.pivot = UIWidget.Pivot.Right;
                break;
            case eRange.Left:
                comment.pivot = UIWidget.Pivot.Left;
                break;
            case eRange.BottomRight:
                comment.pivot = UIWidget.Pivot.BottomRight;
                break;
            case eRange.BottomLeft:
                comment.pivot = UIWidget.Pivot.BottomLeft;
                break;
            case eRange.Center:
                comment.pivot = UIWidget.Pivot.Center;
                break;
            case eRange.Bottom:
                comment.pivot = UIWidget.Pivot.Bottom;
                break;
        }

    }

    public void Enable(bool flag)
    {
        foreach (UIButton btn in button)
        {
            btn.isEnabled = flag;
        }
    }

    static public void ReleaseObject()
    {
        // Does nothing when there is no popup, or when the current one is already in Release,
        // which destroys itself.
        if (PopUp.currentPopup == null)
        {
            return;
        }
        if (PopUp.currentPopup.phase == PhaseComponent.ePhase.Release)
        {
            return;
        }
        UnityEngine.Object.DestroyImmediate(PopUp.currentPopup.gameObject);
        PopUp.currentPopup = null;
    }

    static public void SetTransform(Vector3 popTransform)
    {
        // Requires a current popup, because currentPopup is used here without a null check.
        PopUp.currentPopup.gameObject.transform.localPosition = popTransform;
    }

    private void SetType(PopUp.eStyle type)
    {
        // Hides every button first, so only the ones named by the style are shown; the None style
        // shows no buttons.
        this.UnVisibleButton();
        switch (type)
        {
            case PopUp.eStyle.Done:
                this.VisibleButton(PopUp.eButtonType.Done, true, "Ok");
                break;
            case PopUp.eStyle.OkCancel:
                this.VisibleButton(PopUp.eButtonType.Ok, true, "Ok");
                this.VisibleButton(PopUp.eButtonType.Cancel, true, "Cancel");
                break;
            case PopUp.eStyle.Exit:
                this.VisibleButton(PopUp.eButtonType.Exit, true, string.Empty);
                break;

            case eStyle.YesNo:
                this.VisibleButton(PopUp.eButtonType.Ok, true, "Yes");
                this.VisibleButton(PopUp.eButtonType.Cancel, true, "No");
                break;
            case eStyle.OkQuestion:
                this.VisibleButton(PopUp.eButtonType.Ok, true, "Ok");
                this.VisibleButton(PopUp.eButtonType.Cancel, true, "Question");
                break;
            case eStyle.ReBuyCancel:
                this.VisibleButton(PopUp.eButtonType.Ok, true, "ReBuyToolBox");
                this.VisibleButton(PopUp.eButtonType.Cancel, true, "Cancel");
                break;
            case eStyle.VersusMenu:
                this.VisibleButton(PopUp.eButtonType.Done, true, "VersusPopupButton");
                break;
            case eStyle.Ok:
                this.VisibleButton(PopUp.eButtonType.Done, true, "MessageOkBtn");
                break;
            case eStyle.GuestLogin:
                this.VisibleButton(PopUp.eButtonType.Ok, true, "Join");
                this.VisibleButton(PopUp.eButtonType.Cancel, true, "After");
                break;
        }
    }

    private void UnVisibleButton()
    {
        foreach (UIButton button2 in this.button)
        {
            NGUITools.SetActive(button2.gameObject, false);
        }
    }

    private void VisibleButton(PopUp.eButtonType type, bool flag, string stringKey)
    {
        // The enum value is cast to an array index, so the array needs at least four buttons, in
        // enum order.
        NGUITools.SetActive(this.button[(int)type].gameObject, flag);
        UILabel label = button[(int)type].GetComponentInChildren<UILabel>();
        if (label != null)
        {
            // Button text is looked up in Localization, so keys such as "Yes" or "Cancel" show
            // their localized strings.
            label.text = Localization.instance.Get(stringKey);
        }
    }

    private void OnOkClick()
    {
        // The target is notified by method name through SendMessage, and DontRequireReceiver means
        // a missing method is ignored without an error.
        if ((this.mTarget != null) && !string.IsNullOrEmpty(mOkMethod))
        {
            this.mTarget.SendMessage(this.mOkMethod, SendMessageOptions.DontRequireReceiver);
        }
        if (m_ResponseHandle != null)
        {
            // The handle always gets a success result carrying the ok method name, so handle-based
            // callers tell the buttons apart by the names they passed as ok and cancel.
            ResponseResult result = new ResponseResult();

            PopupResultData popupData = new PopupResultData();
            popupData.message = mOkMethod;

            result.InitSuccess(popupData);
            m_ResponseHandle(result);
        }
        // Setting Release only after the callbacks have run lets the phase loop destroy the popup
        // afterwards.
        this.phase = PhaseComponent.ePhase.Release;
    }

    private void OnCancelClick()
    {
        if ((this.mTarget != null) && !string.IsNullOrEmpty(mCancelMethod))
        {
            this.mTarget.SendMessage(this.mCancelMethod, SendMessageOptions.DontRequireReceiver);
        }
        if (m_ResponseHandle != null)
        {
            ResponseResult result = new ResponseResult();

            PopupResultData popupData = new PopupResultData();
            // Same as the ok path, except that the result carries the cancel method name.
            popupData.message = mCancelMethod;

            result.InitSuccess(popupData);
            m_ResponseHandle(result);
        }
        this.phase = PhaseComponent.ePhase.Release;
    }

    public void SetLabelSize(float x, float y)
    {
        UILabel comment = localPool.GetLabel("PopupMent_Label");
        if (comment != null)
        {
            // Scales the label's transform, not its font size.
            comment.transform.localScale = new Vector3(x, y, 1.0f);
        }
    }

    //팝업이 만들어지는 시간의 버튼 클릭 방지를 기다리기 위함
    private void OnFinishEvent()
    {
        Enable(true);
    }

    // 텍스트의 줄 수를 센다 (\n 기준)
    private int GetLineNum()
    {
        // Counting starts at 1, so text with two newlines counts as three lines and empty text
        // counts as one.
        int lineNum = 1;
        UILabel comment = localPool.GetLabel( "PopupMent_Label" );
        char searchChar = '\n';

        for (int i = 0; i < comment.text.Length; i++)
        {
            if (comment.text[i] == searchChar)
            {
                ++lineNum;
            }
        }
        return lineNum;
    }

    public static void Show_AlreadyHaveGotYaCar()
    {
        // Uses the Done style with no target and empty method names, so clicking only closes the
        // popup.
        PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "GotYaPopMessage", new object[0]);
    }
}
