/// <summary>
/// Event store with nothing beyond the shared activity flag.
/// </summary>
public class EventPointGotyaDataBase : EventDataBaseBase
{
}
