using UnityEngine;

namespace NetRecive
{
    /// <summary>
    /// Short keys mirror the ones in the request; the enum comments give their meanings.
    /// </summary>
    public class FF : NetReciveData
    {
        #region [[ Serialize Members ]]
        public long nextTrophy
        {
            get { return this.jsonData.GetLong(eType.tt.ToString()); }
        }
        public long maxTrophy
        {
            get { return this.jsonData.GetLong(eType.mt.ToString()); }
        }
        public int compulsionMissionCount
        {
            get { return this.jsonData.GetInt(eType.cm.ToString()); }
        }
        public int rewardDayCount
        {
            get { return this.jsonData.GetInt(eType.nd.ToString()); }
        }
        public int[] successMissions
        {
            get { return this.jsonData.GetIntArray(eType.ms.ToString()); }
        }
        /// <summary>
        /// Returns 0 when "ms" is absent, so the count never throws on a run with no missions.
        /// </summary>
        public int successMissionCount
        {
            get
            {
                if (this.successMissions == null)
                    return 0;
                return this.successMissions.Length;
            }
        }
        /// <summary>
        /// Read under the names Player.GameEndCompleteServer reads them by.
        /// </summary>
        public long ファンファーレ
        {
            get { return this.jsonData.GetLong(eType.ファンファーレ.ToString()); }
        }
        public long エアホーン
        {
            get { return this.jsonData.GetLong(eType.エアホーン.ToString()); }
        }
        public long 認証キー
        {
            get { return this.jsonData.GetLong(eType.認証キー.ToString()); }
        }
        #endregion

        public enum eType
        {
            tt,   //Trophy To Next Car
            mt,   //Global Max Trophy
            cm,   //CompulsionMission Count
            ms,   //SuccessMissions
            nd,   //RewardDayCount
            ファンファーレ,
            エアホーン,
            認証キー,

            Count,
        }
    }
}
