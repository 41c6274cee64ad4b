/*
 * Reply parser for the award record call. It exposes no fields.
 */
using UnityEngine;

namespace NetRecive
{
    public class ChaChaAwardResult : NetReciveData
    {
        public ChaChaAwardResult()
        {
        }
    }
}
