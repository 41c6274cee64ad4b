/*
 * Reads the shop item purchase reply: the toolbox item number, the gold for buying again and the
 * remaining gold.
 */
using UnityEngine;

namespace NetRecive
{
    public class BuyShopItem : NetReciveData
    {
        public enum eType
        {
            toolboxItemNo = 0,
            rebuyGoldAmt,
            remainGoldAmt,
            
            MaxCount
        }

        public BuyShopItem()
        {
        }

        public int toolboxItemNo
        {
            get
            {
                return jsonData.GetInt(eType.toolboxItemNo.ToString());
            }
        }

        public int rebuyGoldAmt
        {
            get
            {
                // Read as an int, while remainGoldAmt below is read as a long.
                return jsonData.GetInt(eType.rebuyGoldAmt.ToString());
            }
        }

        public long remainGoldAmt
        {
            get
            {
                return jsonData.GetLong(eType.remainGoldAmt.ToString());
            }
        }
    }
}
