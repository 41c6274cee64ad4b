/// <summary>A bomb drum on the road: hitting it without a bumper multiplies the speed by DecSpeedFactor.</summary>
public class ItemBombDrum : Item
{
	public float DecSpeedFactor = 0.5f;
}
