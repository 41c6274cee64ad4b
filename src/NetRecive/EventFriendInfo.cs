/*
 * Reads the event friend's car number, car name, score, picture URL and status from flat top-level
 * keys, not from an array.
 */
using UnityEngine;

namespace NetRecive
{
    public class EventFriendInfo : NetReciveData
    { 
        public int carNo
        {
            // carNo is returned zero-based, so a reply value of 5 reads as 4.
            get { return this.jsonData.GetInt(eType.carNo.ToString()) - 1; }
        }

        public string carName
        {
            get { return this.jsonData.GetString(eType.carName.ToString()); }
        }

        public int score
        {
            get { return this.jsonData.GetInt(eType.score.ToString()); }
        }

        public string pictureUrl
        {
            get { return this.jsonData.GetString(eType.pictureUrl.ToString()); }
        }

        public string status
        {
            get { return this.jsonData.GetString(eType.status.ToString()); }
        }

        public enum eType
        {
            carNo,
            carName,
            score,
            pictureUrl,
            nickName,
            status,

            Count,
        }

        public EventFriendInfo()
        {
            // The constructor sets the inherited IsTop flag to false, as DummyUserList's
            // constructor also does.
            this.IsTop = false;
        }
    }
}
