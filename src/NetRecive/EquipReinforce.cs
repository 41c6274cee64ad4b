/*
 * Reads the reinforce reply: the reinforceFlag boolean and five integers, each looked up by its
 * enum name on every access with no shift applied.
 */
using UnityEngine;

namespace NetRecive
{
    public class EquipReinforce : NetReciveData
    {
        public int reinforcePercent
        {
            get { return this.jsonData.GetInt(eType.reinforcePercent.ToString()); }
        }

        public int reinforceCost
        {
            get { return this.jsonData.GetInt(eType.reinforceCost.ToString()); }
        }

        public bool reinforceFlag
        {
            get { return this.jsonData.GetBoolean(eType.reinforceFlag.ToString()); }
        }

        public int reinforceLevel
        {
            get { return this.jsonData.GetInt(eType.reinforceLevel.ToString()); }
        }

        public int remainGoldAmt
        {
            get { return this.jsonData.GetInt(eType.remainGoldAmt.ToString()); }
        }

        public int optionNo1
        {
            get { return this.jsonData.GetInt(eType.optionNo1.ToString()); }
        }

        public enum eType
        {
            reinforcePercent,
            reinforceCost,
            reinforceFlag,
            reinforceLevel,
            remainGoldAmt,
            optionNo1,
            /// <summary>
            /// MaxCount follows the six keys, so its value is 6.
            /// </summary>
            MaxCount,
        }
    }
}
