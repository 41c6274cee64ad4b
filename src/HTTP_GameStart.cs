/*
 * Reads a reply with a race value, mission ids and an items array whose entries each hold an item
 * code, an item count and autoUse and used flags. The per-item getters take an index into that
 * array, read it again from jsonData on every call, and return a fallback value for an index
 * outside it. Parse stores the JSON and reports the success flag.
 */
using UnityEngine;

public class HTTP_GameStart : HTTP_Data {
    public enum eType
    {
        success,
        errorCode,
        token,
        raceValue,
        items,
        itemCode,
        itemCount,
        autoUse,
        used,
        missions,
        
        Count
    };

    public HTTP_GameStart () {
    }

    public bool success
    {
        get
        {
            return _getBoolData(eType.success.ToString());
        }
    }

    public string errorCode 
    {
        get
        {
            return _getStringData(eType.errorCode.ToString());
        }
    }

    public long raceValue 
    {
        get
        {
            return _getLongData(eType.raceValue.ToString());
        }
    }

    public int[] missions
    {
        get
        {
            return _getIntArrayData(eType.missions.ToString());
        }
    }

    public int missionsCount
    {
        get
        {
            if(missions == null)
                return 0;

            return missions.Length;
        }
    }

    public JSONObject[] items 
    {
        get
        {
            return _getObjectArrayData(eType.items.ToString());
        }
    }

    public int itemsCount
    {
        get
        {
            // A null array counts as 0, so loops up to itemsCount run zero times when there is no
            // array.
            if(items != null)
                return items.Length;
            return 0;
        }
    }

    public int itemCode(int index) 
    {
        // Takes one snapshot of items for both the check and the read; an index of -1 or of
        // itemsCount logs a warning and returns -1, which callers must tell apart from a real
        // code.
        JSONObject[] main = items;
        if(index < 0 || index >= main.Length) {
            Debug.LogWarning("[HTTP_GameStart] OverFlow ItemCode index : " + index);
            return -1;
        }

        return main[index].GetInt(eType.itemCode.ToString());
    }

    public int itemCount(int index) 
    {
        JSONObject[] main = items;
        if(index < 0 || index >= main.Length) {
            Debug.LogWarning("[HTTP_GameStart] OverFlow ItemCode index : " + index);
            return -1;
        }

        return main[index].GetInt(eType.itemCount.ToString());
    }

    public bool autoUse(int index)
    {
        // An out-of-range index returns false, the same as a stored false, so check the index
        // against itemsCount first.
        JSONObject[] main = items;
        if(index < 0 || index >= main.Length) {
            Debug.LogWarning("[HTTP_GameStart] OverFlow ItemCode index : " + index);
            return false;
        }

        return main[index].GetBoolean(eType.autoUse.ToString());
    }

    public bool used(int index)
    {
        JSONObject[] main = items;
        if(index < 0 || index >= main.Length) {
            Debug.LogWarning("[HTTP_GameStart] OverFlow ItemCode index : " + index);
            return false;
        }

        return main[index].GetBoolean(eType.used.ToString());
    }

    public bool Parse(JSONObject reader) 
    {
        if (reader == null)
            return false;

        bool main = true;
        jsonData = reader;

        if ( !success ) 
            main = false;

        return main;
    }

    public void PrintData () 
    {
    }
}
