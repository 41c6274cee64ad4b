/*
 * Builds the race start request. The car's sequence number, its car number and the game mode go
 * into gameStartReq after the token and account sequence, and the reply carries the session key
 * and the item list.
 */
using UnityEngine;
using static NetDispatcher;

namespace NetQuery
{
    public class GameStart : NetQueryData
    {
        public GameStart()
        {
            base.BuildInfo("/play/game/start/", new NetRecive.GameStart(), eHTTPMethodType.POST);
        }

        public void WriteBody(long carSeq, int carNo, int gameMode)
        {
            jsonWriter.WriteObjectStart();
            {
                jsonWriter.WritePropertyName("gameStartReq");
                jsonWriter.WriteObjectStart();
                {
                    Generic_HTTP.PushToken(jsonWriter);
                    Generic_HTTP.PushAccuntSeq(jsonWriter);

                    jsonWriter.WritePropertyName("carSeq");
                    jsonWriter.Write(carSeq);

                    jsonWriter.WritePropertyName("carNo");
                    // carNo is shifted by one, so car 0 goes out as 1. carSeq and gameMode are
                    // sent unchanged.
                    jsonWriter.Write(carNo + 1);

                    jsonWriter.WritePropertyName("gameMode");
                    jsonWriter.Write(gameMode);
                }
                jsonWriter.WriteObjectEnd();
            }
            jsonWriter.WriteObjectEnd();
        }

        public void Build(long carSeq, int carNo, int gameMode)
        {
            WriteBody(carSeq, carNo, gameMode);
        }
    }
}
