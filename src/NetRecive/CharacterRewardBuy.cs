/*
 * Reads the trade reply. characterNo is shifted back to zero-based, so a server value of 4 comes
 * out as 3, while remainTrophyCnt is read as is.
 */
using UnityEngine;

namespace NetRecive
{
	public class CharacterRewardBuy : NetReciveData
	{ 
        public int characterNo
        {
            get { return this.jsonData.GetInt(eType.characterNo.ToString()) - 1; }
        }
		public long remainTrophyCnt
		{
            get { return this.jsonData.GetLong(eType.remainTrophyCnt.ToString()); }
		}

		public CharacterRewardBuy()
		{
		}

		public enum eType
		{
			characterNo,
			remainTrophyCnt,

			MAXCOUNT,
		}
	}
}
