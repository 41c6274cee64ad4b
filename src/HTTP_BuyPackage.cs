/*
 * Reads a reply reporting a package type, remaining gold and trophies, and mission ids; Parse
 * stores the JSON, and each getter looks up its key by eType member name on every call.
 */
using UnityEngine;

public class HTTP_BuyPackage : HTTP_Data 
{
    public enum eType
    {
        success,
        errorCode,
        token,
        packageType,
        remainGoldAmt,
        remainTrophyCnt,
        missions,
        
        Count
    }

    public HTTP_BuyPackage() {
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

    public int packageType 
    {
        get
        {
            return _getIntegerData(eType.packageType.ToString());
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
            // A null array yields 0; otherwise missions is fetched a second time for its Length.
            if(missions == null)
                return 0;

            return missions.Length;
        }
    }

    public bool Parse(JSONObject reader) 
    {
        // Null returns false before jsonData is touched, so an earlier reply stays readable.
        if (reader == null)
            return false;

        bool main = true;
        jsonData = reader;
        
        // The order matters here: success reads jsonData, so jsonData must be assigned first.
        if ( !success) 
            main = false;

        return main;
    }

    public void PrintData () 
    {
    }
}
