/// <summary>The edge-shot flash of a multiplied (cha-cha) combo; it works as ChaEffect with its own art.</summary>
public class ChaChaEffect : ChaEffect
{
}
