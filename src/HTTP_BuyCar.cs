/*
 * Reads a reply that reports remaining gold, a car sequence number, a skill number, a boss type
 * and a list of mission ids, each looked up in the stored jsonData by eType member name.
 */
using UnityEngine;

public class HTTP_BuyCar : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        missions,
        remainGoldAmt,
        carSeq,
        skillNo,
        bossType,

        Count
    };

    public HTTP_BuyCar() {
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
    
    public long carSeq
    {
        get
        {
            return _getLongData(eType.carSeq.ToString());
        }
    }       

    public int skillNo
    {
        get
        {
            return _getIntegerData(eType.skillNo.ToString());
        }
    }

    public int bossType
    {
        get
        {
            // The stored value is shifted down by one, so 1 becomes 0 and 3 becomes 2.
            return (_getIntegerData(eType.bossType.ToString()) - 1 );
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
            // A null array counts as zero missions; otherwise missions is read a second time to
            // get Length.
            if(missions == null)
                return 0;

            return missions.Length;
        }
    }

    public bool Parse(JSONObject reader)
    {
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
