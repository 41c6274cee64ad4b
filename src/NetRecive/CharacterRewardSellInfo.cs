/*
 * Reads the caller's sellable characters from myCharacterSellList. Each getter fetches the array
 * again and reads one key from the element at the index, so the array must be present and the
 * index inside it.
 */
using UnityEngine;

namespace NetRecive
{
    public class CharacterRewardSellInfo : NetReciveData
    {
        public JSONObject[] myCharacterSellList
        {
            get { return this.jsonData.GetJSONArray(eType.myCharacterSellList.ToString()); }
        }

        public int getCharacterNo(int index)
        {
            // Only characterNo is shifted, so server value 1 becomes client 0. All trophy counts
            // are read unchanged.
            return myCharacterSellList[index].GetInt(eType.characterNo.ToString()) - 1;
        }

        public string getCharacterName(int index)
        {
            return myCharacterSellList[index].GetString(eType.characterName.ToString());
        }

        public int getFixed_sell_trophy_cnt(int index)
        {
            return myCharacterSellList[index].GetInt(eType.fixed_sell_trophy_cnt.ToString());
        }

        /// <summary>
        /// reward_sell_trophy_cnt and sell_reward_trophy_cnt are two distinct keys. Each getter
        /// reads the key spelled by the enum member it names.
        /// </summary>
        public int getReward_sell_trophy_cnt(int index)
        {
            return myCharacterSellList[index].GetInt(eType.reward_sell_trophy_cnt.ToString());
        }

        public int getSell_reward_trophy_cnt(int index)
        {
            return myCharacterSellList[index].GetInt(eType.sell_reward_trophy_cnt.ToString());
        }

        public int getCur_trophy_cnt(int index)
        {
            return myCharacterSellList[index].GetInt(eType.cur_trophy_cnt.ToString());
        }

        public string characterName(int index)
        {
            return getCharacterName(index);
        }

        public enum eType
        {
            myCharacterSellList,
            characterNo,
            characterName,
            fixed_sell_trophy_cnt,
            sell_reward_trophy_cnt,
            reward_sell_trophy_cnt,
            cur_trophy_cnt,
            MAXCOUNT,
        }
    }
}
