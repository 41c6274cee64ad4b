/*
 * A lobby tab page for rankings that keeps a reference to its LobbyMain parent and, on activation,
 * refreshes the ready button's item check.
 */
using UnityEngine;

public class LobbyRankPage : NNTabDialog
{
    // 내부 참조
    protected LobbyMain m_MainMenu;
    
    public LobbyGameReadyButton readyButton;

    // Initialize
    public override void OnInitialize()
    {
        base.OnInitialize();

        // m_MainMenu is null when the parent is not a LobbyMain.
        m_MainMenu = m_Parent as LobbyMain;
    }

    // 다이얼로그가 화면에 보이기 직전에 호출된다.
    public override void OnActive()
    {
        base.OnActive();
        
        readyButton.CheckToolBoxItem();
        
        // In time-attack play, activation also switches to the rank tab.
        if(CRSystem.instance.playLevel == CRSystem.ePlayLevel.TimeAttack)
		{
			_ChangeActiveTab((int)CRSystem.eLobbyTabPage.RankPage, true);
		}
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
    }

    
}
