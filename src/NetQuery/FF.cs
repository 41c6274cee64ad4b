/*
 * 게임 종료시.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    /// <summary>
    /// Posts the run report to /play/ff/. NetRecive.FF reads the reply's trophy, mission, gold and
    /// server time values.
    /// </summary>
    public class FF : NetQueryData
    {
        public FF()
        {
            base.BuildInfo("/play/ff/", new NetRecive.FF(), eHTTPMethodType.POST);
        }

        /// <summary>
        /// Build writes the body directly, with no WriteBody step. Each JSON key is the parameter
        /// name without its rgf_ prefix, so rgf_ht becomes ht. The keys are written in their own
        /// order, not parameter order, so adding a field takes both a new parameter and a new
        /// name/value pair below. All 20 values are long except nc and wv, which are int, and mg
        /// and nl, which are strings.
        /// </summary>
        public void Build(long rgf_od, long rgf_to, long rgf_xx, long rgf_bm, int rgf_nc, long rgf_ve, long rgf_cx, long rgf_yy,
            string rgf_mg, long rgf_tp, long rgf_rc, long rgf_ed, long rgf_ds, long rgf_lo, long rgf_ch, string rgf_nl, long rgf_os, long rgf_ht,
            long rgf_aa, int rgf_wv)
        {
            jsonWriter.WriteObjectStart();
            {
                jsonWriter.WritePropertyName("rgf");
                jsonWriter.WriteObjectStart();
                {
                    // The token and account sequence go first inside the rgf object, ahead of the
                    // 20 report fields.
                    Generic_HTTP.PushToken(jsonWriter);
                    Generic_HTTP.PushAccuntSeq(jsonWriter);

                    jsonWriter.WritePropertyName("ht"); // HighTrophy
                    jsonWriter.Write(rgf_ht);
                    jsonWriter.WritePropertyName("nc"); // NetCharacter
                    // nc is the only value shifted: a zero-based character index of 2 is sent as
                    // 3. Every other value is sent exactly as passed.
                    jsonWriter.Write(rgf_nc + 1);
                    jsonWriter.WritePropertyName("xx"); // BestCombo
                    jsonWriter.Write(rgf_xx);
                    jsonWriter.WritePropertyName("cx"); // Score
                    jsonWriter.Write(rgf_cx);
                    jsonWriter.WritePropertyName("ed"); // Bgr
                    jsonWriter.Write(rgf_ed);
                    jsonWriter.WritePropertyName("to"); // TrophyCount
                    jsonWriter.Write(rgf_to);
                    jsonWriter.WritePropertyName("rc"); // Cr
                    jsonWriter.Write(rgf_rc);
                    jsonWriter.WritePropertyName("ve"); // DrivingTime
                    jsonWriter.Write(rgf_ve);
                    jsonWriter.WritePropertyName("mg"); // MissionInfo
                    jsonWriter.Write(rgf_mg);
                    jsonWriter.WritePropertyName("ch"); // Handlearm
                    jsonWriter.Write(rgf_ch);
                    jsonWriter.WritePropertyName("yy"); // Velocity
                    jsonWriter.Write(rgf_yy);
                    jsonWriter.WritePropertyName("bm"); // GoldCount
                    jsonWriter.Write(rgf_bm);
                    jsonWriter.WritePropertyName("od"); // Acc
                    jsonWriter.Write(rgf_od);
                    jsonWriter.WritePropertyName("tp"); // Score except Cr
                    jsonWriter.Write(rgf_tp);
                    jsonWriter.WritePropertyName("nl"); // UseItems
                    jsonWriter.Write(rgf_nl);
                    jsonWriter.WritePropertyName("aa"); // Obstacle
                    jsonWriter.Write(rgf_aa);
                    jsonWriter.WritePropertyName("ds"); // ObstacleCount
                    jsonWriter.Write(rgf_ds);
                    jsonWriter.WritePropertyName("lo"); // CoinCount
                    jsonWriter.Write(rgf_lo);
                    jsonWriter.WritePropertyName("os"); // NetGBGItemAmt
                    jsonWriter.Write(rgf_os);
                    jsonWriter.WritePropertyName("wv"); // ModePoint
                    jsonWriter.Write(rgf_wv);

                }
                jsonWriter.WriteObjectEnd();
            }
            jsonWriter.WriteObjectEnd();
        }
    }
}
