/*
 * Builds the JSON body of the time-attack finish request. The constructor registers the path, the
 * NetRecive.TimeAttackFinish reply type and POST, and Build then writes every result of the run
 * inside a single gameFinishReq object.
 */
namespace NetQuery
{
	/// <summary>
	/// Sent when a time attack run ends: the run's results with the keys of the game finish
	/// request.
	/// </summary>
	public class TimeAttackFinish : NetQueryData
	{
		public TimeAttackFinish()
		{
			SetupParam("/TimeAttack/game/finish/", new NetRecive.TimeAttackFinish(), NetDispatcher.eHTTPMethodType.POST);
		}

		/// <summary>
		/// carNo goes out one-based, as in every car request.
		/// </summary>
		public void Build(string gameMode, int carNo, long x, long y, long distance, long speed, long point, long combo
			, long gold, long score, long raceValue, long crashCnt, long maxSpeedCrashCnt, long carDestroyCnt, long jumpCnt
			, string useSkillListNo, long chacha, int rivalWinCount)
		{
			json.WriteObjectStart();
			{
				json.WritePropertyName("gameFinishReq");
				json.WriteObjectStart();
				{
					// The token and account sequence are written first, inside the open
					// gameFinishReq object, so they must follow its WriteObjectStart and come
					// before the run's own fields.
					Generic_HTTP.PushToken(json);
					Generic_HTTP.PushAccuntSeq(json);
					json.WritePropertyName("gameMode");
					json.Write(gameMode);
					json.WritePropertyName("carNo");
					// A car index of 0 is sent as 1, and 4 as 5.
					json.Write(carNo + 1);
					json.WritePropertyName("x");
					json.Write(x);
					json.WritePropertyName("y");
					json.Write(y);
					json.WritePropertyName("distance");
					json.Write(distance);
					json.WritePropertyName("speed");
					json.Write(speed);
					json.WritePropertyName("point");
					json.Write(point);
					json.WritePropertyName("combo");
					json.Write(combo);
					json.WritePropertyName("gold");
					json.Write(gold);
					json.WritePropertyName("score");
					json.Write(score);
					json.WritePropertyName("raceValue");
					json.Write(raceValue);
					json.WritePropertyName("crashCnt");
					json.Write(crashCnt);
					json.WritePropertyName("maxSpeedCrashCnt");
					json.Write(maxSpeedCrashCnt);
					json.WritePropertyName("carDestroyCnt");
					json.Write(carDestroyCnt);
					json.WritePropertyName("jumpCnt");
					json.Write(jumpCnt);
					// Apart from carNo, every value goes out exactly as passed; rivalWinCount is
					// written ahead of useSkillListNo and chacha, even though it is the last
					// parameter.
					json.WritePropertyName("rivalWinCount");
					json.Write(rivalWinCount);
					json.WritePropertyName("useSkillListNo");
					json.Write(useSkillListNo);
					json.WritePropertyName("chacha");
					json.Write(chacha);
				}
				json.WriteObjectEnd();
			}
			json.WriteObjectEnd();
		}
	}
}
