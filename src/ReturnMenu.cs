/*
 * Button handlers that leave the result screen for a chosen lobby tab. Each public handler passes
 * its tab to ReturnLobby. ReturnLobby starts a black fade on the Popup-tagged object, clears
 * Player, stores the tab in CRSystem and disables the pressed button. It also detaches an attached
 * random driver, then loads the Lobby scene.
 */
using System;
using UnityEngine;

/// <summary>
/// 共通クラス（リザルト画面から、車庫、ショップ、ランキングへ戻るときに使用。）
/// </summary>
public class ReturnMenu : MonoBehaviour
{
    private void Start()
    {
    }

    public void OnReturnMyCarRoom(GameObject sender)
    {
        this.ReturnLobby(sender, CRSystem.eLobbyTabPage.MyCarHousePage);
    }

    public void OnReturnShop(GameObject sender)
    {
        this.ReturnLobby(sender, CRSystem.eLobbyTabPage.ShopPage);
    }

    public void OnReturnReady(GameObject sender)
    {
        this.ReturnLobby(sender, CRSystem.eLobbyTabPage.RankPage);
    }

    /// <summary>
    /// The time scale is reset to 1 and the button disabled only when sender carries a UIButton;
    /// the fade, clear and scene load happen either way.
    /// </summary>
    protected void ReturnLobby(GameObject sender, CRSystem.eLobbyTabPage eLobbyTabPageType)
    {
        GameObject popupCamera = GameObject.FindGameObjectWithTag("Popup");
        FadeEffect.Shot(popupCamera, Color.black, 0f, 1f, 1f, false);
        Player.instance.Clear();
        CRSystem.instance.lobbyTabPage = eLobbyTabPageType;

        UIButton component = sender.GetComponent<UIButton>();
        if (component != null)
        {
            Time.timeScale = 1f;
            component.isEnabled = false;
        }

        // The random driver is cleared only when it is both held and attached; Player's driver
        // then falls back to the main equipped driver's client index.
        if (DriverDataBase.inst.randomDriverdata.isHave && DriverDataBase.inst.randomDriverdata.isAttached)
        {
            DriverDataBase.inst.randomDriverdata.Clear();
            int num = CRSystem.instance.GetMainDriverEquipClientIndex();
            Player.instance.driverNo = num;
        }

        GC.Collect();
        // The debug line below runs after the scene load is requested.
        Application.LoadLevel("Lobby");
        
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("OnReturnMyCarRoom out");
        }
    }
}
