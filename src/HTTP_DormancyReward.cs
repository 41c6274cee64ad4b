/*
 * Maps a reward choice to the code string sent to the server, and reads the reply, which carries a
 * car sequence number besides success and errorCode.
 */
using UnityEngine;

public class HTTP_DormancyReward : HTTP_Data {
    public enum eType
    {
        success,
        errorCode,
        token,
        carSeq,
        
        Count
    };

    public HTTP_DormancyReward() {
    }

    /// <summary>
    /// Static, so it can be used before any reply exists; Car maps to "001", Gold maps to "002",
    /// and any other value maps to string.Empty.
    /// </summary>
    public static string DormancyRewardTypeToServer( CRSystem.eDormancyRewardType eType )
    {
        switch( eType )
        {
        case CRSystem.eDormancyRewardType.Car:
            return "001";
        case CRSystem.eDormancyRewardType.Gold:
            return "002";
        }
        
        return string.Empty;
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

    public long carSeq
    {
        get
        {
            return _getLongData(eType.carSeq.ToString());
        }
    }

    public bool Parse(JSONObject reader)
    {
        // The result mirrors success once the reply is stored.
        bool result = true;
        jsonData = reader;
        
        if(!success)
            result = false;
        
        return result;
    }

    public void PrintData ()
    {

    }
}
