/*
 * Reads the inspection check reply. Its single ClientFlag boolean is looked up by the enum
 * member's name on each access.
 */
using UnityEngine;

namespace NetRecive
{
    public class CheckService : NetReciveData
    { 
        public bool ClientFlag
        {
            get { return this.jsonData.GetBoolean(eType.ClientFlag.ToString()); }
        }

        public CheckService()
        {
        }

        public enum eType
        {
            ClientFlag,
            MaxCount,
        }
    }
}
