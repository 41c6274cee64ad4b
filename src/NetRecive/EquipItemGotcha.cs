/*
 * Reads the draw reply: the drawn item's key, number, name, type value, grade and two option
 * numbers, plus the remaining gold and trophy counts.
 */
using UnityEngine;

namespace NetRecive
{
	public class EquipItemGotcha : NetReciveData
	{ 
        public string equipItemNoKey
        {
            get { return this.jsonData.GetString(eType.equipItemNoKey.ToString()); }
        }

        public int equipItemNo
        {
            get { return this.jsonData.GetInt(eType.equipItemNo.ToString()); }
        }

        /// <summary>
        /// Property names and keys differ in places: itemName reads the equipItemName key and Grade
        /// reads grade. Renaming a property leaves the wire key alone, but renaming an enum member
        /// changes it.
        /// </summary>
        public string itemName
        {
            get { return this.jsonData.GetString(eType.equipItemName.ToString()); }
        }

        public int typeIvalue
        {
            get { return this.jsonData.GetInt(eType.typeIvalue.ToString()); }
        }

        public string Grade
        {
            get { return this.jsonData.GetString(eType.grade.ToString()); }
        }

        public int optionNo1
        {
            get { return this.jsonData.GetInt(eType.optionNo1.ToString()); }
        }

        public int optionNo2
        {
            get { return this.jsonData.GetInt(eType.optionNo2.ToString()); }
        }

        /// <summary>
        /// No value is shifted, so equipItemNo and the option numbers come back exactly as the
        /// server sent them.
        /// </summary>
        public int remainGoldAmt
        {
            get { return this.jsonData.GetInt(eType.remainGoldAmt.ToString()); }
        }

        public int remainTrophyCnt
        {
            get { return this.jsonData.GetInt(eType.remainTrophyCnt.ToString()); }
        }

		public enum eType
		{
			equipItemNoKey,
            equipItemNo,
            equipItemName,
            typeIvalue,
            grade,
            optionNo1,
            optionNo2,
            remainGoldAmt,
            remainTrophyCnt,

			MaxCount,
		}
	}
}
