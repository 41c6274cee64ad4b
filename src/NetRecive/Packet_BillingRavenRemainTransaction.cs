/*
 * Reads the remaining transaction reply by exposing the top-level "result" array. ValidIndex
 * rejects positions at or past its length with a warning.
 */
using UnityEngine;
namespace NetRecive
{
    public class Packet_BillingRavenRemainTransaction : NetReciveData
    {	    		
	    public enum eType
	    {	    
            result = 0,
            Count
	    }

        public Packet_BillingRavenRemainTransaction()
        {
        }

        public JSONObject[] GetResultArray
        {
            get
            {
                {
                    // The array is looked up again on each access.
                    return jsonData.GetJSONArray(eType.result.ToString());
                }
            }
        }

    protected bool ValidIndex(int _index)
	    {
		    if (GetResultArray.Length <= _index)
		    {
			    Debug.LogWarning("invelid index");
			    return false;
		    }

		    return true;
	    }
    }
}
