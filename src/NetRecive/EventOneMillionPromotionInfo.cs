/*
 * Reads the promotion reply's rewardType integer, unshifted, by the enum member's name.
 */
using UnityEngine;

namespace NetRecive
{
    public class EventOneMillionPromotionInfo : NetReciveData
    { 
        public int rewardType
        {
            get { return this.jsonData.GetInt(eType.rewardType.ToString()); }
        }

        public enum eType
        {
            rewardType,
            Count,
        }
    }
}
