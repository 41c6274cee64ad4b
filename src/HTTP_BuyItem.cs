/*
 * Reads a reply giving a toolbox item number and the remaining gold, plus the success flag and
 * error code, all keyed by eType member names in jsonData.
 */
using UnityEngine;

public class HTTP_BuyItem : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        toolboxItemNo,
        remainGoldAmt,

        Count
    };

    public HTTP_BuyItem() {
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

    public int toolboxItemNo
    {
        get
        {
            return _getIntegerData(eType.toolboxItemNo.ToString());
        }
    }

    public long remainGoldAmt
    {
        get
        {
            return _getLongData(eType.remainGoldAmt.ToString());
        }
    }

    public bool Parse(JSONObject reader)
    {
        // Null input returns false and leaves any earlier reply in place.
        if (reader == null)
            return false;
        bool main = true;

        // jsonData is set before success is read, because that getter reads from it.
        jsonData = reader;

        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
