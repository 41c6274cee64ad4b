/// <summary>Shadow pickup; duration is how long the car passes through others.</summary>
public class ItemShadow : Item
{
}
