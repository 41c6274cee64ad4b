/*
 * Reads the car list reply, a "cars" array whose entries hold car numbers.
 */
using UnityEngine;

namespace NetRecive
{
    public class CarOpenSpec : NetReciveData
    {
        public enum eType
        {
            cars = 0,
            carNo,
            
            Count
        }

        public CarOpenSpec()
        {
        }

        public JSONObject[] cars
        {
            get
            {
                return jsonData.GetJSONArray(eType.cars.ToString());
            }
        }

        public int GetCarNo(int _index)
        {
            // Shifted to zero-based, so a carNo of 1 becomes 0.
            return cars[_index].GetInt(eType.carNo.ToString()) - 1;
        }
    }
}
