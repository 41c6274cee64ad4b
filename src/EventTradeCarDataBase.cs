/// <summary>
/// Only the active flag is used, taken from the server packet.
/// </summary>
public class EventTradeCarDataBase : EventDataBaseBase
{
}
