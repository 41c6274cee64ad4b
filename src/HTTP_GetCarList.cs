/*
 * Reads a reply holding a cars array whose elements are JSON objects of per-car fields. The
 * per-car getters take an index, check it against carsCount, fetch the array again from jsonData
 * and return a fallback value when the index is out of range. carNo and the three numeric stats
 * come back shifted down by one.
 */
using UnityEngine;

public class HTTP_GetCarList : HTTP_Data {
    public enum eType
    { 
        success,
        errorCode,
        token,
        cars,
        carSeq,
        carNo,
        carClass,
        carAccel,
        carSpeed,
        carFuleCost,
        isSelected,
            
        Count
    };

    public HTTP_GetCarList()  
    {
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

    public int carsCount
    {
        get
        {
            // carsCount is 0 when there is no array, so every index fails the checks below and
            // returns its fallback.
            if(cars != null)
                return cars.Length;

            return 0;
        }
    }

    public JSONObject[] cars
    {
        get
        {
            // Uses jsonData.GetJSONArray directly, so Parse must have stored a reply first; each
            // access fetches the array again.
            return jsonData.GetJSONArray(eType.cars.ToString());
        }
    }

    public long carSeq(int index)
    {
        if(index < 0 || index >= carsCount) {
            Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
            // Out of range gives 0 here, not the -1 used by the int getters.
            return 0;
        }

        return cars[index].GetLong(eType.carSeq.ToString());
    }

    public int carNo(int index)
    {
        if(index < 0 || index >= carsCount) {
            Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
            return -1;
        }

        // Shifted down by one, so a stored carNo of 1 becomes 0 and 5 becomes 4; an out-of-range
        // index also yields -1, as a stored 0 would.
        return cars[index].GetInt(eType.carNo.ToString()) - 1;
    }

    public string carClass(int index)
    {
        if(index < 0 || index >= carsCount) {
            Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
            return string.Empty;
        }

        return cars[index].GetString(eType.carClass.ToString());
    }

    public int carAccel(int index)
    {
        if(index < 0 || index >= carsCount) {
            Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
            return -1;
        }

        // -1 은 보정값.
        return cars[index].GetInt(eType.carAccel.ToString())-1;
    }

    public int carSpeed(int index)
    {
        if(index < 0 || index >= carsCount) {
            Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
            return -1;
        }

        // -1 은 보정값.
        return cars[index].GetInt(eType.carSpeed.ToString()) - 1;
    }

    /// <summary>
    /// As with carAccel and carSpeed, a stored 0 and an out-of-range index both produce -1.
    /// </summary>
    public int carFuleCost(int index)
    {
        if(index < 0 || index >= carsCount) {
            Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
            return -1;
        }

        // -1 은 보정값.
        return cars[index].GetInt(eType.carFuleCost.ToString()) - 1;
    }

    public bool isSelected(int index)
    {
        if(index < 0 || index >= carsCount) {
            Debug.LogWarning("[HTTP_GetCarList] OverFlow Cars index : " + index);
            return false;
        }
        
        return cars[index].GetBoolean(eType.isSelected.ToString());
    }

    public bool Parse(JSONObject reader)
    {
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
        // Logs the raw reply only when the debug-log switch on Glocalization.instance.spec is set;
        // otherwise it does nothing.
        if(Glocalization.instance.spec.isDebugLog) {
            Debug.Log(ToString() +" RecvData : "+ jsonData.ToString());
        }
    }
}
