using UnityEngine;

public class LobbyGameReadyButton : MonoBehaviour {

    public UILabel[] tbNameLabel;

	// Use this for initialization
	void Start () {
        CheckToolBoxItem();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnUIClickReadyButton()
    {
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.MyCarHousePage);
    }

    /// <summary>
    /// Shows up to two tool names, but only when a tool box is owned. Item codes 8 to 18 are
    /// scanned; owned kinds beyond the second are not shown.
    /// </summary>
    public void CheckToolBoxItem()
    {
        int nSetCount = CRSystem.instance.currentItemCount.GetItemCount(CRSystem.eItemCode.ToolBox);
        System.Collections.Generic.List<string> toolNameList = new System.Collections.Generic.List<string>();

        // Both labels are hidden first so names from an earlier call do not stay visible.
        for (int i = 0; i < 2; i++)
        { tbNameLabel[i].alpha = 0.0f; }

        if(nSetCount == 0)
        { return; } 

        for(int i = 8; i < 19; i++)
        {
            int nToolCount = CRSystem.instance.currentItemCount.GetItemCount((CRSystem.eItemCode)i);

            if (nToolCount != 0)
            {
                string strUIName = Localization.instance.Get(((CRSystem.eItemCode)i).ToString());
                toolNameList.Add(strUIName);
            }
        }

        int m = 0;
        foreach(string strName in toolNameList)
        {
            if (m >= 2)
            { break; }
            tbNameLabel[m].text = strName;
            tbNameLabel[m].alpha = 1.0f;
            m++;
        }
    }
}
