/*
 * Reports the outcome of a boss round to the star reward endpoint. MakePacket reads the round
 * figures from Player.instance, the social user ID from SocialPlatformDataBase and per-boss points
 * from BossDataBase. It writes them under "userReq" after the Generic_HTTP fields, so those
 * singletons must already hold the round's values when Build is called.
 */
namespace NetQuery
{
    public class BossResult : NetQueryData
    {
        public BossResult ()
        {
            targetURL = "/user/boss/star/reward/";
            	
            recvDataInstance = new NetRecive.BossResult();
            methodType = NetDispatcher.eHTTPMethodType.POST;        
        }


        public void MakePacket()
        {
            // Cached once, so the loop bound and the per-boss lookups below use the same database
            // object.
            BossDataBase instance = BossDataBase.instance;

	        SendMessage.WriteObjectStart ();
		        SendMessage.WritePropertyName ("userReq");
		        SendMessage.WriteObjectStart ();
                	
			        Generic_HTTP.PushToken (SendMessage);
        		
			        Generic_HTTP.PushAccuntSeq (SendMessage);
        		
                    SendMessage.WritePropertyName("starCount");
                    SendMessage.Write(Player.instance.roundStarCount);                    
        		
                    SendMessage.WritePropertyName("hiddenBossPoint");
                    SendMessage.Write(Player.instance.bossResultPoint);

                    SendMessage.WritePropertyName("channelId");
                    SendMessage.Write(SocialPlatformDataBase.instance.userData.userID);

                    SendMessage.WritePropertyName("bossWinCount");
                    SendMessage.Write(Player.instance.bossClearCount);
                    SendMessage.WritePropertyName("bossWinInfo");
                        SendMessage.WriteArrayStart();
                        // Writes one entry per boss up to curBossCount, with bossType set to the
                        // loop index plus one. With curBossCount 3 the array holds bossType 1, 2
                        // and 3, carrying the points of GetBossData(0), (1) and (2).
                        for (int i = 0; i < instance.curBossCount; i++)
                        {
                            SendMessage.WriteObjectStart();
                            	SendMessage.WritePropertyName("bossType");
                            	SendMessage.Write(i + 1);

                                SendMessage.WritePropertyName("point");
                                SendMessage.Write(instance.GetBossData(i).curPoint);
                            SendMessage.WriteObjectEnd();
                        }
                        SendMessage.WriteArrayEnd();

		        SendMessage.WriteObjectEnd ();
	        
	        SendMessage.WriteObjectEnd ();             
        }

        public void Build()
        {
            MakePacket();
        }
    } // class BossResult
} // namespace NetQuery
