/*
 * Reads the reply to the run report. The keys are short codes or other enum member names, not the
 * property names: nextTrophy reads tt, rewardDayCount reads nd, and successMissions reads the ms
 * integer array.
 */
using UnityEngine;

namespace NetRecive
{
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
        public int successMissionCount
        {
            // A missing ms array yields 0 here, so callers can loop up to successMissionCount
            // without a null check.
            get
            {
                if (this.successMissions == null)
                    return 0;
                return this.successMissions.Length;
            }
        }
        /// <summary>
        /// The player's gold, the gold the run spent and the server's time, under the reply's keys.
        /// </summary>
        public long total_credit
        {
            // These three keys are enum members written in another script. ToString returns them
            // verbatim, so the members must keep their exact spelling to match the reply.
            get { return this.jsonData.GetLong(eType.ファンファーレ.ToString()); }
        }
        public long used_credit
        {
            get { return this.jsonData.GetLong(eType.エアホーン.ToString()); }
        }
        public long server_time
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
