/*
 * Reads the boss information reply: a top-level hidden boss point and a "bosses" array whose
 * entries carry a boss type and a point. Enum names are used as JSON keys, MaxCount is never read,
 * and the per-boss getters return 0 when the index is out of range.
 */
using UnityEngine;

namespace NetRecive
{
    public class BossInfo : NetReciveData
    {
        public enum eType
        {
            hiddenBossPoint = 0,
            bosses,

            bossType,
            point,

            MaxCount,
        }

        public BossInfo()
        {
        }

        public int hiddenBossPoint
        {
            get
            {
                return jsonData.GetInt(eType.hiddenBossPoint.ToString());
            }
        }

        public JSONObject[] bosses
        {
            get
            {
                return jsonData.GetJSONArray(eType.bosses.ToString());
            }
        }

        public int bossListCount
        {
            get
            {
                // A missing array counts as zero bosses, so loops bounded by this count never
                // reach the getters.
                if (bosses == null)
                    return 0;

                return bosses.Length;
            }
        }

        protected bool ValidIndex(int _index)
        {
            // Example: with 3 bosses, index 2 is read, while index 3 logs a warning and makes the
            // getters return 0.
            if (bosses.Length <= _index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }

        public int GetBossType(int _nIndex)
        {
            if (!ValidIndex(_nIndex))
                return 0;

            return bosses[_nIndex].GetInt(eType.bossType.ToString());
        }

        public int GetPoint(int _nIndex)
        {
            if (!ValidIndex(_nIndex))
                return 0;

            return bosses[_nIndex].GetInt(eType.point.ToString());
        }        
    }
}
