/*
 * Reads the skill list reply, an array whose entries each hold a skill number, car number, level,
 * equip flag and skill type, using enum member names as keys. The getters return -1, an empty
 * string or 0 when the index fails ValidIndex. Some of them turn the raw values into client forms.
 */
using UnityEngine;

namespace NetRecive
{
    public class CarSkillList : NetReciveData
    {
        public enum eType
        {
            skillList = 0,
            skillNo,
            carNo,
            skillLevel,
            equipFlag,
            skillType,
            Count
        }

        public CarSkillList()
        {
        }
        public JSONObject[] skillList
        {
            get
            {
                return jsonData.GetJSONArray(eType.skillList.ToString());
            }
        }

        public int GetSkillNumber(int _index)
        {
            if (!ValidIndex(_index))
                return -1;
            return skillList[_index].GetInt(eType.skillNo.ToString());
        }

        public int GetCarNumber(int _index)
        {
            if (!ValidIndex(_index))
                return -1;
            // Car numbers are shifted to zero-based as in CarOpenSpec, so a carNo of 2 becomes 1.
            return skillList[_index].GetInt(eType.carNo.ToString()) - 1;
        }

        public int GetSkillLevel(int _index)
        {
            if (!ValidIndex(_index))
                return -1;
            return skillList[_index].GetInt(eType.skillLevel.ToString());
        }

        public string GetEquipFlag(int _index)
        {
            if (!ValidIndex(_index))
                return string.Empty;
            return skillList[_index].GetString(eType.equipFlag.ToString());
        }

        public bool IsEquipFlag(int _index)
        {
            string equipFlag = GetEquipFlag(_index);
            if (string.IsNullOrEmpty(equipFlag))
                return false;

            // Only the exact string "Y" counts as equipped. Anything else, including the empty
            // string returned for a bad index, gives false.
            if(equipFlag == "Y")
            {
                return true;
            }

            return false;
        }

        public int GetSkillType(int _index)
        {
            if (!ValidIndex(_index))
                return 0;

            return skillList[_index].GetInt(eType.skillType.ToString());
        }

        public SkillDefines.eSlotType GetApplySkillType(int _index)
        {
            SkillDefines.eSlotType skillType = SkillDefines.eSlotType.MaxCount;

            int nSkillType = GetSkillType(_index);
            // Type 1 maps to Origin and 2 to Addtion. Any other value, including the 0 returned
            // for a bad index, leaves MaxCount.
            if (nSkillType == 1)
            {
                skillType = SkillDefines.eSlotType.Origin;
            }
            else if (nSkillType == 2)
            {
                skillType = SkillDefines.eSlotType.Addtion;
            }
            return skillType;
        }

        protected bool ValidIndex(int _index)
        {
            if (skillList.Length <= _index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the same result as GetEquipFlag under a lower-case name.
        /// </summary>
        public string equipFlag(int _index)
        {
            return GetEquipFlag(_index);
        }
    }
}
