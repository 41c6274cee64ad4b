/*
 * Reads a reply holding a presents array. Each present object carries presentSeq, accountSeq,
 * presentType, presentQty and recvDate, read through index getters that check the index against
 * presentsCount and fetch the array again on each call. FindPresent scans the types for one code.
 */
using UnityEngine;

public class HTTP_GetGiftList : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        presents,
        presentSeq,
        accountSeq,
        presentType,
        presentQty,
        recvDate,
        
        Count
    };

    public HTTP_GetGiftList()
    {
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

    public int presentsCount
    {
        get
        {
            if(presents != null)
                return presents.Length;

            return 0;
        }
    }

    public JSONObject[] presents
    {
        get
        {
            // Taken directly from jsonData, so it is valid only after Parse has stored a reply.
            return jsonData.GetJSONArray(eType.presents.ToString());
        }
    }

    public long presentSeq(int index)
    {
        if(index < 0 || index >= presentsCount) {
            Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
            // An out-of-range index logs a warning and returns 0 for the numeric fields and
            // string.Empty for the string ones.
            return 0;
        }

        return presents[index].GetLong(eType.presentSeq.ToString());
    }

    public long accountSeq(int index)
    {
        if(index < 0 || index >= presentsCount) {
            Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
            return 0;
        }

        return presents[index].GetLong(eType.accountSeq.ToString());
    }

    public string presentType(int index)
    {
        if(index < 0 || index >= presentsCount) {
            Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
            return string.Empty;
        }

        return presents[index].GetString(eType.presentType.ToString());
    }

    public long presentQty(int index)
    {
        if(index < 0 || index >= presentsCount) {
            Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
            return 0;
        }

        return presents[index].GetLong(eType.presentQty.ToString());
    }

    public string recvDate(int index)
    {
        if(index < 0 || index >= presentsCount) {
            Debug.LogWarning("[HTTP_GetGiftList] Overflow index : " + index);
            return string.Empty;
        }

        // recvDate comes back as the raw string from the reply; nothing here parses it.
        return presents[index].GetString(eType.recvDate.ToString());
    }

    public bool FindPresent()
    {
        // Stops at the first present whose presentType equals "002"; an empty or missing list
        // returns false. Each presentType call reads presents twice, so the scan costs several
        // array lookups per element.
        for(int i = 0; i < presentsCount; i++) {
            if(presentType(i) == "002")
                return true;
        }
        return false;
    }

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;
        bool main = true;

        jsonData = reader;

        // Null returns false; otherwise the result is the reply's success flag.
        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
