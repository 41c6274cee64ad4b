/*
 * Reads the roulette winner reply, a productList array with one entry per awarded product, through
 * per-index getters guarded by _IsInvalid. An out-of-range index logs a warning and gives an empty
 * string for text, false for isAgree, -1 for productType and 0 for rouletteResultSeq. Keys are
 * eType names through ToString, and the lowercase methods at the end forward to the Get versions.
 */
using UnityEngine;

namespace NetRecive
{
    public class GlobalRankingProductList : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            /// <summary>
            /// productList is the top-level array; the remaining names are fields of its entries.
            /// </summary>
            productList,            // ラダーで消化した時に当たる商品リスト.
            imgUrl,                 // 画像のURL
            productName,            // 商品の名前.
            productGetDate,         // 商品を獲得した日付.
            isAgree,                // true:表示するデータ false:表示しない.
            productType,            // プロダクトの種別.
            rouletteResultSeq,      // ルーレット結果連番.

            Count,
        };

        // コンストラクタ.
        public GlobalRankingProductList()
        {

        }

        public JSONObject[] productList
        {
            get
            {
                return jsonData.GetJSONArray(GlobalRankingProductList.eType.productList.ToString());
            }
        }

        // 画像のURLを取得.
        public string GetImgUrl(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            return productList[index].GetString(GlobalRankingProductList.eType.imgUrl.ToString());
        }

        // 商品の名前を取得.
        public string GetProductName(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            return productList[index].GetString(GlobalRankingProductList.eType.productName.ToString());
        }

        // 商品を獲得した日付を取得.
        public string GetProductGetDate(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            // The date is returned as the raw string from the entry, with no parsing.
            return productList[index].GetString(GlobalRankingProductList.eType.productGetDate.ToString());
        }

        // 表示するデータかどうか
        public bool isAgree(int index)
        {
            if (!_IsInvalid(index))
            {
                // An out-of-range index reads as false, so such an entry is treated as one not to
                // display.
                return false;
            }
            return productList[index].GetBoolean(GlobalRankingProductList.eType.isAgree.ToString());
        }

        // プロダクトの種別を取得.
        public int productType(int index)
        {
            if (!_IsInvalid(index))
            {
                return -1;
            }
            return productList[index].GetInt(GlobalRankingProductList.eType.productType.ToString());
        }

        // ルーレット結果連番を取得.
        public long rouletteResultSeq(int index)
        {
            if (!_IsInvalid(index))
            {
                return 0;
            }
            // Read as a long, and 0 on failure, unlike the -1 returned by productType.
            return productList[index].GetLong(GlobalRankingProductList.eType.rouletteResultSeq.ToString());
        }

        /// <summary>
        /// 範囲外チェック.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>範囲内ならtrue</returns>
        protected bool _IsInvalid(int index)
        {          
            // Returns true when index is below productList.Length; with an empty list, index 0
            // already fails and logs a warning.
            if (productList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }

        // 他と合わせるため
        public string imgUrl(int index) { return this.GetImgUrl(index); }

        // 他と合わせるため
        public string productName(int index) { return this.GetProductName(index); }

        // 他と合わせるため
        public string productGetDate(int index) { return this.GetProductGetDate(index); }
    }
}
