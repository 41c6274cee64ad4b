/*
 * Reads the inventory purchase reply: the inventory space count and the remaining trophy count.
 * Each is looked up under its enum member's name exactly as written, including the key spelling
 * "invetorySpaceCnt".
 */
using UnityEngine;

namespace NetRecive
{
    public class BuyInventory : NetReciveData
    {
        public enum eType
        {
            invetorySpaceCnt = 0,
            remainTrophyCnt,

            MaxCount
        }

        public BuyInventory()
        {
        }

        public int invetorySpaceCnt
        {
            get
            {
                return jsonData.GetInt(eType.invetorySpaceCnt.ToString());
            }
        }


        public int remainTrophyCnt
        {
            get
            {
                return jsonData.GetInt(eType.remainTrophyCnt.ToString());
            }
        }
    }
}
