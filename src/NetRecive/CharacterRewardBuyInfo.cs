/*
 * Reads the list of buyable characters. Each indexed getter fetches characterRewardList again and
 * reads one key from the element at that index.
 */
using UnityEngine;

namespace NetRecive
{
	public class CharacterRewardBuyInfo : NetReciveData
	{ 
        public JSONObject[] characterRewardList
        {
            get { return this.jsonData.GetJSONArray(eType.characterRewardList.ToString()); }
        }

        public int getCharacterNo(int index)
        {
            // There is no bounds or null check here, so the index must be below the array length.
            // The stored number is one-based, so 1 becomes 0.
            return characterRewardList[index].GetInt(eType.characterNo.ToString()) - 1;
        }

        public string getCharacterName(int index)
        {
            return characterRewardList[index].GetString(eType.characterName.ToString());
        }

        public int getBuy_trophy_cnt(int index)
        {
            return characterRewardList[index].GetInt(eType.Buy_trophy_cnt.ToString());
        }

        /// <summary>
        /// characterName is an alias that returns getCharacterName's result.
        /// </summary>
        public string characterName(int index)
        {
            return getCharacterName(index);
        }

		public CharacterRewardBuyInfo()
		{
		}

		public enum eType
		{
            characterRewardList,
            characterNo,
            characterName,
            Buy_trophy_cnt,
			MAXCOUNT,
		}
	}
}
