/*
 * Reads the letter list reply. Its indexValues integer array is fetched from the parsed JSON on
 * each access.
 */
using UnityEngine;

namespace NetRecive
{
    public class GetLetter : NetReciveData
    {
        public int[] indexValues
        {
            get { return this.jsonData.GetIntArray(eType.indexValues.ToString()); }
        }

        public GetLetter()
        {
        }
        public enum eType
        {
            indexValues,
            MaxCount,
        }
    }
}
