/*
 * Reads the ladder class reply, a classList array. Each entry holds a class number, comparison
 * type, start and end values, promotion and demotion ranges, and a reward name and quantity. Every
 * per-index getter runs _IsInvalid first and on failure returns -1 for numbers or an empty string
 * for text. The lowercase standType and rewardTypeName forward to their Get versions, and keys are
 * the eType names through ToString.
 */
using UnityEngine;

namespace NetRecive
{
    public class GlobalRankingInfo : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            /// <summary>
            /// classList is the only top-level key; the other names are fields read from its
            /// entries.
            /// </summary>
            classList,           // 指定クラス別情報
            ladderClassNo,       // 階級番号
            standType,           // 比較対象
            startValue,          // 開始値
            endValue,            // 終了値
            upgradeRange,        // 昇格変動量
            downGradeRange,      // 降格変動量
            rewardTypeName,      // 報酬の名前
            rewardQuantity,		 // 報酬の値や数量

            Count,
        };

        // コンストラクタ.
        public GlobalRankingInfo()
        {

        }
        
        public JSONObject[] classList
        {
            get
            {
                return jsonData.GetJSONArray(GlobalRankingInfo.eType.classList.ToString());
            }
        }

        // ラダー階級番号を取得.
        public int ladderClassNo(int index)
        {
            if (!_IsInvalid(index))
            {
                return -1;
            }
            return classList[index].GetInt(GlobalRankingInfo.eType.ladderClassNo.ToString());
        }

        // 比較対象を取得.
        public string GetStandType(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            return classList[index].GetString(GlobalRankingInfo.eType.standType.ToString());
        }

        // 開始時のスコアを取得.
        public double startValue(int index)
        {
            // startValue and endValue are read as doubles, so their out-of-range result is -1.0.
            if (!_IsInvalid(index))
            {
                return -1;
            }
            return classList[index].GetDouble(GlobalRankingInfo.eType.startValue.ToString());
        }

        // 終了時のスコアを取得.
        public double endValue(int index)
        {
            if (!_IsInvalid(index))
            {
                return -1;
            }
            return classList[index].GetDouble(GlobalRankingInfo.eType.endValue.ToString());
        }

        // 次週の報酬にて、昇格した場合に増加するポイント量を取得.
        public int upgradeRange(int index)
        {
            // Out of range gives -1, while an in-range entry returns whatever int the server sent,
            // so check classList.Length to tell the two cases apart.
            if (!_IsInvalid(index))
            {
                return -1;
            }
            return classList[index].GetInt(GlobalRankingInfo.eType.upgradeRange.ToString());
        }

        // 次週の報酬にて、降格した場合に減少するポイント量を取得.
        public int downGradeRange(int index)
        {
            if (!_IsInvalid(index))
            {
                return -1;
            }
            return classList[index].GetInt(GlobalRankingInfo.eType.downGradeRange.ToString());
        }

        // 報酬の名前を取得.
        public string GetRewardTypeName(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            // Read as a string; the int quantity for the same entry comes from rewardQuantity.
            return classList[index].GetString(GlobalRankingInfo.eType.rewardTypeName.ToString());
        }

        // 報酬の数量を取得.
        public int rewardQuantity(int index)
        {
            if (!_IsInvalid(index))
            {
                return -1;
            }
            // Out of range returns -1 here, matching the other int getters in this class.
            return classList[index].GetInt(GlobalRankingInfo.eType.rewardQuantity.ToString());
        }


        /// <summary>
        /// 範囲外チェック.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>範囲内ならtrue</returns>
        protected bool _IsInvalid(int index)
        {          
            // Returns true when index is below classList.Length. For example, with four classes
            // index 3 passes, while index 4 logs a warning and returns false.
            if (classList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }

        // 他と合わせるため
        /// <summary>比較対象を取得: standType</summary>
        /// <param name="index">index.</param>
        public string standType(int index) { return this.GetStandType(index); }

        // 他と合わせるため
        /// <summary>報酬の名前を取得: rewardTypeName</summary>
        /// <param name="index">index.</param>
        public string rewardTypeName(int index) { return this.GetRewardTypeName(index); } 
    }
}
