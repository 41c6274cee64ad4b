/*
 * Reads the caller's award record reply. rank_num and ivalue are plain integers looked up by their
 * enum names, with no index shift.
 */
using UnityEngine;

namespace NetRecive
{
	public class ChaChaRewardEvent : NetReciveData
	{ 
        public int rank_num
        {
            get { return this.jsonData.GetInt(eType.rank_num.ToString()); }
        }

        public int ivalue
        {
            get { return this.jsonData.GetInt(eType.ivalue.ToString()); }
        }

        public ChaChaRewardEvent()
		{
		}

		public enum eType
		{
            rank_num,
            ivalue,

			MAXCOUNT,
		}
	}
}
