/*
 * Reads the package purchase reply, using enum member names as JSON keys. It gives the package
 * type as an int, remaining gold and trophies as longs, and an int array of missions.
 */
using UnityEngine;

namespace NetRecive
{
    /// <summary>
    /// 패키지 구매
    /// </summary>
    public class BuyPackage : NetReciveData
    {

        public enum eType
        {
            packageType,
            remainGoldAmt,
            remainTrophyCnt,
            missions,
            
            MaxCount            
        }

        public BuyPackage()
        {
        }


        public int packageType
        {
            get
            {
                return jsonData.GetInt(eType.packageType.ToString());
            }
        }

        public long remainGoldAmt
        {
            get
            {
                return jsonData.GetLong(eType.remainGoldAmt.ToString());
            }
        }

        public long remainTrophyCnt
        {
            get
            {
                return jsonData.GetLong(eType.remainTrophyCnt.ToString());
            }
        }

        public int[] missions
        {
            get
            {
                return jsonData.GetIntArray(eType.missions.ToString());
            }
        }

        public int missionsLen
        {
            get {
                // A missing missions array gives a length of 0 rather than an exception, so
                // callers can loop to missionsLen without their own null check.
                if (missions == null)
                    return 0;

                return missions.Length;
            }
        }

    }
}
