/*
 * Builds a request to /check/achievementClient/ that identifies the player by the game server user
 * ID, not by the token and account sequence helpers.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class FortuneEvent : NetQueryData
    {
        /*
         * FortuneEvent
         */
        public FortuneEvent()
        {
            base.BuildInfo("/check/achievementClient/", new NetRecive.FortuneEvent(), eHTTPMethodType.POST);
        }

        public void WriteBody()
        {
            jsonWriter.WriteObjectStart();
            {
                jsonWriter.WritePropertyName("eventReq");
                jsonWriter.WriteObjectStart();
                {
                    jsonWriter.WritePropertyName("userId");
                    jsonWriter.Write(SocialPlatformDataBase.instance.userData.gameServerUserID);

                    jsonWriter.WritePropertyName("type");
                    // type and target are fixed string literals that no caller input reaches.
                    // Every request of this class therefore has the same body apart from userId.
                    jsonWriter.Write("B");
					
                    jsonWriter.WritePropertyName("target");
                    jsonWriter.Write("60");
                }
                jsonWriter.WriteObjectEnd();
            }
            jsonWriter.WriteObjectEnd();
        }

        public void Build()
        {
            WriteBody();
        }
    }
}
