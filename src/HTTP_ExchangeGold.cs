/*
 * Reads a reply giving remaining gold and remaining trophies, plus success and errorCode; both
 * balances are read as long from the stored jsonData.
 */
using UnityEngine;

public class HTTP_ExchangeGold : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        remainGoldAmt,
        remainTrophyCnt,

        Count
    };

    public HTTP_ExchangeGold() {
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

    public long remainGoldAmt
    {
        get
        {
            return _getLongData(eType.remainGoldAmt.ToString());
        }
    }

    public long remainTrophyCnt 
    {
        get
        {
            return _getLongData(eType.remainTrophyCnt.ToString());
        }
    }

    public bool Parse(JSONObject reader)
    {
        bool main = true;

        // Stored before success is checked, because the success getter reads jsonData; the reply
        // is kept whatever the result.
        jsonData = reader;

        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
