namespace NetRecive
{
	/// <summary>
	/// Equipment slots of one driver. Each entry gives the slot (one-based), whether it is open and
	/// the item fitted in it, with the item keys of the other equipment replies; equipItemNo 0
	/// means an empty slot. An index outside the list gives the empty value.
	/// </summary>
	public class SlotInfo : NetReciveData
	{
		public enum eType
		{
			slots,
			slotNo,
			isOpen,
			equipItemNo,
			equipItemNoKey,
			equipItemName,
			grade,
			reinforceLevel,
			optionNo1,
			optionNo2,

			Count,
		}

		public SlotInfo()
		{
		}

		public JSONObject[] slots
		{
			get { return jsonData.GetJSONArray(eType.slots.ToString()); }
		}

		public int slotCount
		{
			get { return (slots == null) ? 0 : slots.Length; }
		}

		protected JSONObject _GetSlot(int index)
		{
			if (index < 0 || slotCount <= index)
			{
				return null;
			}
			return slots[index];
		}

		protected int _GetInt(int index, eType key)
		{
			JSONObject slot = _GetSlot(index);
			return (slot == null) ? 0 : slot.GetInt(key.ToString());
		}

		protected string _GetString(int index, eType key)
		{
			JSONObject slot = _GetSlot(index);
			return (slot == null) ? string.Empty : slot.GetString(key.ToString());
		}

		/// <summary>
		/// Zero-based slot type; server slot 1 gives 0.
		/// </summary>
		public int slotType(int index)
		{
			return _GetInt(index, eType.slotNo) - 1;
		}

		public bool isOpen(int index)
		{
			JSONObject slot = _GetSlot(index);
			return (slot == null) ? false : slot.GetBoolean(eType.isOpen.ToString());
		}

		public int itemIndex(int index)
		{
			return _GetInt(index, eType.equipItemNo);
		}

		public string itemSid(int index)
		{
			return _GetString(index, eType.equipItemNoKey);
		}

		public string itemName(int index)
		{
			return _GetString(index, eType.equipItemName);
		}

		public string itemGrade(int index)
		{
			return _GetString(index, eType.grade);
		}

		public int reinforceLV(int index)
		{
			return _GetInt(index, eType.reinforceLevel);
		}

		public int subOption1(int index)
		{
			return _GetInt(index, eType.optionNo1);
		}

		public int subOption2(int index)
		{
			return _GetInt(index, eType.optionNo2);
		}
	}
}
