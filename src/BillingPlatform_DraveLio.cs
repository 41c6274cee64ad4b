/// <summary>
/// The DraveLio store's platform. Its plugin sender is not among the game's sources, so the
/// factory does not make it; the game only asks whether the current platform is this one.
/// </summary>
public class BillingPlatform_DraveLio : BillingPlatform
{
}
