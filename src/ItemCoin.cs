/// <summary>A coin or a gold bag; coinValue is what it adds before the gold gain factor.</summary>
public class ItemCoin : Item
{
	public int coinValue = 1;
}
