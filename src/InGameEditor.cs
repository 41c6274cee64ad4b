/*
 * Provides an in-race panel for changing the player's max speed and oil mileage by typed numbers,
 * available only in time attack with the in-game car editor option on. The editor button freezes
 * time by setting Time.timeScale to 0 while the popup is open and restores 1 when it closes.
 * Values are written directly to the player's data and echoed in the labels.
 */
using UnityEngine;

public class InGameEditor : MonoBehaviour {

    private enum eInputs
    {
        oilMileageInput = 0,
        maxSpeedInput,
        MAXCOUNT
    }

    private enum eLabels
    {
        resultLabel = 0,
        maxSpeedLabel,
        OilMileageLabel,
        MAXCOUNT
    }

    public UILabel[] labels;
    public UIInput[] Inputs;
    public GameObject inGameEditorObj;
    public GameObject editorPopupObj;

    private bool m_bEditorOpen;
    void Awake()
    {
        // Either a different play level or the option being off hides both the editor and its
        // popup.
        if (CRSystem.instance.playLevel != CRSystem.ePlayLevel.TimeAttack || Glocalization.instance.system.usingInGameCarEditorControl == false)
        {
            NGUITools.SetActive(inGameEditorObj, false);
            VisibleEditorPopup(false);
            return;
        }
    }
	// Use this for initialization
	void Start ()
    {
        labels[(int)eLabels.maxSpeedLabel].text = Player.instance.baseData.maxSpeed.ToString();
        labels[(int)eLabels.OilMileageLabel].text = Player.instance.playerCarData.oilMileage.ToString();        
        VisibleEditorPopup(false);
	}

    void OnEditorBtn()
    {
        float scale;
        // The scale is chosen from the state before toggling: opening sets 0 to freeze time,
        // closing sets 1.
        if (m_bEditorOpen)
        {
            scale = 1.0f;
        }
        else
        {
            scale = 0.0f;
        }

        Time.timeScale = scale;
        m_bEditorOpen = !m_bEditorOpen;
        VisibleEditorPopup(m_bEditorOpen);
    }

    void VisibleEditorPopup(bool bVisible)
    {
        if (bVisible)            
            NGUITools.SetActive(editorPopupObj, true);     
        else
            NGUITools.SetActive(editorPopupObj, false);     
    }

    void OnOilSelectedNum()
    {
        // Convert.ToInt32 throws FormatException on empty or non-numeric text, leaving the mileage
        // unchanged.
        int inputvalue = System.Convert.ToInt32(Inputs[(int)eInputs.oilMileageInput].text);

        Player.instance.playerCarData.oilMileage = inputvalue;
        labels[(int)eLabels.resultLabel].text = "현재 연비 : " + Player.instance.playerCarData.oilMileage.ToString();
        
        labels[(int)eLabels.OilMileageLabel].text = Player.instance.playerCarData.oilMileage.ToString();
    }

    void OnSpeedSelectedNum()
    {
        int inputvalue = System.Convert.ToInt32(Inputs[(int)eInputs.maxSpeedInput].text);

        // Only the player's base data changes, and the labels are then refreshed from it.
        Player.instance.baseData.maxSpeed = inputvalue;
        labels[(int)eLabels.resultLabel].text = "현재 최고속도 : " + Player.instance.baseData.maxSpeed.ToString();

        labels[(int)eLabels.maxSpeedLabel].text = Player.instance.baseData.maxSpeed.ToString();
    }
}
