using UnityEngine;

public class HTTP_BuyUseItem : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        missions,
        
        Count
    };

    public HTTP_BuyUseItem() {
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

    public int[] missions
    {
        get
        {
            return _getIntArrayData(eType.missions.ToString());
        }
    }

    /// <summary>
    /// Zero when the reply has no missions array.
    /// </summary>
    public int missionsCount
    {
        get
        {
            if(missions == null)
                return 0;

            return missions.Length;
        }
    }
    
    /// <summary>
    /// Returns false for a null reader without touching jsonData.
    /// </summary>
    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;
        bool main = true;

        jsonData = reader;

        // A parsed reply returns true whatever its success; the handlers check success and send
        // the fail message with the error code.

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
