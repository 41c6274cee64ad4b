/*
 * Reads the random driver purchase reply: the drawn character number, the remaining gold and the
 * gold needed to buy again.
 */
using UnityEngine;

namespace NetRecive
{
    public class BuyRandomDriver : NetReciveData
    {
        public enum eType
        {
            characterNo = 0,
            remainGoldAmt,
            rebuyGoldAmt,

            MaxCount
        }

        public BuyRandomDriver()
        {
        }

        public long characterNo
        {
            get
            {
                // Read as an int and shifted to zero-based, so a characterNo of 1 becomes 0; the
                // result is then widened to long.
                return jsonData.GetInt(eType.characterNo.ToString()) - 1;
            }
        }

        public long remainGoldAmt
        {
            get
            {
                return jsonData.GetLong(eType.remainGoldAmt.ToString());
            }
        }

        public long rebuyGoldAmt
        {
            get
            {
                return jsonData.GetLong(eType.rebuyGoldAmt.ToString());
            }
        }
    }
}
