/*
 * Reads a reply carrying a notice text and a notice URL besides the success flag and error code;
 * Parse stores the JSON, and the string getters read it by eType member names.
 */
using UnityEngine;

public class HTTP_CheckNotice : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        notice,
        noticeUrl,
        
        Count
    };

    public HTTP_CheckNotice() {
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

    public string notice
    {
        get
        {
            return _getStringData(eType.notice.ToString());
        }
    }

    public string noticeUrl
    {
        get
        {
            return _getStringData(eType.noticeUrl.ToString());
        }
    }

    public bool Parse(JSONObject reader)
    {
        bool main = true;

        // The reply is stored even when success is false, so notice and noticeUrl stay readable.
        jsonData = reader;  

        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
