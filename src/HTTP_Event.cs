/*
 * Reads a reply that reports the remaining gold amount alongside the success flag and error code,
 * keyed by eType member names.
 */
using UnityEngine;


public class HTTP_Event : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        remainGoldAmt,
        Count
    };

    public HTTP_Event() {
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

    public bool Parse(JSONObject reader)
    {
        // A null reader returns false; otherwise jsonData is replaced and the result is the
        // reply's success flag, so remainGoldAmt can still be read after a failure.
        if (reader == null)
            return false;
        bool main = true;

        jsonData = reader;

        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
