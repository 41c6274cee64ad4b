/*
 * Reads the billing register reply. The nonce sits at the top level. The result code, transaction
 * ID and rate, plus the application ID, key, private key, notify URL and name, are all read from
 * the nested "billRegistResult" object through registerResult.
 */
using UnityEngine;
namespace NetRecive
{
    public class Packet_BillingRavenRegist : NetReciveData
    {	    		
	    public enum eType
	    {	    
            nonce,
            billRegistResult,
            resCode,
            transactionId,
            rate,
            applicationId,
            applicationKey,
            privateKey,
            notifyUrl,
            applicationName,

            Count
	    }
    

	
	    public Packet_BillingRavenRegist()
	    {
	
	    }
        public long nonce
        {
            get
            {
                // Read from the top level, not from the nested result object. It is a long, the
                // same type the confirm and cancel requests send.
                return jsonData.GetLong(eType.nonce.ToString());
            }
        }
        
        public JSONObject registerResult
        {
            get
            {
                // The key comes from the enum member billRegistResult, though the property is
                // named registerResult. Each nested getter calls this again rather than caching
                // the object.
                return jsonData.GetJSONObject(eType.billRegistResult.ToString());
            }
        }

        public long resCode
        {
            get
            {
                // Numeric fields of the nested object are read as longs, and the string fields
                // below use GetString on the same object.
                return registerResult.GetLong(eType.resCode.ToString());
            }
        }

        public long transactionId
        {
            get
            {
                return registerResult.GetLong(eType.transactionId.ToString());
            }
        }

        public long rate
        {
            get
            {
                return registerResult.GetLong(eType.rate.ToString());
            }
        }

        public string applicationId
        {
            get
            {
                return registerResult.GetString(eType.applicationId.ToString());
            }
        }

        public string applicationKey
        {
            get
            {
                return registerResult.GetString(eType.applicationKey.ToString());
            }
        }

        public string privateKey
        {
            get
            {
                return registerResult.GetString(eType.privateKey.ToString());
            }
        }

        public string notifyUrl
        {
            get
            {
                return registerResult.GetString(eType.notifyUrl.ToString());
            }
        }

        public string applicationName
        {
            get
            {
                return registerResult.GetString(eType.applicationName.ToString());
            }
        }
    }
}
