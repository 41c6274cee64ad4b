/*
 * Reply type for the billing cancel call; it exposes no fields.
 */
using UnityEngine;
namespace NetRecive
{
    public class Packet_BillingRavenCancel : NetReciveData
    {
        public enum eType
        {
            Count
        }
    }

    
}
