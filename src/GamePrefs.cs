/*
 * Lazily created singleton that adds game-specific boolean preferences on top of GamePrefsCommon,
 * keyed by eType member names through NNPrefsUtil. On first creation it checks every base key name
 * against every game key name and logs an error for each clash. A clash matters because both enums
 * share one key space. RemoveAllKey deletes the keys of both enums from PlayerPrefs.
 */
using UnityEngine;

public class GamePrefs : GamePrefsCommon
{
    protected static GamePrefs ms_Instance = null;

    public static GamePrefs instance
    {
        get
        {
            if ( ms_Instance == null )
            {
                ms_Instance = new GamePrefs();
                // The clash check runs only once, when the singleton is first created.
                ms_Instance.CheckVaildKey();
            }
            return ms_Instance;
        }
    }

    protected enum eType
    {
        IsAllowPoneBook = 0, // 전화번호부에 접근 가능 여부.
        IsUsingFirstHiddenDriverBuyChance = 1, // 히든드라이버 첫 세번(구매 이벤트) 최초 사용기록
        MaxCount,
    }

    public bool isAllowAccessPoneBook
    {
        get
        {
            // The key is the member name string, here "IsAllowPoneBook", and a key that was never
            // set reads as false.
            return NNPrefsUtil.GetBoolean(eType.IsAllowPoneBook.ToString(), false);
        }
        set
        {
            NNPrefsUtil.SetBoolean(eType.IsAllowPoneBook.ToString(), value);
        }
    }

    public bool isUsingFirstHiddenDriverBuyChance
    {
        get
        {
            return NNPrefsUtil.GetBoolean(eType.IsUsingFirstHiddenDriverBuyChance.ToString(), false);
        }
        set
        {
            NNPrefsUtil.SetBoolean(eType.IsUsingFirstHiddenDriverBuyChance.ToString(), value);
        }
    }

    protected void CheckVaildKey()
    {
        for (int base_i = 0; base_i < (int)eBaseType.MaxCount; ++base_i)
        {
            eBaseType base_e = (eBaseType)base_i;

            for (int expend_i = 0; expend_i < (int)eType.MaxCount; ++expend_i)
            {
                eType expend_e = (eType)expend_i;

                // Names are compared because the name string is the stored key; a member named the
                // same in both enums would read and write the same preference.
                if (base_e.ToString() == expend_e.ToString())
                {
                string err_str = string.Format("GamePrefsKey clash : base key[ {0} ] expend key [ {1} ]", base_e.ToString(), expend_e.ToString());
                    Debug.LogError(err_str);
                }
            }
        }
    }
    protected void RemoveAllKey()
    {
        for (int base_i = 0; base_i < (int)eBaseType.MaxCount; ++base_i)
        {
            eBaseType base_e = (eBaseType)base_i;
            // Base keys are deleted first, then every game key in the loop below.
            PlayerPrefs.DeleteKey(base_e.ToString());
        }

        for (int expend_i = 0; expend_i < (int)eType.MaxCount; ++expend_i)
        {
            eType expend_e = (eType)expend_i;
            PlayerPrefs.DeleteKey(expend_e.ToString());
        }
    }

}
