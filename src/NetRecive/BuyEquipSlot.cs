/*
 * Reads the equipment slot purchase reply, whose only field is the remaining trophy count, looked
 * up under the enum member's name.
 */
using UnityEngine;

namespace NetRecive
{
    public class BuyEquipSlot : NetReciveData
    {
        public enum eType
        {
            remainTrophyCnt = 0,
            MaxCount
        }

        public BuyEquipSlot()
        {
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
