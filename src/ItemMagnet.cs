/// <summary>Magnet pickup; duration is how long the longer magnet lasts.</summary>
public class ItemMagnet : Item
{
}
