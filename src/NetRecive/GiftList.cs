/*
 * Reads the present list reply. presentList fetches the presents array from jsonData on every
 * access, and each per-index getter reads one field of one element, returning 0 or an empty string
 * when the bounds check fails. Keys come from eType member names through ToString, so renaming a
 * member changes the JSON key that is read. _IsInvalid is the shared guard, and the lowercase
 * methods at the end forward to the Get versions.
 */
namespace NetRecive
{
    public class GiftList : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            /// <summary>
            /// presents names the top-level array; the members after it name fields inside each
            /// array element.
            /// </summary>
            presents,       // プレゼント一覧

            presentSeq,     // プレゼント連番
            accountSeq,     // 連番
            presentType,    // プレゼント種別
            presentQty,     // プレゼント数量.
            recvDate,       // 受領日

            Count,
        };

        // コンストラクタ.
        public GiftList()
        {

        }

        public JSONObject[] presentList
        {
            get
            {
                return jsonData.GetJSONArray( GiftList.eType.presents.ToString() );
            }
        }

        // 受け取りリストの数を取得.
        public int giftListNum
        {
            get
            {
                // A null presents array counts as zero gifts, so this returns 0 instead of reading
                // Length.
                if (presentList == null)
                {
                    return 0;
                }

                return presentList.Length;
            }
        }


        // プレゼント連番の取得.
        public long GetPresentSeq( int Index )
        {
            if ( !_IsInvalid( Index ) )
            {
                return 0;
            }

            // Example: with three presents, index 2 reads the last element, while index 3 fails
            // the check and returns 0.
            return presentList[Index].GetLong( GiftList.eType.presentSeq.ToString() );
        }

        // 連番の取得.
        public long GetAccountSeq( int Index )
        {
            if ( !_IsInvalid( Index ) )
            {
                return 0;
            }
            return presentList[Index].GetLong( GiftList.eType.accountSeq.ToString() );
        }


        // プレゼント種別の取得.
        public string GetPresentType( int Index )
        {
            if ( !_IsInvalid( Index ) )
            {
                return string.Empty;
            }

            return presentList[Index].GetString( GiftList.eType.presentType.ToString() );
        }

        // プレゼント数量.
        public long GetPresentQty( int Index )
        {
            if ( !_IsInvalid( Index ) )
            {
                return 0;
            }
            return presentList[Index].GetLong( GiftList.eType.presentQty.ToString() );
        }


        // 受領日の取得.
        public string GetRecvDate( int Index )
        {
            if ( !_IsInvalid( Index ) )
            {
                return string.Empty;
            }

            return presentList[Index].GetString( GiftList.eType.recvDate.ToString() );
        }


        /// <summary>
        /// 範囲外チェック.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>範囲内ならtrue</returns>
        protected bool _IsInvalid(int index )
        {
            // Returns true when the list exists and index is below its length; callers treat false
            // as out of range and return their default.
            if ( presentList == null )
            {
                return false;
            }

            if ( presentList.Length <= index )
            {
                return false;
            }

            return true;
        }

        // 互換性確保のために追加.
        public string presentType(int Index) { return GetPresentType(Index); }
        public string recvDate(int Index) { return GetRecvDate(Index); }


    }
}
