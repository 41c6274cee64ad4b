/// <summary>
/// Defines the lock states and the two equip slot types, with parsers that match a string against
/// each value's name and return MaxCount when nothing matches, including for null input.
/// </summary>
public class EquipSlotDefines
{
	// 잠김, 열림
	public enum eSlotState
	{
        Lock = 0,
        UnLock,
        
        MaxCount,
	}
	
    //장착 슬롯
	public enum eSlotType
	{
        Slot_sub1 = 0,
        Slot_sub2,
        
        MaxCount,
        
	}

	public static eSlotType GetSlotType(string slotType)
	{
		for (int i = 0; i < (int)eSlotType.MaxCount; ++i)
		{
			if (((eSlotType)i).ToString() == slotType)
            {
				return (eSlotType)i;
			}
		}

		return eSlotType.MaxCount;

	}

	public static eSlotState GetSlotState(string slotState)
	{
		for (int i = 0; i < (int)eSlotState.MaxCount; ++i)
		{
			if (((eSlotState)i).ToString() == slotState)
				return (eSlotState)i;
		}

		return eSlotState.MaxCount;

	}
}
