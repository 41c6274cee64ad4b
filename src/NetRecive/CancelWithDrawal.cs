/*
 * Reply type for cancelling a withdrawal; it reads no fields.
 */
using UnityEngine;

namespace NetRecive
{
    public class CancelWithDrawal : NetReciveData
    {
        public enum eType
        {
            MaxCount
        }

        public CancelWithDrawal()
        {
        }
    }
}
