/*
 * Reads the equipment list reply. equipCount guards against a missing array, each indexed getter
 * reads one key from the element at that index, and the alias methods at the end forward to the
 * get-prefixed ones.
 */
using UnityEngine;

namespace NetRecive
{
	public class EquipItemListInfo : NetReciveData
	{
        public JSONObject[] equips
        {
            get { return this.jsonData.GetJSONArray(eType.equips.ToString()); }
        }

        public int equipCount
        {
            get
            {
                // A missing equips array counts as 0, so a loop bounded by equipCount runs no
                // times. The indexed getters have no such guard and need 0 <= index < equipCount.
                if (null == equips)
                    return 0;

                return this.equips.Length;
            }
        }
        
        public string getEquipItemNokey(int index)
        {
            // The key is spelled equipItemNokey, taken from the enum member's name, so it must
            // match the reply exactly.
            return equips[index].GetString(eType.equipItemNokey.ToString());
        }

        public int gotequipItemNo(int index)
        {
            // gotequipItemNo reads equipItemNo without shifting it.
            return equips[index].GetInt(eType.equipItemNo.ToString());
        }

        public int getOptionNo1(int index)
        {
            return equips[index].GetInt(eType.optionNo1.ToString());
        }
        
        public int getOptionNo2(int index)
        {
            return equips[index].GetInt(eType.optionNo2.ToString());
        }

        public int getReinforceLevel(int index)
        {
            return equips[index].GetInt(eType.reinforceLevel.ToString());
        }

        public string getEquipItemName(int index)
        {
            return equips[index].GetString(eType.equipItemName.ToString());
        }

        public int getSaleGoldAmt(int index)
        {
            return equips[index].GetInt(eType.saleGoldAmt.ToString());
        }

        public string getGrade(int index)
        {
            return equips[index].GetString(eType.grade.ToString());
        }

        public string equipItemNokey(int index)
        {
            return getEquipItemNokey(index);
        }

        public string equipItemName(int index)
        {
            return getEquipItemName(index);
        }

        public string grade(int index)
        {
            return getGrade(index);
        }

		public enum eType
		{
			equips,
            equipItemNokey,
            equipItemNo,
            optionNo1,
            optionNo2,
            reinforceLevel,
            equipItemName,
            saleGoldAmt,
            grade,

			MaxCount,
		}
	}
}
