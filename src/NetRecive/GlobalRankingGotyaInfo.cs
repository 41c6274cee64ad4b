/*
 * Reads the roulette resource reply, which holds two arrays. productTypeList carries a roulette
 * type and deduct point per entry, and productList carries the details of each product. Each
 * per-index getter first checks the index against its own array; past the end it logs a warning
 * and returns -1 or an empty string. Both arrays are fetched from jsonData on each access, and the
 * two lowercase methods at the end forward to the Get versions.
 */
using UnityEngine;

namespace NetRecive
{
    public class GlobalRankingGotyaInfo : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            /// <summary>
            /// productTypeList and productList are top-level array keys. rouletteType and
            /// deductPoint are read from productTypeList entries, and the remaining names are read
            /// from productList entries.
            /// </summary>
            productTypeList,              // 商品リスト.
            rouletteType,                 // ルーレットの種類.

            deductPoint,                  // 消化ポイント.
            productList,                  // ラダーで消化した時に当たる商品リスト.
            productNo,                    // ルーレットの当たった品物.
            productName,                  // 商品の名前.
            productRouletteType,          // ルーレットのタイプ
            productType,                  // プロダクトの種別.
            imgUrl,                       // 画像のURL
            remainProductCount,           // 商品の残り在庫.

            Count,
        };

        // コンストラクタ.
        public GlobalRankingGotyaInfo()
        {

        }

        public JSONObject[] productTypeList
        {
            get
            {
                return jsonData.GetJSONArray(GlobalRankingGotyaInfo.eType.productTypeList.ToString());
            }
        }

        // ルーレットの種別を取得.
        public int rouletteType(int index)
        {
            // Uses the productTypeList check, so an index that is valid for productList may still
            // fail here.
            if(!_IsInvalidProductType(index))
            {
                return -1;
            }
            return productTypeList[index].GetInt(GlobalRankingGotyaInfo.eType.rouletteType.ToString());
        }

        // 消化ポイントの取得.
        public int deductPoint(int index)
        {
            if (!_IsInvalidProductType(index))
            {
                return -1;
            }
            return productTypeList[index].GetInt(GlobalRankingGotyaInfo.eType.deductPoint.ToString());
        }


        public JSONObject[] productList
        {
            get
            {
                return jsonData.GetJSONArray(GlobalRankingGotyaInfo.eType.productList.ToString());
            }
        }
        // ルーレットの番号を取得.
        public int productNo(int index)
        {
            // From here on each getter guards with _IsInvalidProductList, because the two arrays
            // are bounded separately.
            if (!_IsInvalidProductList(index))
            {
                return -1;
            }
            return productList[index].GetInt(GlobalRankingGotyaInfo.eType.productNo.ToString());
        }


        // ルーレットの名前を取得.
        public string GetProductName(int index)
        {
            if (!_IsInvalidProductList(index))
            {
                return string.Empty;
            }
            return productList[index].GetString(GlobalRankingGotyaInfo.eType.productName.ToString());
        }

        // ルーレットの当たった品物の種類を取得.
        public int productRouletteType(int index)
        {
            if (!_IsInvalidProductList(index))
            {
                return -1;
            }
            // productRouletteType is read from a productList entry, whereas rouletteType above
            // reads a productTypeList entry.
            return productList[index].GetInt(GlobalRankingGotyaInfo.eType.productRouletteType.ToString());
        }

        // プロダクトの種別を取得.
        public int productType(int index)
        {
            if (!_IsInvalidProductList(index))
            {
                return -1;
            }
            return productList[index].GetInt(GlobalRankingGotyaInfo.eType.productType.ToString());
        }

        // 対象ルーレットの画像URLを取得.
        public string GetImgUrl(int index)
        {
            if (!_IsInvalidProductList(index))
            {
                return string.Empty;
            }
            return productList[index].GetString(GlobalRankingGotyaInfo.eType.imgUrl.ToString());
        }

        // 商品の残り在庫を取得.
        public int remainProductCount(int index)
        {
            if (!_IsInvalidProductList(index))
            {
                return -1;
            }
            // An out-of-range index gives -1, while an in-range entry returns whatever count the
            // server sent, including 0.
            return productList[index].GetInt(GlobalRankingGotyaInfo.eType.remainProductCount.ToString());
        }

        /// <summary>
        /// 範囲外チェック.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>範囲内ならtrue</returns>
        protected bool _IsInvalidProductType(int index)
        {          
            // Example: with two product types, index 1 passes, while index 2 logs the warning and
            // returns false, which makes rouletteType and deductPoint return -1.
            if (productTypeList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }
        /// <summary>
        /// 範囲外チェック.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>範囲内ならtrue</returns>
        protected bool _IsInvalidProductList(int index)
        {
            // Same rule as above but checked against productList; a false result sends the getters
            // to -1 or an empty string.
            if (productList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }

        // 他と合わせるため
        public string productName(int index) { return this.GetProductName(index); }

        // 他と合わせるため
        public string imgUrl(int index) { return this.GetImgUrl(index); }
    }
}
