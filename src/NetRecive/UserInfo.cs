/*
 * Reads the player profile out of a server reply held in the inherited jsonData. Each property
 * builds its key from an eType member name and looks it up in the nested info object, falling back
 * to 0, false or an empty string when info or the key is absent. Only the missions array is read
 * from the top level. Car, driver and tuning numbers arrive one-based and are shifted down by one
 * on every read.
 */
namespace NetRecive
{
	/// <summary>
	/// The player's profile. The values sit in a nested info object laid out as in HTTP_UserInfo;
	/// missions sit at the top level. Server numbers are one-based and turned into indexes here.
	/// </summary>
	public class UserInfo : NetReciveData
	{
		/// <summary>
		/// The member names are the JSON keys, because every lookup calls ToString on them;
		/// renaming a member changes the key that is read, while the member order and Count are not
		/// used by any getter here.
		/// </summary>
		public enum eType
		{
			info,
			tireCnt,
			tireRemainSecs,
			gold,
			trophyCnt,
			characterNo,
			randomCharacterNo,
			carNo,
			carSeq,
			carClass,
			carAccel,
			carSpeed,
			carFuleCost,
			nickName,
			pictureUrl,
			missions,

			canPresent,
			isProfileDisplayAgreement,
			friendInviteCnt,
			rivalWinCount,
			dormancyScore,
			isDormancyRewardPopup,
			isExistGroup,
			isRewardCompleteFlag,
			newWeekStart,

			maxDistance,
			totalDistance,
			maxSpeed,
			maxGold,
			maxCombo,
			totalCombo,
			maxScore,
			maxPoint,
			goldAmt,
			goldUse,
			playCount,
			crashCount,
			maxSpeedCrashCount,
			totalCarDestroyCount,
			jumpCount,
			item1Use,
			item2Use,
			item3Use,
			item4Use,
			item5Use,
			item6Use,
			item7Use,

			Count,
		}

		public UserInfo()
		{
		}

		/// <summary>
		/// Looks the info object up again and wraps it in a new JSONObject on every access, so
		/// getters written as info == null ? default : info.Get... do this twice.
		/// </summary>
		protected JSONObject info
		{
			get { return jsonData.GetJSONObject(eType.info.ToString()); }
		}

		/// <summary>
		/// These helpers give the same default as the inline getters when info is missing, and
		/// JSONObject supplies that default when only the key is missing.
		/// </summary>
		protected int _GetInfoInt(eType key)
		{
			return (info == null) ? 0 : info.GetInt(key.ToString());
		}

		public long tireCnt
		{
			get { return (info == null) ? 0 : info.GetLong(eType.tireCnt.ToString()); }
		}

		public int tireRemainSecs
		{
			get { return _GetInfoInt(eType.tireRemainSecs); }
		}

		public long gold
		{
			get { return (info == null) ? 0 : info.GetLong(eType.gold.ToString()); }
		}

		public int trophyCnt
		{
			get { return _GetInfoInt(eType.trophyCnt); }
		}

		public string nickName
		{
			get { return (info == null) ? string.Empty : info.GetString(eType.nickName.ToString()); }
		}

		public string pictureUrl
		{
			get { return (info == null) ? string.Empty : info.GetString(eType.pictureUrl.ToString()); }
		}

		/// <summary>
		/// The selected random driver as the server numbers it (one-based); 0 when none is selected.
		/// </summary>
		public int _selectedCharacterNo
		{
			get { return _GetInfoInt(eType.randomCharacterNo); }
		}

		/// <summary>
		/// Index of the player's own driver; server 1 gives 0.
		/// </summary>
		public int _driverIdx
		{
			// A missing characterNo gives -1, which is not a valid index.
			get { return _GetInfoInt(eType.characterNo) - 1; }
		}

		public int _carIndex
		{
			// A carNo of 3 gives index 2; a missing carNo gives -1.
			get { return _GetInfoInt(eType.carNo) - 1; }
		}

		public long carSeq
		{
			get { return (info == null) ? 0 : info.GetLong(eType.carSeq.ToString()); }
		}

		public string _userCarClassType
		{
			get { return (info == null) ? string.Empty : info.GetString(eType.carClass.ToString()); }
		}

		// Tuning levels: server 1 gives level 0.
		public int _engLeveL
		{
			get { return _GetInfoInt(eType.carAccel) - 1; }
		}

		public int _speedLeveL
		{
			get { return _GetInfoInt(eType.carSpeed) - 1; }
		}

		public int _oilLeveL
		{
			get { return _GetInfoInt(eType.carFuleCost) - 1; }
		}

		public int[] mission
		{
			// Read from the top level of jsonData, not from info. Null when missions is absent or
			// not an array; elements that are not numbers become 0.
			get { return jsonData.GetIntArray(eType.missions.ToString()); }
		}

		protected long _GetInfoLong(eType key)
		{
			return (info == null) ? 0 : info.GetLong(key.ToString());
		}

		protected bool _GetInfoBool(eType key)
		{
			return (info == null) ? false : info.GetBoolean(key.ToString());
		}

		public bool canPresent { get { return _GetInfoBool(eType.canPresent); } }
		public bool isProfileDisplayAgreement { get { return _GetInfoBool(eType.isProfileDisplayAgreement); } }
		public int friendInviteCnt { get { return _GetInfoInt(eType.friendInviteCnt); } }
		public int rivalWinCount { get { return _GetInfoInt(eType.rivalWinCount); } }
		public int dormancyScore { get { return _GetInfoInt(eType.dormancyScore); } }
		public bool isDormancyRewardPopup { get { return _GetInfoBool(eType.isDormancyRewardPopup); } }
		public bool isExistGroup { get { return _GetInfoBool(eType.isExistGroup); } }
		public bool isRewardCompleteFlag { get { return _GetInfoBool(eType.isRewardCompleteFlag); } }

		/// <summary>
		/// When the new ranking week starts, as yyyyMMddHHmm.
		/// </summary>
		public string newWeekStart
		{
			// Returned as the raw string without parsing; empty when absent.
			get { return (info == null) ? string.Empty : info.GetString(eType.newWeekStart.ToString()); }
		}

		// Record stats.
		public long maxDistance { get { return _GetInfoLong(eType.maxDistance); } }
		/// <summary>
		/// Each stat is read as a long, so values stored as strings or doubles are converted by
		/// JSONObject, with a double truncated toward zero.
		/// </summary>
		public long totalDistance { get { return _GetInfoLong(eType.totalDistance); } }
		public long maxSpeed { get { return _GetInfoLong(eType.maxSpeed); } }
		public long maxGold { get { return _GetInfoLong(eType.maxGold); } }
		public long maxCombo { get { return _GetInfoLong(eType.maxCombo); } }
		public long totalCombo { get { return _GetInfoLong(eType.totalCombo); } }
		public long maxScore { get { return _GetInfoLong(eType.maxScore); } }
		public long maxPoint { get { return _GetInfoLong(eType.maxPoint); } }
		public long goldAmt { get { return _GetInfoLong(eType.goldAmt); } }
		public long goldUse { get { return _GetInfoLong(eType.goldUse); } }
		public long playCount { get { return _GetInfoLong(eType.playCount); } }
		public long crashCount { get { return _GetInfoLong(eType.crashCount); } }
		public long maxSpeedCrashCount { get { return _GetInfoLong(eType.maxSpeedCrashCount); } }
		public long totalCarDestroyCount { get { return _GetInfoLong(eType.totalCarDestroyCount); } }
		public long jumpCount { get { return _GetInfoLong(eType.jumpCount); } }
		public long item1Use { get { return _GetInfoLong(eType.item1Use); } }
		public long item2Use { get { return _GetInfoLong(eType.item2Use); } }
		public long item3Use { get { return _GetInfoLong(eType.item3Use); } }
		public long item4Use { get { return _GetInfoLong(eType.item4Use); } }
		public long item5Use { get { return _GetInfoLong(eType.item5Use); } }
		public long item6Use { get { return _GetInfoLong(eType.item6Use); } }
		public long item7Use { get { return _GetInfoLong(eType.item7Use); } }
	}
}
