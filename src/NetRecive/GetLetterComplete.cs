/*
 * Reads the letter status reply. complateValue is read by that exact spelling, so the enum member
 * must keep it.
 */
using UnityEngine;

namespace NetRecive
{
	public class GetLetterComplete : NetReciveData
	{ 
		public int complateValue
		{
            get { return this.jsonData.GetInt(eType.complateValue.ToString()); }
		}
		public GetLetterComplete()
        {
        }
        public enum eType
        {
            complateValue,
            MaxCount,
        }
    }
}
