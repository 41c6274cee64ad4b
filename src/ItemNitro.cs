/// <summary>Nitro pickup; duration is the boost's length in seconds.</summary>
public class ItemNitro : Item
{
}
