/*
 * Reads a reply reporting remaining trophies, an enough flag and mission ids; Parse stores the
 * JSON in jsonData, and every getter reads its key, named after an eType member, on each access.
 */
using UnityEngine;

public class HTTP_BuyCharacter : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        missions,
        remainTrophyCnt,
        enough,

        Count
    };

    public HTTP_BuyCharacter() {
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

    public long remainTrophyCnt
    {
        get
        {
            return _getLongData(eType.remainTrophyCnt.ToString());
        }
    }

    /// <summary>
    /// False when the gems or gold do not cover the price.
    /// </summary>
    public bool enough
    {
        get
        {
            return _getBoolData(eType.enough.ToString());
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
            // Returns 0 for a null array, so callers can loop up to missionsCount without their
            // own null check.
            if(missions == null)
                return 0;

            return missions.Length;
        }
    }

    public bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;
        bool main = true;

        jsonData = reader;

        // A false success still leaves the reply stored, so enough and errorCode stay readable
        // after a false return.
        if ( !success )
            main = false;

        return main;
    } // Parse()

    public void PrintData ()
    {
    }
}
