/*
 * Reads the dummy user list. Each access to dummyUserList calls GetJSONArray again, and the
 * indexed getters read car number, car name, score and picture URL from one element.
 */
using UnityEngine;

namespace NetRecive
{
    public class DummyUserList : NetReciveData
    {
        public JSONObject[] dummyUserList
        {
            get { return this.jsonData.GetJSONArray(eType.dummyUserList.ToString()); }
        }

        public int getCarNo(int index)
        {
            // carNo is one-based in the reply and returned zero-based, so 1 becomes 0. The other
            // fields are read unchanged.
            return dummyUserList[index].GetInt(eType.carNo.ToString()) - 1;
        }

        public string getCarName(int index)
        {
            return dummyUserList[index].GetString(eType.carName.ToString());
        }

        public int getScore(int index)
        {
            return dummyUserList[index].GetInt(eType.score.ToString());
        }

        public string getPictureUrl(int index)
        {
            return dummyUserList[index].GetString(eType.pictureUrl.ToString());
        }

        public string carName(int index)
        {
            return getCarName(index);
        }

        public string pictureUrl(int index)
        {
            return getPictureUrl(index);
        }

        public enum eType
        {
            dummyUserList,
            carNo,
            carName,
            score,
            pictureUrl,

            Count,
        }

        public DummyUserList()
        {
            // The constructor sets the inherited IsTop flag to false, as EventFriendInfo's
            // constructor also does.
            IsTop = false;
        }
    }
}
