/*
 * Exposes the player's ladder summary from the reply as read-only properties. Each property reads
 * one top-level key named after an eType member through ToString. Ranks are read as strings, while
 * class, group, round and point values are read as ints, for both the current and the previous
 * week. Nothing is cached, so every property access goes back to jsonData.
 */
namespace NetRecive
{
    public class GlobalRankingCommon : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            ladderRoundNumber,     // 回数情報.
            /// <summary>
            /// The rank fields, this one and lastWeekMyLadderRate, are read with GetString, while
            /// the other fields use GetInt.
            /// </summary>
            myLadderRate,          // 自分の順位.
            ladderClassNo,         // 自分の所属グループの階級.
            ladderGroupNo,         // 自分の所属グループ番号.
            myPoint,               // 自分のポイント.
            lastWeekMyLadderRate,  // 先週の順位.
            lastWeekLadderClassNo, // 先週の階級.
            lastWeekLadderGroupNo, // 先週のグループ番号.

            /// <summary>
            /// No property here reads Count as a key; it comes after the members that are used.
            /// </summary>
            Count,
        };

        // コンストラクタ.
        public GlobalRankingCommon()
        {

        }

        // 回数情報.
        public int ladderRoundNumber
        {
            get
            {
                // Read straight from the top level of jsonData, with no nested object and no
                // bounds check.
                return jsonData.GetInt( GlobalRankingCommon.eType.ladderRoundNumber.ToString() );
            }
        }

        // 自分の順位の取得.
        public string myLadderRate
        {
            get
            {
                return jsonData.GetString( GlobalRankingCommon.eType.myLadderRate.ToString() );
            }
        }

        // 自分の所属グループの階級.
        public int ladderClassNo
        {
            get
            {
                return jsonData.GetInt( GlobalRankingCommon.eType.ladderClassNo.ToString() );
            }
        }

        // 自分の所属グループ番号.
        public int ladderGroupNo
        {
            get
            {
                return jsonData.GetInt( GlobalRankingCommon.eType.ladderGroupNo.ToString() );
            }
        }

        // 自分のポイント.
        public int myPoint
        {
            get
            {
                return jsonData.GetInt( GlobalRankingCommon.eType.myPoint.ToString() );
            }
        }

        // 先週の順位.
        public string lastWeekMyLadderRate
        {
            get
            {
                return jsonData.GetString( GlobalRankingCommon.eType.lastWeekMyLadderRate.ToString() );
            }
        }

        // 先週の階級の取得.
        public int lastWeekLadderClassNo
        {
            get
            {
                return jsonData.GetInt( GlobalRankingCommon.eType.lastWeekLadderClassNo.ToString() );
            }
        }

        // グループ番号の取得.
        public int lastWeekLadderGroupNo
        {
            get
            {
                return jsonData.GetInt( GlobalRankingCommon.eType.lastWeekLadderGroupNo.ToString() );
            }
        }

    }
}
