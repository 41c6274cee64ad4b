/*
 * Shows the outcome of a random driver purchase. Init maps the packet's character number to a
 * client index, shows the rebuy price, portrait and descriptions, and displays a success message.
 * Deciding stores the chosen driver on Player and closes the popup. Rebuying checks gold against
 * the rebuy price and reruns the popup's InitCoroutine. With too little gold, it offers to open
 * the gold shop instead.
 */
using UnityEngine;
using NetUnit;
using NetRecive;

public class UIRandomDriver : MonoBehaviour
{
    public enum eLabel
    {
        price,
        driverDesc,
        popupDesc,
        MaxCount,
    }

    public enum eSprite
    {
        driver,
        MaxCount,
    }

    public UILabel[] m_label;

    public UISprite[] m_sprite;

    public RandomDriverPopup m_driverPop;

    /// <summary>
    /// Static, so the last pick is shared across every instance of this class.
    /// </summary>
    public static int m_selectDriver;

    protected long m_RebuyGold;
    protected long m_RemainGold;

    public DriverUnit m_driverUnit;    

    public void Init(DriverUnit driverUnit, BuyRandomDriver packet)
    {
        DriverData myData = DriverDataBase.inst.GetDriverDataFromServerIndex(packet.characterNo);
        m_selectDriver = myData.clientIndex;

        m_RebuyGold = packet.rebuyGoldAmt;
        // The remaining value is taken from the packet's remainGoldAmt field, not its rebuy price.
        m_RemainGold = packet.remainGoldAmt;

        m_label[(int)eLabel.price].text = m_RebuyGold.ToString();
        SetDriverUI(m_selectDriver);
        SetShowSuccessMent(m_selectDriver);
        m_driverUnit = driverUnit;
    }

    void OnDecisionCharacter()
    {
        Player.instance.driverNo = m_selectDriver;
        m_driverPop.OnExit();
    }
    void OnRebuyCharacter()
    {   
        // Compares local gold with the rebuy price; confirming the popup calls OnBuyGold on this
        // object.
        if (PlayerDataBase.instance.goldAmount < m_RebuyGold)
        {
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyGold", string.Empty, "GoldEmpty");
            return;
        }        

        StartCoroutine(RandomDriverPopup.ms_Instance.InitCoroutine(true));
    }

    void OnBuyGold()
    {
        Vector3 position = new Vector3(0f, 0f, -400f);
        GoldMain.Create(position);
        // Records the gold amount at the moment the shop is opened.
        m_RemainGold = PlayerDataBase.instance.goldAmount;
    }
    void SetDriverUI(int driverType)
    {
        // Text keys are one-based while the sprite name is zero-based: driverType 0 uses "Char1"
        // and "Char1Exp" but sprite "PTDriverPc0".
        string name = Localization.instance.Get("Char" + (driverType + 1));
        
        m_sprite[(int)eSprite.driver].atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_DriverPic", "Atlas_DriverPic");
        m_sprite[(int)eSprite.driver].spriteName = "PTDriverPc" + driverType.ToString();
        m_label[(int)eLabel.driverDesc].text = Localization.instance.Get("Char" + (driverType + 1) + "Exp");
        m_label[(int)eLabel.popupDesc].text = string.Format(Localization.instance.Get("RandomCharacterPick"),name);
    }
    void SetShowSuccessMent(int driverType)
    {        
        CompleteBuyMent.Create(new Vector3(0, 50f, -200f), new Color(0f,0f,0f,0.5f), "RandomCharacterPickComplete");
        m_selectDriver = driverType;
    }
}
