/*
 * Reads a car upgrade reply. Each property looks up its key in the parsed JSON on every access,
 * using the eType member's name as the key string.
 */
using UnityEngine;

namespace NetRecive
{
    public class CarUpgrade : NetReciveData
    {
        public int skillNo
        {
            get { return this.jsonData.GetInt(eType.skillNo.ToString()); }
        }
        public long remainGoldAmt
        {
            get { return this.jsonData.GetLong(eType.remainGoldAmt.ToString()); }
        }
        public int[] missions
        {
            get { return this.jsonData.GetIntArray(eType.missions.ToString()); }
        }
        public enum eType
        {
            missions,
            remainGoldAmt,
            skillNo,

            /// <summary>
            /// MaxCount comes after the three keys, so its value is 3.
            /// </summary>
            MaxCount,
        }
    }
}
