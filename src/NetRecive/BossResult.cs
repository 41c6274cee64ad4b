/*
 * Reads the reply to a boss round report. The top-level fields are the star reward flag, a reward
 * item group, code and quantity, an equipment item with name, grade and two options, and a
 * promotion flag. The "bossWinInfo" array holds each boss's current points and mission unlock
 * flag. Every enum name except Count is used as a JSON key, and the array getters return 0 or
 * false when the index fails ValidBossInfoIndex.
 */
using UnityEngine;

namespace NetRecive
{
    public class BossResult : NetReciveData
    {
        public enum eType
        {
            starRewardFlag = 0,
            itemGroup,

            itemCode,
            qty,
            
            equipItemNo,
            equipItemName,
            grade,
            optionNo1,
            optionNo2,

            bossWinInfo,
            curPoint,
            unlockMissionFlag,

            promotionFlag,
            Count
        }

        public BossResult()
        {
        }

        public bool starRewardFlag
        {
            get
            {
                return jsonData.GetBoolean(eType.starRewardFlag.ToString());
            }
        }

        public int itemGroup
        {
            get
            {
                return jsonData.GetInt(eType.itemGroup.ToString());
            }
        }

        public int itemCode
        {
             get
             {
                 return jsonData.GetInt(eType.itemCode.ToString());
             }
         }

        public int qty
        {
            get
            {
                return jsonData.GetInt(eType.qty.ToString());
            }
        }


            /// <summary>
            /// The equipment fields are read from the same top-level object as the item fields
            /// above, not from a nested one. The grade comes back as a string, while the two
            /// options are ints.
            /// </summary>
            public int equipItemNo
            {
                get
                {
                    return jsonData.GetInt(eType.equipItemNo.ToString());
                }
            }

            public string equipItemName
            {
                get
                {
                    return jsonData.GetString(eType.equipItemName.ToString());
                }
            }

            public string grade
            {
                 get
                 {
                     return jsonData.GetString(eType.grade.ToString());
                 }
             }

             public int optionNo1
             {
                 get
                 {
                     return jsonData.GetInt(eType.optionNo1.ToString());
                 }
             }

             public int optionNo2
             {
                 get
                 {
                     return jsonData.GetInt(eType.optionNo2.ToString());
                 }
             }


        public JSONObject[] bossWinInfo
        {
            get
            {
                return jsonData.GetJSONArray(eType.bossWinInfo.ToString());
            }
        }

        public int bossWinInfoCount
        {
            get
            {
                // A null array counts as zero entries, so a loop up to this count never calls the
                // per-boss getters on a missing array.
                if (bossWinInfo == null)
                    return 0;

                return bossWinInfo.Length;
            }
        }

        /// <summary>
        /// Entries are addressed by array position, not by bossType. With three entries, index 2
        /// reads the third, and index 3 returns 0 after a warning.
        /// </summary>
        public int GetCurPoint(int _nIndex)
        {
            if (!ValidBossInfoIndex(_nIndex))
                return 0;

            return bossWinInfo[_nIndex].GetInt(eType.curPoint.ToString());
        }

        public bool GetUnlockMissionFlag(int _nIndex)
        {
            if (!ValidBossInfoIndex(_nIndex))
                return false;

            return bossWinInfo[_nIndex].GetBoolean(eType.unlockMissionFlag.ToString());                    
        }

        protected bool ValidBossInfoIndex(int _index)
        {
            // Any index equal to or above the array length is rejected with a warning.
            if (bossWinInfo.Length <= _index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }
        public bool promotionFlag
        {
            get
            {
                return jsonData.GetBoolean(eType.promotionFlag.ToString());
            }
        }
    }
}
