/*
 * Reply parser for the equip call. It reads no keys from the reply.
 */
using UnityEngine;

namespace NetRecive
{
	public class EquipItem : NetReciveData
	{ 
		public enum eType
		{
			MaxCount,
		}
	}
}
