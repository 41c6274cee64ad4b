/*
 * Requests the account's skill list from "/skill/get/list/". MakePacket writes only the
 * Generic_HTTP fields under "skillReq". NetRecive.CarSkillList exposes each entry's skill number,
 * car number, level, equip flag and slot type.
 */
using UnityEngine;
using NetRecive;

namespace NetQuery
{
    public class CarSkillList : NetQueryData
    {
        public CarSkillList ()
        {
            targetURL = "/skill/get/list/";
            	
            recvDataInstance = new NetRecive.CarSkillList();
            methodType = NetDispatcher.eHTTPMethodType.POST;
        }
        //------------------------------------------------------------------------------------------
        //
        //
        //------------------------------------------------------------------------------------------
        public void MakePacket ()
        {
            SendMessage.WriteObjectStart();
                SendMessage.WritePropertyName("skillReq");
                SendMessage.WriteObjectStart();
                    Generic_HTTP.PushToken(SendMessage);
                    Generic_HTTP.PushAccuntSeq(SendMessage);
                SendMessage.WriteObjectEnd();
            SendMessage.WriteObjectEnd();
        }
        public void Build ()
        {
            MakePacket ();
        }
    }
}
