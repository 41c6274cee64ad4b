/*
 * Fills the ranking class table, one row per class, each with a localized class name, a mark
 * sprite, a rate range text and a weekly reward text. Init first writes the range and reward
 * labels for class values 0 through 19 from GlobalRankingDataBase.instance. It then writes the
 * twenty names and sprite names and resizes the sprites. Every array is indexed by the integer
 * value of eClassType, so index i of each array belongs to the same class.
 */
using UnityEngine;
using Message;

public class UIGlobalRankingInfoMain : MonoBehaviour
{
    /// <summary>
    /// classLabel and markSprite are indexed up to 19 without checks, so each must hold at least
    /// twenty elements.
    /// </summary>
    public UILabel[] classLabel;
    public UISprite[] markSprite;

    /// <summary>
    /// totalScoreLabel and weeklyRewardLabel may be shorter. SetClassData skips any class whose
    /// index falls past either array.
    /// </summary>
    public UILabel[] totalScoreLabel;
    public UILabel[] weeklyRewardLabel;
    /// <summary>
    /// SetInfoLabel and SetStaticObjectData write different arrays, so their order does not change
    /// the result.
    /// </summary>
    public void Init(GlobalRankingDataBase globalRankingDB)
    {
        SetInfoLabel();
        SetStaticObjectData();
    }

    void SetInfoLabel()
    {
        // Each integer from 0 to 19 is cast to a class value. This gives twenty rows, matching the
        // twenty fixed indices in SetStaticObjectData.
        for (int i = 0; i < 20; ++i)
        {
            SetClassData((GlobalRankingDefine.eClassType)i);
        }
    }

    void SetClassData(GlobalRankingDefine.eClassType eClassType)
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("SetGlassData in");

        // Both checks return early. For example, with twelve score labels, classes 12 to 19 get no
        // range or reward text.
        if (totalScoreLabel.Length <= (int)eClassType)
            return;

        if (weeklyRewardLabel.Length <= (int)eClassType)
            return;

        string buffer = string.Empty;

        GlobalRankingClassData classData = GlobalRankingDataBase.instance.GetClassData(eClassType);

        // The Legend_S row uses its own format key and is given only m_EndRate. Every other row
        // passes m_StartRate then m_EndRate as {0} and {1}. The rate type name is appended after
        // the formatted text in both cases.
        if (eClassType == GlobalRankingDefine.eClassType.Legend_S)//Legend
        {
            if (Glocalization.instance.spec.isDebugLog == true)
                Debug.Log("*************************************************************** // classData.m_EndRate : " + classData.m_EndRate);
            buffer = string.Format(Localization.instance.Get("GlobalRanking_Reward_Legend"), classData.m_EndRate);
        }
        else
        {
            buffer = string.Format(Localization.instance.Get("GlobalRanking_Reward"), classData.m_StartRate, classData.m_EndRate);
        }
        totalScoreLabel[(int)eClassType].text = buffer + classData.m_RateTypeName;



        // The reward text formats m_RewardQuantity with the point-value key, then appends
        // m_RewardTypeName.
        buffer = string.Format(Localization.instance.Get("GlobalRanking_PointValue"), classData.m_RewardQuantity);
        weeklyRewardLabel[(int)eClassType].text = buffer + classData.m_RewardTypeName;
    }

    void SetStaticObjectData()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("SetStaticObjectData in");

        // The same keys serve twice: as localization keys for the class names and directly as
        // sprite names.
        string ClassNameLEGEND_S = "GlobalRanking_Grade_Legend_S";
        string ClassNameLEGEND_A = "GlobalRanking_Grade_Legend_A";
        string ClassNameLEGEND_B = "GlobalRanking_Grade_Legend_B";
        string ClassNameLEGEND_C = "GlobalRanking_Grade_Legend_C";

        string ClassNameDIAMOND_A = "GlobalRanking_Grade_Diamond_A";
        string ClassNameDIAMOND_B = "GlobalRanking_Grade_Diamond_B";
        string ClassNameDIAMOND_C = "GlobalRanking_Grade_Diamond_C";

        string ClassNamePLATINUM_A = "GlobalRanking_Grade_Platinum_A";
        string ClassNamePLATINUM_B = "GlobalRanking_Grade_Platinum_B";
        string ClassNamePLATINUM_C = "GlobalRanking_Grade_Platinum_C";

        string ClassNameGOLD_A = "GlobalRanking_Grade_Gold_A";
        string ClassNameGOLD_B = "GlobalRanking_Grade_Gold_B";
        string ClassNameGOLD_C = "GlobalRanking_Grade_Gold_C";

        string ClassNameSILVER_A = "GlobalRanking_Grade_Silver_A";
        string ClassNameSILVER_B = "GlobalRanking_Grade_Silver_B";
        string ClassNameSILVER_C = "GlobalRanking_Grade_Silver_C";

        string ClassNameBRONZE_A = "GlobalRanking_Grade_Bronze_A";
        string ClassNameBRONZE_B = "GlobalRanking_Grade_Bronze_B";
        string ClassNameBRONZE_C = "GlobalRanking_Grade_Bronze_C";

        string ClassNameIRON = "GlobalRanking_Grade_Iron";

        // Each index here must equal the eClassType value of the named class. SetInfoLabel writes
        // class i into row i, so a mismatch would put a name beside another class's rates.
        classLabel[0].text = Localization.instance.Get(ClassNameLEGEND_S);
        classLabel[1].text = Localization.instance.Get(ClassNameLEGEND_A);
        classLabel[2].text = Localization.instance.Get(ClassNameLEGEND_B);
        classLabel[3].text = Localization.instance.Get(ClassNameLEGEND_C);

        classLabel[4].text = Localization.instance.Get(ClassNameDIAMOND_A);
        classLabel[5].text = Localization.instance.Get(ClassNameDIAMOND_B);
        classLabel[6].text = Localization.instance.Get(ClassNameDIAMOND_C);

        classLabel[7].text = Localization.instance.Get(ClassNamePLATINUM_A);
        classLabel[8].text = Localization.instance.Get(ClassNamePLATINUM_B);
        classLabel[9].text = Localization.instance.Get(ClassNamePLATINUM_C);

        classLabel[10].text = Localization.instance.Get(ClassNameGOLD_A);
        classLabel[11].text = Localization.instance.Get(ClassNameGOLD_B);
        classLabel[12].text = Localization.instance.Get(ClassNameGOLD_C);

        classLabel[13].text = Localization.instance.Get(ClassNameSILVER_A);
        classLabel[14].text = Localization.instance.Get(ClassNameSILVER_B);
        classLabel[15].text = Localization.instance.Get(ClassNameSILVER_C);

        classLabel[16].text = Localization.instance.Get(ClassNameBRONZE_A);
        classLabel[17].text = Localization.instance.Get(ClassNameBRONZE_B);
        classLabel[18].text = Localization.instance.Get(ClassNameBRONZE_C);

        classLabel[19].text = Localization.instance.Get(ClassNameIRON);

        markSprite[0].spriteName = ClassNameLEGEND_S;
        markSprite[1].spriteName = ClassNameLEGEND_A;
        markSprite[2].spriteName = ClassNameLEGEND_B;
        markSprite[3].spriteName = ClassNameLEGEND_C;

        markSprite[4].spriteName = ClassNameDIAMOND_A;
        markSprite[5].spriteName = ClassNameDIAMOND_B;
        markSprite[6].spriteName = ClassNameDIAMOND_C;

        markSprite[7].spriteName = ClassNamePLATINUM_A;
        markSprite[8].spriteName = ClassNamePLATINUM_B;
        markSprite[9].spriteName = ClassNamePLATINUM_C;

        markSprite[10].spriteName = ClassNameGOLD_A;
        markSprite[11].spriteName = ClassNameGOLD_B;
        markSprite[12].spriteName = ClassNameGOLD_C;

        markSprite[13].spriteName = ClassNameSILVER_A;
        markSprite[14].spriteName = ClassNameSILVER_B;
        markSprite[15].spriteName = ClassNameSILVER_C;

        markSprite[16].spriteName = ClassNameBRONZE_A;
        markSprite[17].spriteName = ClassNameBRONZE_B;
        markSprite[18].spriteName = ClassNameBRONZE_C;

        markSprite[19].spriteName = ClassNameIRON;

        // MakePixelPerfect runs after every sprite name is set, so each mark takes the native size
        // of its new sprite.
        for (int i = 0; i < markSprite.Length; ++i)
        {
            markSprite[i].MakePixelPerfect();
        }
    }
}
