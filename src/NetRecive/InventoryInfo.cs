/*
 * Reads the bag status reply as two top-level ints, the slot count and the equip slot count, keyed
 * by eType names.
 */
namespace NetRecive
{
    public class InventoryInfo : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            // [lastModified] パラメータは無視する.

            inventorySpaceCnt,         // バッグスロット数.
            equipItemCnt,          // バッグ装備スロット数.

            /// <summary>
            /// Neither property reads MaxCount as a key; it follows the two members that are used.
            /// </summary>
            MaxCount,
        };

        // コンストラクタ.
        public InventoryInfo()
        {
        }

        // バッグスロット数.
        public int inventorySpaceCnt
        {
            get
            {
                return jsonData.GetInt( InventoryInfo.eType.inventorySpaceCnt.ToString() );
            }
        }

        // バッグ装備スロット数.
        public int equipItemCnt
        {
            get
            {
                return jsonData.GetInt( InventoryInfo.eType.equipItemCnt.ToString() );
            }
        }


    }
}
