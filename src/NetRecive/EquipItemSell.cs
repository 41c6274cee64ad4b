/*
 * Reads the sell reply, which carries only remainGoldAmt, read as an int under its enum name.
 */
using UnityEngine;

namespace NetRecive
{
	public class EquipItemSell : NetReciveData
	{
        public int remainGoldAmt
        {
            get { return this.jsonData.GetInt(eType.remainGoldAmt.ToString()); }
        }
        
        public enum eType
		{
            remainGoldAmt,
            MaxCount,
		}
	}
}
