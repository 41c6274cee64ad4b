/*
 * Reads the attendance reward list reply. Each enum member's name doubles as a JSON key: the first
 * names the array, and the others name fields of each array entry. The three getters return -1
 * instead of reading when the index fails ValidIndex.
 */
using UnityEngine;

namespace NetRecive
{
    public class AttendListInfo : NetReciveData
    {
        public enum eType
        {
            AttendRewardList = 0,
            attend_ivalue,
            attend_reward_type,
            attend_reward_cnt,
        }

        public AttendListInfo()
        {
        }

        public JSONObject[] listAttendList
        {
            get
            {
                // Looked up again from jsonData on every access, including each call inside the
                // getters and ValidIndex; nothing is cached.
                return jsonData.GetJSONArray(eType.AttendRewardList.ToString());
            }
        }

        public int GetAttend_ivalue(int _nIndex)
        {
            if (!ValidIndex(_nIndex))
                return -1;

            return listAttendList[_nIndex].GetInt(eType.attend_ivalue.ToString());
        }

        public int GetAttend_reward_type(int _nIndex)
        {
            if (!ValidIndex(_nIndex))
                return -1;

            return listAttendList[_nIndex].GetInt(eType.attend_reward_type.ToString());
        }

        public int GetAttend_reward_cnt(int _nIndex)
        {
            if (!ValidIndex(_nIndex))
                return -1;

            return listAttendList[_nIndex].GetInt(eType.attend_reward_cnt.ToString());
        }
        protected bool ValidIndex(int _index)
        {
            // Rejects an index at or past the end: with 5 entries, index 5 logs a warning and
            // returns false.
            if (listAttendList.Length <= _index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }

    }
}
