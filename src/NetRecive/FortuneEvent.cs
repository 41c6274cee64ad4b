/*
 * Reply parser for the achievement check call. It reads no keys.
 */
using UnityEngine;

namespace NetRecive
{
	public class FortuneEvent : NetReciveData
	{
		public FortuneEvent()
		{
		}
		public enum eType
		{
			Count,
		}
	}
}
