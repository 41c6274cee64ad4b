/*
 * Reads a reply giving remaining trophies, a car sequence number and mission ids, each looked up
 * in the stored jsonData by eType member name.
 */
using UnityEngine;

public class HTTP_BuyClass : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        missions,
        remainTrophyCnt,
        carSeq,

        Count
    };

    public HTTP_BuyClass() {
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
    
    public long carSeq
    {
        get
        {
            return _getLongData(eType.carSeq.ToString());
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
            // missions is read twice here, once for the null check and once for Length; a null
            // array counts as zero.
            if(missions == null)
                return 0;

            return missions.Length;
        }
    }

    public bool Parse(JSONObject reader)
    {
        // A null reader returns false straight away; otherwise the result mirrors the reply's
        // success flag.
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
