/*
 * Reads the race start reply: scalar values, a missions integer array and an items array. Each
 * items element holds an item code, a count and two booleans. The indexed item getters share
 * IsValidIndex, so a missing array or an index at or past the end yields 0 or false instead of
 * indexing.
 */
using UnityEngine;

namespace NetRecive
{
    public class GameStart : NetReciveData
    {
        #region [[ Serialize Members ]]
        public long velocity
        {
            // velocity reads the raceValue key, not a key named velocity.
            get { return this.jsonData.GetLong(eType.raceValue.ToString()); }
        }

        /// <summary>
        /// The player's member number and the session key of this race, as the server hands them
        /// out at game start.
        /// </summary>
        public long memberNo
        {
            get { return this.jsonData.GetLong(eType.memberNo.ToString()); }
        }

        public string sessionKey
        {
            get { return this.jsonData.GetString(eType.sessionKey.ToString()); }
        }

        public int starCount
        {
            get { return this.jsonData.GetInt(eType.starCount.ToString()); }
        }

        public int starPercent
        {
            get { return this.jsonData.GetInt(eType.starPercent.ToString()); }
        }

        public int[] missions
        {
            get { return this.jsonData.GetIntArray(eType.missions.ToString()); }
        }

        public JSONObject[] items
        {
            get { return this.jsonData.GetJSONArray(eType.items.ToString()); }
        }

        public int iCount
        {
            get
            {
                // A missing items array counts as 0 items.
                if (this.items == null)
                    return 0;
                return this.items.Length;
            }
        }

        public int getItemCode(int index)
        {
            if (false == IsValidIndex(index))
                return 0;
            
            return this.items[index].GetInt(eType.itemCode.ToString());
        }

        public int getItemCount(int index)
        {
            if (false == IsValidIndex(index))
                return 0;
            
            return this.items[index].GetInt(eType.itemCount.ToString());
        }

        public bool getAutoUse(int index)
        {
            if (false == IsValidIndex(index))
                return false;

            return this.items[index].GetBoolean(eType.autoUse.ToString());
        }

        public bool getUsed(int iIndex)
        {
            if (false == IsValidIndex(iIndex))
                return false;

            return this.items[iIndex].GetBoolean(eType.used.ToString());
        }
        #endregion

        /// <summary>
        /// Returns false when items is null or the index is not below its length. For example, with
        /// 3 items, index 3 fails, so getItemCode returns 0 and getAutoUse returns false.
        /// </summary>
        protected bool IsValidIndex(int index)
        {
            if (this.items == null)
                return false;

            if (this.items.Length <= index)
                return false;

            return true;
        }

        public enum eType
        {
            raceValue,
            items,
            itemCode,
            itemCount,
            autoUse,
            used,
            starCount,
            starPercent,
            missions,
            memberNo,
            sessionKey,
            MaxCount,

        }
    }
}
